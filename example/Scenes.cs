/*
 * Builds each scene the scripts load by name. register maps every name to a method that makes a
 * camera, a Canvas carrying the shared components and the scene's own objects. Each method then
 * fills the scripts' public fields with those objects and wires buttons, dropdowns and sliders to
 * script methods. Panels and dialogs start inactive, so Host only finds their controls once they
 * are made active. Shared pieces are namePanel for the club-name dialog, listCanvas for the saved
 * lists, slider for the tactic bars and Build.cardParts for card parts; gridLayout places grid
 * children by sibling order.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes the scripts load, built from objects: just the objects, components, field values,
/// tags and button wiring that the scripts look up, in the child order they index.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Five placeholder names, first pack to fifth.
    /// </summary>
    static readonly string[] packSprites = { "pack1", "pack2", "pack3", "pack4", "pack5" };

    public static void register()
    {
        // The scripts load these names, as the fields set below show: menu.packOpenScene =
        // "SelectPack" leads to selectPack.
        Engine.addScene("StartScene", startScene);
        Engine.addScene("SelectPack", selectPack);
        Engine.addScene("PackOpener", packOpener);
        Engine.addScene("ShowPlayers", showPlayers);
        Engine.addScene("ShowPacks", showPacks);
        Engine.addScene("LoadSavedPack", loadSavedPack);
        Engine.addScene("MyClub", myClub);
        Engine.addScene("MyPlayers", myPlayers);
        Engine.addScene("ShowMyPlayers", showMyPlayers);
        Engine.addScene("SquadBuilderMain", squadBuilderMainScene);
        Engine.addScene("CreateSquad", createSquad);
        Engine.addScene("PreMatch", preMatch);
        Engine.addScene("Match", match);
    }

    static Sprite[] packs()
    {
        // New blank sprites on every call, so each scene holds its own five; index 0 is the first
        // pack.
        Sprite[] all = new Sprite[5];
        for (int i = 0; i < 5; i++) all[i] = sprite(packSprites[i]);
        return all;
    }

    static GameObject canvas()
    {
        // Each scene builder calls this once, giving one Main Camera at z -10 and one object named
        // Canvas, where Host.path stops.
        camera();
        GameObject c = make("Canvas");
        c.AddComponent<Canvas>();
        c.AddComponent<dbAccess>();
        c.AddComponent<windowShow>();
        c.AddComponent<playerController>();
        return c;
    }

    static void startScene()
    {
        GameObject musicObject = make("Music");
        musicObject.tag = "music";
        // Four audio sources on one object; only the first, i = 0, loops.
        for (int i = 0; i < 4; i++) musicObject.AddComponent<AudioSource>().loop = i == 0;
        musicObject.AddComponent<music>();
        // Music and AdManager sit at the root, outside the canvas, found by their tags.
        GameObject ads = make("AdManager");
        ads.tag = "adObject";
        ads.AddComponent<unityAdManager>();

        GameObject c = canvas();
        Transform t = c.transform;
        homeButtons home = c.AddComponent<homeButtons>();
        loadPackOpenScene menu = c.AddComponent<loadPackOpenScene>();
        // Each scene named here must be one given to Engine.addScene in register.
        menu.packOpenScene = "SelectPack";
        menu.showPackScene = "ShowPacks";
        menu.myClub = "MyClub";

        button("Play", t, menu.StartOpening);
        button("SquadBuilder", t, menu.SquadBuilder);
        button("SavedPacks", t, menu.ShowSavedPacks);
        button("MyClub", t, menu.MyClub);
        // The sound and music button objects are kept in home fields as well as wired to their
        // toggles.
        home.soundButton = button("Sound", t, home.soundToggle).gameObject;
        home.musicButton = button("Music", t, home.musicToggle).gameObject;
        button("Settings", t, home.settingsShow);
        button("EditClub", t, home.showChangeNameDialog);
        // Blank placeholder sprites stand in for the four icons.
        home.musicOn = sprite("musicOn"); home.musicOff = sprite("musicOff");
        home.soundOn = sprite("soundOn"); home.soundOff = sprite("soundOff");
        home.clubName = text("ClubName", t).gameObject;
        home.bestPackText = text("BestPack", t);
        home.playerClubObject = make("ClubBadge", t);
        home.playerClubObject.AddComponent<Image>().sprite = sprite("badge");
        Sprite[] p = packs();
        // PackPicture starts with the first of the five pack sprites.
        home.firstPack = p[0]; home.secondPack = p[1]; home.thirdPack = p[2]; home.fourthPack = p[3]; home.fifthPack = p[4];
        home.pack = make("PackPicture", t);
        home.pack.AddComponent<Image>().sprite = p[0];

        // Inactive, so Host cannot find or click these buttons until the panel is made active.
        home.settingsPanel = inactive("SettingsPanel", t);
        Transform settings = home.settingsPanel.transform;
        home.clubName2 = text("ClubName2", settings).gameObject;
        button("Privacy", settings, home.privacy);
        button("Facebook", settings, home.facebook);
        button("Twitter", settings, home.twitter);
        button("Instagram", settings, home.instagram);
        button("SettingsClose", settings, home.noDialog);

        home.ratePanel = inactive("RatePanel", t);
        button("Rate", home.ratePanel.transform, home.rateGame);
        button("RateClose", home.ratePanel.transform, home.noDialog);

        (home.NamePanel, home.clubNameInput, home.dropdownLeague, home.dropdownClub) = namePanel(t, home.addClubs, home.changeDialog, home.noDialog);
    }

    /// <summary>The club-name dialog of the home and club screens: name, league, club, ok, cancel.</summary>
    static (GameObject, Text, GameObject, GameObject) namePanel(Transform parent, UnityAction addClubs, UnityAction ok, UnityAction cancel)
    {
        // Returns panel, input text, league and club in the order the callers' tuples assign them;
        // the input comes back as its Text, while Host.type reaches it by the name ClubNameInput.
        GameObject panel = inactive("NamePanel", parent);
        Text name = input("ClubNameInput", panel.transform);
        Dropdown league = dropdown("LeagueDropdown", panel.transform);
        // The chosen index is dropped; any change of league calls addClubs with no argument.
        league.onValueChanged.AddListener(v => addClubs());
        GameObject club = dropdown("ClubDropdown", panel.transform).gameObject;
        button("NameOk", panel.transform, ok);
        button("NameCancel", panel.transform, cancel);
        return (panel, name, league.gameObject, club);
    }

    static void selectPack()
    {
        GameObject c = canvas();
        loadStartScene back = c.AddComponent<loadStartScene>();
        // Back from SelectPack leads to StartScene.
        back.packOpenScene = "StartScene";
        button("Back", c.transform, back.StartOpening);

        Sprite[] p = packs();
        // The pack is at the root, outside the canvas, and tagged Pack; its collider is what
        // Host.tap and Host.swipe aim at.
        GameObject pack = make("Pack", null, 0, 0, 0);
        pack.tag = "Pack";
        pack.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        pack.AddComponent<SpriteRenderer>().sprite = p[0];
        collider(pack, 300, 400);
        pack.AddComponent<windowShow>();
        // Inactive child of the pack object.
        inactive("UsedUp", pack.transform);
        onSelectPack select = pack.AddComponent<onSelectPack>();
        select.pack = pack;
        select.canvas = c;
        // The pack starts clickable, showing the first pack sprite.
        select.enabledClick = true;
        select.firstPack = p[0]; select.secondPack = p[1]; select.thirdPack = p[2]; select.fourthPack = p[3]; select.fifthPack = p[4];
        select.arrowLeft = button("ArrowLeft", c.transform, select.arrowLeftFunction).gameObject;
        select.arrowRight = button("ArrowRight", c.transform, select.arrowRightFunction).gameObject;
        select.panel = inactive("AdPanel", c.transform);
        select.par1 = inactive("Particles1", c.transform);
        select.par2 = inactive("Particles2", c.transform);
        // Starting texts, those of the regular pack.
        select.t1 = text("PackTitle", c.transform, "Regular pack");
        select.t2 = text("PackText", c.transform, "Default odds for all player versions!");
        select.t3 = text("TapText", c.transform, "Tap the pack to open it, swipe to browse");
    }

    static void packOpener()
    {
        GameObject c = canvas();
        loadStartScene back = c.AddComponent<loadStartScene>();
        // Back from PackOpener leads to SelectPack.
        back.packOpenScene = "SelectPack";
        GameObject backButton = button("Back", c.transform, back.StartOpening).gameObject;

        // The revealed card sits at z 0, behind the pack at z -1, which is nearer the camera at z
        // -10.
        GameObject card = make("Card", null, 0, 0, 0);
        card.AddComponent<SpriteRenderer>();
        collider(card, 300, 400);
        card.AddComponent<dbAccess>();
        card.AddComponent<playerController>();
        GameObject parts = make("Parts", card.transform);
        Transform pt = parts.transform;
        loadPlayerImage player = card.AddComponent<loadPlayerImage>();
        // packScript reveals child 3 (nation), 4 (position), 5 (club), then every child after 5.
        player.playerImageObject = spriteObject("PlayerImage", pt).gameObject;
        // Light and Sparks fill children 1 and 2 of Parts, so Nation, Position and Club land at 3,
        // 4 and 5.
        spriteObject("Light", pt);
        make("Sparks", pt).tag = "particle";
        player.playerNationObject = spriteObject("Nation", pt).gameObject;
        player.playerPositionObject = text("Position", pt).gameObject;
        player.playerClubObject = spriteObject("Club", pt).gameObject;
        player.playerNameObject = text("Name", pt).gameObject;
        player.playerRatingObject = text("Rating", pt).gameObject;
        player.playerPaceObject = text("Pace", pt).gameObject;
        player.playerShootObject = text("Shoot", pt).gameObject;
        player.playerPassingObject = text("Passing", pt).gameObject;
        player.playerDribblingObject = text("Dribbling", pt).gameObject;
        player.playerDefensiveObject = text("Defending", pt).gameObject;
        player.playerPhysicalObject = text("Physical", pt).gameObject;
        player.thisCard = card;

        // These walkout objects sit on the canvas; the card script gets nation as load1 and club
        // as load2, while packScript gets nation, position and club as load1, load2 and load3.
        GameObject load1 = spriteObject("WalkoutNation", c.transform).gameObject;
        Text load2 = text("WalkoutPosition", c.transform);
        GameObject load3 = spriteObject("WalkoutClub", c.transform).gameObject;
        player.load1 = load1;
        player.load2 = load3;

        Sprite[] p = packs();
        // No sprite is set on the pack here; packScript receives the five pack sprites.
        GameObject pack = make("Pack", null, 0, 0, -1);
        pack.AddComponent<SpriteRenderer>();
        collider(pack, 300, 400);
        packScript script = pack.AddComponent<packScript>();
        script.selectedBestPlayer = card;
        script.buttonBack = backButton;
        script.niceLook = inactive("NiceLook", c.transform);
        script.canvas = c;
        script.pack1 = p[0]; script.pack2 = p[1]; script.pack3 = p[2]; script.pack4 = p[3]; script.pack5 = p[4];
        script.confetti1 = inactive("Confetti1", c.transform);
        script.confetti2 = inactive("Confetti2", c.transform);
        script.confettiTOTY = inactive("ConfettiTOTY", c.transform);
        script.load1 = load1;
        script.load2 = load2.gameObject;
        script.load3 = load3;
    }

    static void showPlayers()
    {
        GameObject c = canvas();
        LoadSceneBtn buttons = c.AddComponent<LoadSceneBtn>();
        buttons.startagain = "PackOpener";
        Text score = text("Score", c.transform);
        Text highScore = text("HighScore", c.transform);
        buttons.currentScore = score;
        GameObject[] cards = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Two rows of three: x = (i % 3) * 4 - 4 gives -4, 0 or 4, and y is 2 for i below 3,
            // else -2, so i = 4 sits at (0, -2).
            GameObject card = make("Player" + i, null, (i % 3) * 4 - 4, i < 3 ? 2 : -2);
            card.transform.localScale = new Vector3(0.35f, 0.35f, 1);
            card.AddComponent<SpriteRenderer>();
            card.AddComponent<dbAccess>();
            card.AddComponent<playerController>();
            loadPlayerImageFull full = card.AddComponent<loadPlayerImageFull>();
            GameObject[] parts = cardParts(card.transform);
            // Owned goes under Parts after the twelve parts, as child 12, and starts inactive.
            inactive("Owned", parts[0].transform.parent);
            // Indexes follow the order Build.cardParts makes: image, nation, club, then name,
            // rating, position and the six stats.
            full.playerImageObject = parts[0]; full.playerNationObject = parts[1]; full.playerClubObject = parts[2];
            full.playerNameObject = parts[3]; full.playerRatingObject = parts[4]; full.playerPositionObject = parts[5];
            full.playerPaceObject = parts[6]; full.playerShootObject = parts[7]; full.playerPassingObject = parts[8];
            full.playerDribblingObject = parts[9]; full.playerDefensiveObject = parts[10]; full.playerPhysicalObject = parts[11];
            full.thisCard = card;
            // All six cards share one Score and one HighScore text.
            full.score = score;
            full.highScore = highScore;
            cards[i] = card;
        }
        buttons.player1 = cards[0]; buttons.player2 = cards[1]; buttons.player3 = cards[2];
        buttons.player4 = cards[3]; buttons.player5 = cards[4]; buttons.player6 = cards[5];
        // Only the sixth card holds NewGame and SavePack, and both start inactive, so Host cannot
        // click them until they are made active.
        loadPlayerImageFull last = cards[5].GetComponent<loadPlayerImageFull>();
        last.button1 = button("NewGame", c.transform, buttons.NewGame).gameObject;
        last.button2 = button("SavePack", c.transform, buttons.saveDialog).gameObject;
        last.button1.SetActive(false);
        last.button2.SetActive(false);
        buttons.panel = inactive("SavePanel", c.transform);
        // The pack name input lives in the inactive save panel.
        buttons.packName = input("PackNameInput", buttons.panel.transform);
        button("SaveOk", buttons.panel.transform, buttons.okDialog);
        button("SaveCancel", buttons.panel.transform, buttons.closeDialog);
    }

    /// <summary>A list scene's canvas: ShowOrDelete with its panel, and the list part.</summary>
    static savedList listCanvas(GameObject c, string homeScene, string dbName, string tableName, string nameColumn)
    {
        ShowOrDelete canvasScript = c.AddComponent<ShowOrDelete>();
        // The canvas ShowOrDelete keeps the scene its back action returns to.
        canvasScript.homeScene = homeScene;
        GameObject list = make("List", c.transform);
        // One inactive Panel serves both ShowOrDelete and savedList; callers add their action
        // buttons to it.
        canvasScript.myGameObject = inactive("Panel", c.transform);
        savedList saved = c.AddComponent<savedList>();
        saved.dbName = dbName;
        saved.tableName = tableName;
        saved.nameColumn = nameColumn;
        // savedList gets the entry prefab and List as parent; the database, table and column
        // strings pass as given, trailing space included.
        saved.entryPrefab = Prefabs.savedEntry;
        saved.listParent = list;
        saved.panel = canvasScript.myGameObject;
        saved.canvas = c;
        return saved;
    }

    static void showPacks()
    {
        GameObject c = canvas();
        // Saved packs return to StartScene.
        savedList saved = listCanvas(c, "StartScene", "savedPacks18.db", "savedPacks", "packName ");
        ShowOrDelete canvasScript = c.GetComponent<ShowOrDelete>();
        button("Back", c.transform, canvasScript.backButton);
        // These panel buttons are reachable only once the panel is shown.
        button("OpenPack", saved.panel.transform, canvasScript.showPack);
        button("DeletePack", saved.panel.transform, canvasScript.deletePack);
        button("ClosePanel", saved.panel.transform, canvasScript.closePanel);
    }

    static void loadSavedPack()
    {
        GameObject c = canvas();
        ShowOrDelete back = c.AddComponent<ShowOrDelete>();
        // Back from a saved pack returns to ShowPacks.
        back.homeScene = "ShowPacks";
        button("Back", c.transform, back.backButton);
        Text score = text("Score", c.transform);
        Text highScore = text("HighScore", c.transform);
        for (int i = 0; i < 6; i++)
        {
            // Same grid as ShowPlayers, but at full scale, named Card0 to Card5, with no Owned
            // child.
            GameObject card = make("Card" + i, null, (i % 3) * 4 - 4, i < 3 ? 2 : -2);
            card.AddComponent<SpriteRenderer>();
            card.AddComponent<dbAccess>();
            card.AddComponent<playerController>();
            loadSelectedPack saved = card.AddComponent<loadSelectedPack>();
            GameObject[] parts = cardParts(card.transform);
            saved.playerImageObject = parts[0]; saved.playerNationObject = parts[1]; saved.playerClubObject = parts[2];
            saved.playerNameObject = parts[3]; saved.playerRatingObject = parts[4]; saved.playerPositionObject = parts[5];
            saved.playerPaceObject = parts[6]; saved.playerShootObject = parts[7]; saved.playerPassingObject = parts[8];
            saved.playerDribblingObject = parts[9]; saved.playerDefensiveObject = parts[10]; saved.playerPhysicalObject = parts[11];
            saved.thisCard = card;
            // All six cards share one Score and one HighScore text.
            saved.score = score;
            saved.highScore = highScore;
        }
    }

    static void myClub()
    {
        GameObject c = canvas();
        MyClubController club = c.AddComponent<MyClubController>();
        club.clubName = text("ClubName", c.transform);
        // The four menu buttons sit under Menu, which MyClubController holds as toHide1.
        club.toHide1 = make("Menu", c.transform);
        Transform menu = club.toHide1.transform;
        button("ChangeName", menu, club.showChangeNameDialog);
        button("MyPlayers", menu, club.myPlayersDialog);
        button("ResetClub", menu, club.showDeleteClubDialog);
        button("Back", menu, club.goBackDialog);
        (club.NamePanel, club.clubNameInput, club.dropdownLeague, club.dropdownClub) = namePanel(c.transform, club.addClubs, club.changeDialog, club.noDialog);
        // The delete confirmation starts inactive with its two buttons.
        club.DeletePanel = inactive("DeletePanel", c.transform);
        button("DeleteOk", club.DeletePanel.transform, club.OkDeleteClub);
        button("DeleteCancel", club.DeletePanel.transform, club.noDialogDelete);
    }

    static void myPlayers()
    {
        GameObject c = canvas();
        MyPlayerController players = c.AddComponent<MyPlayerController>();
        button("Back", c.transform, players.goBackDialog);
        // One entry: a button named by one letter, a ShowOrDelete whose onClick becomes the
        // listener once it exists, and Title and Percent texts.
        GameObject entry(string letter, string title)
        {
            GameObject e = button(letter, c.transform, null).gameObject;
            ShowOrDelete open = e.AddComponent<ShowOrDelete>();
            e.GetComponent<Button>().onClick.AddListener(open.onClick);
            text("Title", e.transform, title);
            // Every entry has a Percent child, so Host tells them apart by letter, as "r/Percent".
            text("Percent", e.transform);
            return e;
        }
        // Eleven entries, one per field of MyPlayerController.
        players.Rare = entry("r", "RARE");
        players.Common = entry("n", "NON-RARE");
        players.Informs = entry("i", "INFORM");
        players.OnesToWatch = entry("o", "ONES TO WATCH");
        players.Scream = entry("s", "SCREAM");
        players.Legends = entry("l", "ICON");
        players.PTG = entry("p", "PATH TO GLORY");
        players.FUTMAS = entry("f", "FUTMAS");
        players.TOTGS = entry("t", "TOTGS");
        players.TOTY = entry("y", "TOTY");
        players.TOTS = entry("x", "TOTS");
    }

    static void showMyPlayers()
    {
        GameObject c = canvas();
        showMyPlayerController controller = c.AddComponent<showMyPlayerController>();
        button("Back", c.transform, controller.goBack);
        myPlayersList list = c.AddComponent<myPlayersList>();
        // Cards and the load-more button come from the shared prefabs, and new cards go under
        // Cards.
        list.cardPrefab = Prefabs.squadCard;
        list.loadMorePrefab = Prefabs.listLoadMore;
        list.listParent = make("Cards", c.transform);
        list.percentText = text("Percent", c.transform);
    }

    static void squadBuilderMainScene()
    {
        GameObject c = canvas();
        // An empty home scene; Back here is wired to squadBuilderMain.backButton instead of
        // ShowOrDelete.
        savedList saved = listCanvas(c, "", "savedSquads18.db", "savedSquads", "squadName ");
        ShowOrDelete canvasScript = c.GetComponent<ShowOrDelete>();
        squadBuilderMain main = c.AddComponent<squadBuilderMain>();
        button("EditSquad", saved.panel.transform, canvasScript.showSquad);
        button("DeleteSquad", saved.panel.transform, canvasScript.deleteSquad);
        button("ClosePanel", saved.panel.transform, canvasScript.closePanel);
        main.noSaved = text("NoSaved", c.transform, "No saved squads!").gameObject;
        // One NoSaved text object is shared by squadBuilderMain and savedList.
        saved.noSaved = main.noSaved;
        button("Back", c.transform, main.backButton);
        button("CreateNew", c.transform, main.createNew);
        button("PlayMatch", c.transform, main.matchSetup);
        // PlayPanel starts inactive, and its two squad dropdowns start with no options.
        main.playPanel = inactive("PlayPanel", c.transform);
        main.squad1 = dropdown("Squad1", main.playPanel.transform).gameObject;
        main.squad2 = dropdown("Squad2", main.playPanel.transform).gameObject;
        button("StartMatch", main.playPanel.transform, main.matchStart);
        button("CancelMatch", main.playPanel.transform, main.matchCancel);
    }

    static void createSquad()
    {
        GameObject c = canvas();
        squadBuilderCreate create = c.AddComponent<squadBuilderCreate>();
        FillSquadPlayerScroll fill = c.AddComponent<FillSquadPlayerScroll>();
        Transform t = c.transform;
        // The options match the keys of the Prefabs formation tables, so the chosen text names a
        // registered Formations resource; every change calls loadFormation.
        Dropdown formation = dropdown("FormationDropdown", t, "4-4-2", "4-3-3");
        formation.onValueChanged.AddListener(v => create.loadFormation());
        create.dropdownTextFormation = formation.captionText;
        // MySquad is at the root, outside the canvas, and also goes to fill as formationParent.
        create.mySquad = make("MySquad", null);
        create.rating = text("SquadRating", t);
        create.chemistry = text("SquadChemistry", t);
        create.NoneImage = sprite("none");
        button("Back", t, create.backButton);
        button("SaveSquad", t, create.saveSquadPre);
        create.saveSquadPanel = inactive("SaveSquadPanel", t);
        create.squadNameSelected = input("SquadNameInput", create.saveSquadPanel.transform);
        button("SaveOk", create.saveSquadPanel.transform, create.saveSquad);
        button("SaveCancel", create.saveSquadPanel.transform, create.saveSquadCancel);

        // The chooser starts inactive, hiding all its filters and buttons from Host.
        create.playerChooser = inactive("PlayerChooser", t);
        Transform chooser = create.playerChooser.transform;
        // Twelve options, 0 for ANY: "pick QualityDropdown 2" picks RARE.
        create.dropdownQuality = dropdown("QualityDropdown", chooser, "ANY", "NON-RARE", "RARE", "INFORM", "SCREAM", "ICON", "ONES TO WATCH",
            "PATH TO GLORY", "TOTGS", "FUTMAS", "TOTY", "TOTS").gameObject;
        // Eighteen options, 0 for ANY and 17 for ST.
        create.dropdownPosition = dropdown("PositionDropdown", chooser, "ANY", "GK", "CB", "LB", "RB", "LWB", "RWB", "CDM", "CM", "CAM", "LM",
            "RM", "LW", "RW", "LF", "RF", "CF", "ST").gameObject;
        // Rating and nation dropdowns start with no options.
        create.dropdownRating = dropdown("RatingDropdown", chooser).gameObject;
        create.dropdownNations = dropdown("NationDropdown", chooser).gameObject;
        Dropdown league = dropdown("LeagueDropdown", chooser);
        league.onValueChanged.AddListener(v => create.addClubs());
        create.dropdownLeague = league.gameObject;
        create.dropdownClub = dropdown("ClubDropdown", chooser).gameObject;
        button("Search", chooser, fill.SearchPlayers);
        // The Clear button gets a CLEAR label and is stored in clearButton.
        Button clear = button("Clear", chooser, create.ClearPlayer);
        text("Label", clear.transform, "CLEAR");
        create.clearButton = clear.gameObject;
        button("Cancel", chooser, create.cancelButton);
        // The results grid sits 1000 units below the chooser, and gridLayout spreads its children
        // in a row.
        GameObject grid = make("gridWithElements", chooser, 0, -1000);
        grid.AddComponent<gridLayout>();
        fill.scrollParent = grid;
        fill.formationParent = create.mySquad;
        fill.prefab = Prefabs.squadCard;
        // The chooser load-more is the tagged collider prefab, tapped, not clicked.
        fill.loadMoreButton = Prefabs.chooserLoadMore;
    }

    static void preMatch()
    {
        GameObject c = canvas();
        preMatchMain pre = c.AddComponent<preMatchMain>();
        Transform t = c.transform;
        // MySquad is at the root, outside the canvas.
        pre.mySquad = make("MySquad", null);
        pre.strategySlide = slider("Tactic", t, pre.sliderChange);
        pre.strategyText = text("TacticText", t);
        pre.chemistry = text("SquadChemistry", t);
        pre.rating = text("SquadRating", t);
        pre.t1Text = text("Team1", t);
        pre.t2Text = text("Team2", t);
        pre.buttonSq1 = button("Squad1", t, pre.squadOneClick);
        // Squad1 starts with an enabled Outline and Squad2 with a disabled one.
        pre.buttonSq1.gameObject.AddComponent<Outline>();
        pre.buttonSq2 = button("Squad2", t, pre.squadTwoClick);
        pre.buttonSq2.gameObject.AddComponent<Outline>().enabled = false;
        pre.playButton = button("Play", t, pre.playButtonFunction);
        text("Label", pre.playButton.transform, "OPPONENT");
        button("Back", t, pre.backButton);
    }

    static Slider slider(string name, Transform parent, UnityAction onChange)
    {
        // Range -5 to 5; the listener drops the value, and because Slider sends onValueChanged
        // only when the value changes, Host.slide calls onChange only when the value changes.
        Slider s = make(name, parent).AddComponent<Slider>();
        s.minValue = -5;
        s.maxValue = 5;
        s.onValueChanged.AddListener(v => onChange());
        return s;
    }

    static void match()
    {
        GameObject c = canvas();
        // Only the Match canvas gets the CANVAS tag.
        c.tag = "CANVAS";
        MatchMain main = c.AddComponent<MatchMain>();
        Transform t = c.transform;
        main.matchNeutral = Prefabs.matchNeutral;
        main.matchButton = Prefabs.matchButton;
        main.matchTeam1 = Prefabs.matchTeam1;
        main.matchTeam2 = Prefabs.matchTeam2;
        main.matchTeam1Goal = Prefabs.matchTeam1Goal;
        main.matchTeam2Goal = Prefabs.matchTeam2Goal;
        GameObject scroll = make("Scroll", t);
        // Scroll holds Commentary, which becomes the parent for commentary cards.
        scroll.AddComponent<ScrollRect>();
        scroll.AddComponent<RectTransform>();
        main.gridParent = make("Commentary", scroll.transform);
        main.gridParent.AddComponent<RectTransform>();
        main.strategySlide = slider("Tactic", t, main.sliderChange);
        main.strategyText = text("TacticText", t);
        main.t1Text = text("Team1", t);
        main.t2Text = text("Team2", t);
        // Both scores start at "0" and the timer at "0'".
        main.t1Score = text("Score1", t, "0");
        main.t2Score = text("Score2", t, "0");
        main.timer = text("Timer", t, "0'");
        // The result panel starts inactive; its Exit button calls endGame.
        main.winPanel = inactive("WinPanel", t);
        GameObject result = make("Result", main.winPanel.transform);
        // The result image is mid grey, 0.5 in each channel, fully opaque.
        make("ResultImage", result.transform).AddComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        text("ResultTitle", result.transform, "FULL TIME");
        text("ResultScore", result.transform);
        text("ResultText", result.transform);
        button("Exit", main.winPanel.transform, main.endGame);
    }
}

/// <summary>
/// The engine's grid layout: places the children of its object one after another by sibling
/// order, as the scroll grids of the scenes do.
/// </summary>
public class gridLayout : MonoBehaviour
{
    void Update()
    {
        // Every Update moves each child to x = sibling index * 1.5 at y 0, z 0, overwriting any
        // other position: the third child goes to x 3.
        foreach (Transform child in transform)
            child.localPosition = new Vector3(child.GetSiblingIndex() * 1.5f, 0, 0);
    }
}
