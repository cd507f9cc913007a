using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, each from the job's scene as the host builds it, driven through the
/// scripts' own buttons, taps, keys and frames.
/// </summary>
public class jobTests
{
    [Fact]
    public void homeScreenShowsClubBestPackAndSwitchesAndTheRightDialog()
    {
        Game.fresh();
        // The home screen reports a saved pack whose score text is Score: 4321 as the best pack.
        Game.pack("Mine", "Score: 4321", Game.players("n", 6));
        PlayerPrefs.SetInt("soundOff", 1);
        // On a first launch the club name dialog opens and the rating dialog does not.
        Host.boot();
        Assert.Equal("My Club FC", Host.text("ClubName"));
        Assert.Equal("BEST PACK: 4321", Host.text("BestPack"));
        Assert.Equal("soundOff", Game.get<Image>("Sound").sprite.name);
        Assert.Equal("musicOn", Game.get<Image>("Music").sprite.name);
        Assert.True(Game.shown("NamePanel"));
        Assert.False(Game.shown("RatePanel"));

        // Booting again keeps PlayerPrefs and the saved files, so this counts as the second
        // launch: no name dialog, but the rating dialog instead. On the third launch neither
        // appears.
        Host.boot();
        Assert.False(Game.shown("NamePanel"));
        Assert.True(Game.shown("RatePanel"));
        Host.boot();
        Assert.False(Game.shown("RatePanel"));
    }

    [Fact]
    public void homePackPictureTurnsThroughTheFivePacks()
    {
        Game.start();
        List<string> seen = new List<string> { Game.get<Image>("PackPicture").sprite.name };
        // Forty half-second waits give twenty seconds. Only changes of sprite are recorded, so the
        // list is the order of the pictures, and only the first six are checked, from pack1 round
        // to pack1 again.
        for (int i = 0; i < 40; i++)
        {
            Host.wait(0.5f);
            string now = Game.get<Image>("PackPicture").sprite.name;
            if (now != seen[seen.Count - 1]) seen.Add(now);
        }
        Assert.Equal(new[] { "pack1", "pack2", "pack3", "pack4", "pack5", "pack1" }, seen.Take(6));
    }

    [Fact]
    public void homeDialogSetsClubNameAndBadge()
    {
        Game.start();
        Dropdown league = Game.get<Dropdown>("LeagueDropdown");
        // The league list leaves out the None entry, and the club list starts filled with the
        // first league's clubs.
        Assert.Equal("Premier League", league.options[0].text);
        Assert.DoesNotContain(league.options, o => o.text == "None");
        Assert.Equal("Harbour City", Game.get<Dropdown>("ClubDropdown").options[0].text);

        // Picking a league updates the caption and refills the club list with that league's clubs.
        Host.pick("LeagueDropdown", 2);
        Assert.Equal("Serie Alta", league.captionText.text);
        Assert.Equal("Sporting Lago", Game.get<Dropdown>("ClubDropdown").options[1].text);
        Host.pick("ClubDropdown", 1);
        Host.type("ClubNameInput", "Lions FC");
        Host.click("NameOk");
        Assert.Equal("Lions FC", Host.text("ClubName"));
        // The badge preference stores the chosen club's ID from the CLUBS table of info18.db, as
        // an integer.
        Assert.Equal(Game.clubId("Sporting Lago"), PlayerPrefs.GetInt("ClubImg").ToString());
        Assert.False(Game.shown("NamePanel"));

        Host.click("EditClub");
        // Reopening the dialog must not add the leagues a second time.
        Assert.Single(league.options, o => o.text == "Premier League");
        // A name of spaces only is not taken: both the preference and the label keep Lions FC.
        Host.type("ClubNameInput", "   ");
        Host.click("NameOk");
        Assert.Equal("Lions FC", PlayerPrefs.GetString("clubName"));
        Assert.Equal("Lions FC", Host.text("ClubName"));
    }

    [Fact]
    public void soundAndMusicSwitchesAndMusicKeptAcrossScenes()
    {
        Game.start();
        Host.click("NameCancel");
        GameObject musicObject = GameObject.FindWithTag("music");
        // Three of the music object's AudioSources are checked. Source 0 follows the music switch,
        // source 2 plays on entering SelectPack only while sound is on, and source 3 plays once a
        // pack is tapped in PackOpener.
        AudioSource[] sources = musicObject.GetComponents<AudioSource>();
        Assert.True(sources[0].isPlaying);
        Host.click("Music");
        Assert.False(sources[0].isPlaying);
        Assert.Equal("musicOff", Game.get<Image>("Music").sprite.name);
        Host.click("Music");
        Assert.True(sources[0].isPlaying);

        Host.click("Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("soundOff"));
        Host.click("Play");
        Assert.Equal("SelectPack", Engine.sceneName);
        Assert.False(sources[2].isPlaying);
        Host.escape();
        Assert.Equal("StartScene", Engine.sceneName);
        // Returning to the home scene must not create a second music object; the one from the
        // first boot is kept.
        Assert.Same(musicObject, Assert.Single(GameObject.FindGameObjectsWithTag("music")));

        Host.click("Sound");
        Host.click("Play");
        Assert.True(sources[2].isPlaying);
        Host.tap("Pack");
        // The two-second wait lets the tap on SelectPack's pack reach PackOpener, where the second
        // tap starts source 3.
        Host.wait(2);
        Host.tap("Pack");
        Assert.True(sources[3].isPlaying);
        Assert.Same(musicObject, Assert.Single(GameObject.FindGameObjectsWithTag("music")));
    }

    [Fact]
    public void settingsPanelRateAndLinksOpenTheirAddresses()
    {
        Game.start();
        Host.click("NameCancel");
        Host.click("Settings");
        Assert.True(Game.shown("SettingsPanel"));
        foreach (string link in new[] { "Privacy", "Facebook", "Twitter", "Instagram" }) Host.click(link);
        // No link is really opened. An [open] line with each address is printed to the output that
        // Game.fresh captured.
        string printed = Game.output.ToString();
        Assert.Contains("[open] https://www.examplestudio.example/privacy-policy.html", printed);
        Assert.Contains("[open] https://www.facebook.com/ExampleStudioOfficial/", printed);
        Assert.Contains("[open] https://twitter.com/examplestudioofficial", printed);
        Assert.Contains("[open] https://www.instagram.com/example_studio/", printed);
        Host.click("SettingsClose");
        Assert.False(Game.shown("SettingsPanel"));

        // The second boot brings up the rating dialog, whose Rate button opens the store page.
        Host.boot();
        Host.click("Rate");
        Assert.Contains("[open] https://play.google.com/store/apps/details?id=com.examplestudio.packopener19", Game.output.ToString());
        Host.click("RateClose");
        Assert.False(Game.shown("RatePanel"));
    }

    /// <summary>
    /// Runs the action, gives half a second of frames for the scene change, then checks which scene
    /// is loaded.
    /// </summary>
    void go(Action action, string scene)
    {
        action();
        Host.wait(0.5f);
        Assert.Equal(scene, Engine.sceneName);
    }

    [Fact]
    public void menuBackButtonsAndEscapeMoveBetweenScreens()
    {
        Game.fresh();
        // A complete squad and a saved pack are seeded so that PlayMatch and SavedPacks lead on to
        // their scenes instead of stopping at a popup.
        Game.squad("Full", "4-4-2", Game.preset("Golden Eleven"));
        Game.pack("Saved", "Score: 10", Game.players("n", 6));
        Host.boot();
        Host.click("NameCancel");
        go(() => Host.click("Play"), "SelectPack");
        // Escape and the on-screen Back button are checked on every screen, and both must lead to
        // the same parent scene.
        go(Host.escape, "StartScene");
        go(() => Host.click("Play"), "SelectPack");
        go(() => Host.click("Back"), "StartScene");
        go(() => Host.click("MyClub"), "MyClub");
        go(Host.escape, "StartScene");
        go(() => Host.click("MyClub"), "MyClub");
        go(() => Host.click("MyPlayers"), "MyPlayers");
        go(Host.escape, "MyClub");
        go(() => Host.click("MyPlayers"), "MyPlayers");
        go(() => Host.click("r"), "ShowMyPlayers");
        go(Host.escape, "MyPlayers");
        go(() => Host.click("r"), "ShowMyPlayers");
        go(() => Host.click("Back"), "MyPlayers");
        go(() => Host.click("Back"), "MyClub");
        go(() => Host.click("Back"), "StartScene");
        go(() => Host.click("SquadBuilder"), "SquadBuilderMain");
        go(() => Host.click("CreateNew"), "CreateSquad");
        go(Host.escape, "SquadBuilderMain");
        go(() => Host.click("CreateNew"), "CreateSquad");
        go(() => Host.click("Back"), "SquadBuilderMain");
        go(() => { Host.click("PlayMatch"); Host.click("StartMatch"); }, "PreMatch");
        go(Host.escape, "SquadBuilderMain");
        go(() => { Host.click("PlayMatch"); Host.click("StartMatch"); }, "PreMatch");
        go(() => Host.click("Back"), "SquadBuilderMain");
        go(Host.escape, "StartScene");
        go(() => Host.click("SquadBuilder"), "SquadBuilderMain");
        go(() => Host.click("Back"), "StartScene");
        go(() => Host.click("SavedPacks"), "ShowPacks");
        // A saved pack must be selected by its name before OpenPack loads it.
        go(() => { Host.click("Saved"); Host.click("OpenPack"); }, "LoadSavedPack");
        go(Host.escape, "ShowPacks");
        go(() => { Host.click("Saved"); Host.click("OpenPack"); }, "LoadSavedPack");
        go(() => Host.click("Back"), "ShowPacks");
        go(Host.escape, "StartScene");
        go(() => Host.click("SavedPacks"), "ShowPacks");
        go(() => Host.click("Back"), "StartScene");
        // Tapping the first pack and waiting two seconds opens it. From PackOpener, both ways back
        // lead to SelectPack.
        go(() => { Host.click("Play"); Host.tap("Pack"); Host.wait(2); }, "PackOpener");
        go(Host.escape, "SelectPack");
        go(() => { Host.tap("Pack"); Host.wait(2); }, "PackOpener");
        go(() => Host.click("Back"), "SelectPack");
    }

    [Fact]
    public void adsBannerOnTheMenuAndAVideoEveryFifthPack()
    {
        Game.start();
        // The banner is loaded once at start-up and not again when the home scene is reloaded.
        Assert.Single(AdLog.calls, c => c.StartsWith("banner load"));
        Host.click("NameCancel");
        Host.click("Play");
        Host.escape();
        Assert.Single(AdLog.calls, c => c.StartsWith("banner load"));

        // A video ad is made ready and will report Finished when shown.
        Advertisement.makeReadyForTest("video", ShowResult.Finished);
        Host.click("Play");
        Host.tap("Pack");
        Host.wait(2);
        // Five packs are opened in a row, each to its six cards, and the video plays only after
        // the fifth.
        for (int pack = 1; pack <= 5; pack++)
        {
            Assert.Equal("PackOpener", Engine.sceneName);
            Game.openPack();
            Assert.Equal(pack == 5, AdLog.calls.Contains("video video: Finished"));
            // For these packs NewGame leads straight back to PackOpener, as the check at the top
            // of the loop expects.
            if (pack < 5) Host.click("NewGame");
        }
        // Showing the video resets the pack counter to 0 and uses up the ready ad.
        Assert.Equal(0, PlayerPrefs.GetInt("timesPlayed"));
        Assert.False(Advertisement.IsReady("video"));
    }

    [Fact]
    public void browsePacksByArrowsAndSwipes()
    {
        Game.start("SelectPack");
        // On the first pack the left arrow is hidden.
        Assert.False(Game.shown("ArrowLeft"));
        Host.click("ArrowRight");
        Assert.Equal("TOTS Pack", Host.text("PackTitle"));
        Assert.Equal("pack2", Game.get<SpriteRenderer>("Pack").sprite.name);
        Assert.True(Game.shown("Particles1"));
        // A swipe with a negative distance moves to the next pack, as the right arrow does, and a
        // positive one moves back.
        Host.swipe("Pack", -200);
        Assert.Equal("TOTW Pack", Host.text("PackTitle"));
        Assert.Equal("Better odds for Inform players!\nWorse odds for Icon players!", Host.text("PackText"));
        // Particles1 shows for the second pack only, so it goes when the third is shown.
        Assert.False(Game.shown("Particles1"));
        Host.swipe("Pack", 200);
        Assert.Equal("pack2", Game.get<SpriteRenderer>("Pack").sprite.name);
        Host.click("ArrowRight");
        Host.click("ArrowRight");
        Assert.Equal("ICON Pack", Host.text("PackTitle"));
        Host.click("ArrowRight");
        Assert.Equal("RALNEZA Pack", Host.text("PackTitle"));
        // On the fifth and last pack the right arrow hides and the left one shows.
        Assert.False(Game.shown("ArrowRight"));
        Assert.True(Game.shown("ArrowLeft"));
    }

    [Fact]
    public void packsOneToFourGrowAndOpen()
    {
        Game.start("SelectPack");
        for (int pack = 1; pack <= 4; pack++)
        {
            // Each return from PackOpener starts SelectPack on the first pack again, so the arrows
            // are clicked anew in every round.
            for (int i = 1; i < pack; i++) Host.click("ArrowRight");
            float scale = Game.get<SpriteRenderer>("Pack").transform.localScale.y;
            Host.tap("Pack");
            Assert.True(Game.get<SpriteRenderer>("Pack").transform.localScale.y > scale);
            Host.wait(2);
            Assert.Equal("PackOpener", Engine.sceneName);
            // The chosen pack is stored as text from 1 to 4, and PackOpener shows the matching
            // pack sprite.
            Assert.Equal(pack.ToString(), PlayerPrefs.GetString("mySelectedPack"));
            Assert.Equal("pack" + pack, Game.get<packScript>("Pack").GetComponent<SpriteRenderer>().sprite.name);
            Host.escape();
            Assert.Equal("SelectPack", Engine.sceneName);
        }
    }

    void toPackFive()
    {
        for (int i = 0; i < 4; i++) Host.click("ArrowRight");
    }

    [Fact]
    public void packFiveThreeTimesADayEachAfterAVideo()
    {
        Game.start("SelectPack");
        toPackFive();
        // With no ad ready, a tap on pack five shows AdPanel. After twelve seconds it gives up
        // with a popup and stays on SelectPack.
        Host.tap("Pack");
        Assert.True(Game.shown("AdPanel"));
        Host.wait(12);
        Assert.StartsWith("Loading of ad failed!!!", Game.popup);
        Assert.False(Game.shown("AdPanel"));
        Assert.Equal("SelectPack", Engine.sceneName);

        Advertisement.makeReadyForTest("rewardedVideo", ShowResult.Failed);
        // With a video that fails, the two taps and the wait end in a failure popup, and no pack
        // is opened.
        Host.tap("Pack");
        Host.tap("Pack");
        Host.wait(12);
        Assert.StartsWith("Video failed to show", Game.popup);
        Assert.Equal("SelectPack", Engine.sceneName);

        for (int open = 1; open <= 3; open++)
        {
            Assert.False(Game.shown("UsedUp"));
            // A skipped video in the second round still counts: PackNumOpen rises to 1, 2 and 3
            // whatever the result.
            Advertisement.makeReadyForTest("rewardedVideo", open == 2 ? ShowResult.Skipped : ShowResult.Finished);
            Host.tap("Pack");
            Host.wait(5);
            Assert.Equal("PackOpener", Engine.sceneName);
            Assert.Equal("5", PlayerPrefs.GetString("mySelectedPack"));
            Game.openPack();
            Assert.Equal(open, PlayerPrefs.GetInt("PackNumOpen"));
            // After pack five, NewGame returns to SelectPack on its first pack, so the arrows are
            // clicked again.
            Host.click("NewGame");
            Assert.Equal("SelectPack", Engine.sceneName);
            toPackFive();
        }
        // After three opens UsedUp is shown. A further tap gives the daily limit popup without
        // playing the video, which stays ready.
        Assert.True(Game.shown("UsedUp"));
        Advertisement.makeReadyForTest("rewardedVideo", ShowResult.Finished);
        Host.tap("Pack");
        Host.wait(3);
        Assert.StartsWith("This Pack is available three times per day!", Game.popup);
        Assert.Equal("SelectPack", Engine.sceneName);
        Assert.True(Advertisement.IsReady("rewardedVideo"));
    }

    [Fact]
    public void sixDifferentPlayersDrawnAndTheBestRevealed()
    {
        Game.fresh();
        PlayerPrefs.SetString("mySelectedPack", "4");
        // Booting PackOpener draws the six players into loadPlayerImage.selectedPlayers. Column 0
        // is the name, 1 the rating, 2 the position and 12 the class letter, as the key built
        // below shows.
        Host.boot("PackOpener");
        string[,] drawn = loadPlayerImage.selectedPlayers;
        List<string> names = new List<string>();
        int best = 0;
        for (int i = 0; i < 6; i++)
        {
            string key = drawn[i, 12] + drawn[i, 1] + drawn[i, 0];
            // The drawn position must equal column 3 of the player's own row in players18.db.
            Assert.Equal(drawn[i, 2], Game.row(key)[3]);
            names.Add(drawn[i, 0]);
            // The best card has the highest column 13 value, and on a tie the higher rating wins.
            // For example, 5 with rating 84 loses to 5 with rating 88. On a full tie the first one
            // found stays.
            if (int.Parse(drawn[i, 13]) > int.Parse(drawn[best, 13]) || drawn[i, 13] == drawn[best, 13] && int.Parse(drawn[i, 1]) > int.Parse(drawn[best, 1])) best = i;
        }
        Assert.Equal(6, names.Distinct().Count());
        Assert.Equal(int.Parse(drawn[best, 1]), PlayerPrefs.GetInt("bestPlayerRating"));
        Assert.Equal(drawn[best, 12], PlayerPrefs.GetString("bestPlayerQ"));

        Host.tap("Pack");
        // Confetti shows only when the best rating is 87 or more. The TOTY confetti shows only
        // when that player is also of class y or x.
        bool good = int.Parse(drawn[best, 1]) >= 87;
        Assert.Equal(good, Game.shown("Confetti1"));
        Assert.Equal(good && (drawn[best, 12] == "y" || drawn[best, 12] == "x"), Game.shown("ConfettiTOTY"));
        // Seven seconds on, the pack is gone. The walkout shows the best player's name in capitals
        // and his position, and the card is ready for a tap.
        Host.wait(7);
        Assert.False(Game.shown("Pack"));
        Assert.Equal(drawn[best, 0].ToUpper(), Host.text("Name"));
        Assert.Equal(drawn[best, 2], Host.text("WalkoutPosition"));
        Assert.True(Game.get<BoxCollider>("Card").enabled);
    }

    [Fact]
    public void sixCardsScoresAndNewCardsJoinTheClub()
    {
        Game.fresh();
        PlayerPrefs.SetString("mySelectedPack", "1");
        Host.boot("PackOpener");
        string[,] drawn = loadPlayerImage.selectedPlayers;
        // One drawn player is owned before the pack is opened, to check how a card already owned
        // is marked.
        string owned = drawn[2, 12] + drawn[2, 1] + drawn[2, 0];
        Game.own(owned);
        Game.openPack();
        Assert.Equal("ShowPlayers", Engine.sceneName);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(drawn[i, 0].ToUpper(), Game.get<loadPlayerImageFull>("Player" + i).playerNameObject.GetComponent<Text>().text);
            // Child 12 of each card's first child is active only on the card of the player owned
            // beforehand.
            Assert.Equal(i == 2, Game.get<loadPlayerImageFull>("Player" + i).transform.GetChild(0).GetChild(12).gameObject.activeSelf);
        }
        // Score and high score both show the last entry of cardScoreArray, which also becomes the
        // HighScore preference.
        Assert.Equal("Score: " + loadPlayerImage.cardScoreArray[5], Host.text("Score"));
        Assert.Equal("High Score: " + loadPlayerImage.cardScoreArray[5], Host.text("HighScore"));
        Assert.Equal(loadPlayerImage.cardScoreArray[5], PlayerPrefs.GetInt("HighScore"));
        // There are six rows: the five new players were saved, and the owned one was not saved a
        // second time.
        Assert.Equal(6, Game.saved("savedPlayers18.db", "savedPlayers").Count);

        Host.escape();
        Assert.Equal("PackOpener", Engine.sceneName);
    }

    [Fact]
    public void savePackUnderANameRefusingBlankAndTakenNames()
    {
        Game.fresh();
        PlayerPrefs.SetString("mySelectedPack", "2");
        Host.boot("PackOpener");
        Game.openPack();
        Host.click("SavePack");
        Host.type("PackNameInput", "   ");
        // A name of spaces only is refused with a popup, which Host.ok closes, and nothing is
        // saved.
        Host.click("SaveOk");
        Assert.Equal("FAILED: Invalid name!", Game.popup);
        Host.ok();
        Assert.Empty(Game.saved("savedPacks18.db", "savedPacks"));

        Host.click("SavePack");
        Host.type("PackNameInput", "Best");
        Host.click("SaveOk");
        Assert.Equal("Pack saved!", Game.popup);
        Assert.False(Game.shown("SavePanel"));
        Host.click("SavePack");
        // The input still holds Best, so saving again hits the taken-name check.
        Host.click("SaveOk");
        Assert.Equal("FAILED: There is pack with same name!", Game.popup);

        string[] row = (string[])Assert.Single(Game.saved("savedPacks18.db", "savedPacks"));
        Assert.Equal("Best", row[0]);
        // Each card's forSave key fills columns 1 to 6, and the score text fills column 7.
        for (int i = 0; i < 6; i++) Assert.Equal(Game.get<loadPlayerImageFull>("Player" + i).forSave, row[i + 1]);
        Assert.Equal(Host.text("Score"), row[7]);
    }

    [Fact]
    public void savedPacksListOpenAndDelete()
    {
        Game.start();
        Host.click("NameCancel");
        Host.click("SavedPacks");
        // With no saved packs the button gives a popup, and the home scene stays.
        Assert.Equal("No saved packs!", Game.popup);
        Assert.Equal("StartScene", Engine.sceneName);

        string[] first = Game.players("i", 6);
        Game.pack("First", "Score: 111", first);
        Game.pack("Second", "Score: 222", Game.players("r", 6));
        Host.boot("ShowPacks");
        // Each saved pack is listed under an object named after the pack, with its name in a Name
        // child.
        Assert.Equal(new[] { "First", "Second" }, new[] { Host.text("First/Name"), Host.text("Second/Name") });
        Host.click("First");
        Host.click("OpenPack");
        Assert.Equal("LoadSavedPack", Engine.sceneName);
        Assert.Equal("Pack Loaded!", Game.popup);
        // Four seconds let the loaded cards fill in. Each card shows, in capitals, the name part
        // of its key, after the class letter and the two-digit rating.
        Host.wait(4);
        for (int i = 0; i < 6; i++)
            Assert.Equal(first[i].Substring(3).ToUpper(), Game.get<loadSelectedPack>("Card" + i).playerNameObject.GetComponent<Text>().text);
        Assert.Equal("Score: 111", Host.text("Score"));

        Host.escape();
        Host.click("Second");
        Host.click("DeletePack");
        Assert.Equal("ShowPacks", Engine.sceneName);
        Assert.Equal("Pack Deleted!", Game.popup);
        // Deleting takes the pack off the list and out of savedPacks, and the other pack stays.
        Assert.False(Game.shown("Second"));
        Assert.Equal("First", ((string[])Assert.Single(Game.saved("savedPacks18.db", "savedPacks")))[0]);
    }

    [Fact]
    public void clubScreenNameAndBadgeClub()
    {
        Game.fresh();
        PlayerPrefs.SetString("clubName", "Lions");
        Host.boot("MyClub");
        Assert.Equal("Lions", Host.text("ClubName"));
        Host.click("ChangeName");
        // The name dialog hides the club menu while it is open and shows it again on OK.
        Assert.False(Game.shown("Menu"));
        Host.pick("LeagueDropdown", 1);
        Assert.Equal("Real Montaña", Game.get<Dropdown>("ClubDropdown").options[0].text);
        Host.pick("ClubDropdown", 2);
        Host.type("ClubNameInput", "Tigers");
        Host.click("NameOk");
        Assert.Equal("Tigers", Host.text("ClubName"));
        // As on the home screen, the badge preference takes the chosen club's ID.
        Assert.Equal(Game.clubId("Deportivo Costa"), PlayerPrefs.GetInt("ClubImg").ToString());
        Assert.True(Game.shown("Menu"));
        Assert.False(Game.shown("NamePanel"));
        Host.click("ChangeName");
        Assert.Single(Game.get<Dropdown>("LeagueDropdown").options, o => o.text == "Premier League");
    }

    [Fact]
    public void resetTheClub()
    {
        Game.fresh();
        Game.own(Game.players("r", 3));
        Game.pack("Saved", "Score: 10", Game.players("n", 6));
        Game.squad("Full", "4-4-2", Game.preset("Golden Eleven"));
        PlayerPrefs.SetInt("HighScore", 5000);
        PlayerPrefs.SetInt("ClubImg", 7);
        PlayerPrefs.SetString("clubName", "Lions");
        Host.boot("MyClub");
        // The reset asks first. Only DeleteOk empties the three saved tables, sets HighScore to 0
        // and the badge back to 1, and restores the default club name.
        Host.click("ResetClub");
        Assert.True(Game.shown("DeletePanel"));
        Host.click("DeleteOk");
        Assert.Equal("Club reseted!", Game.popup);
        Assert.Empty(Game.saved("savedPlayers18.db", "savedPlayers"));
        Assert.Empty(Game.saved("savedPacks18.db", "savedPacks"));
        Assert.Empty(Game.saved("savedSquads18.db", "savedSquads"));
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClubImg"));
        Assert.Equal("My Club FC", Host.text("ClubName"));
        Assert.False(Game.shown("DeletePanel"));
    }

    [Fact]
    public void collectionShowsTheShareOwnedOfEachClass()
    {
        Game.fresh();
        Game.own(Game.players("y", 10));
        Game.own(Game.players("l", 3));
        Game.own(Game.players("o", 47));
        Host.boot("MyPlayers");
        // Each class shows the share of its players owned, measured against the shipped class
        // sizes. A class with none owned reads 0%.
        Assert.Equal("91%", Host.text("y/Percent"));
        Assert.Equal("2%", Host.text("l/Percent"));
        Assert.Equal("100%", Host.text("o/Percent"));
        Assert.Equal("0%", Host.text("r/Percent"));
    }

    [Fact]
    public void ownPlayersOfOneClassTenAPage()
    {
        Game.fresh();
        string[] rare = Game.players("r", 15);
        Game.own(rare);
        Game.own(Game.players("n", 3));
        // Expected order: highest rating first, then keys in ordinal order where ratings are
        // equal.
        string[] best = rare.OrderByDescending(k => int.Parse(k.Substring(1, 2))).ThenBy(k => k, StringComparer.Ordinal).ToArray();
        Host.boot("MyPlayers");
        string percent = Host.text("r/Percent");
        Host.click("r");
        Assert.Equal("ShowMyPlayers", Engine.sceneName);
        // The class page repeats the percentage shown on the collection screen.
        Assert.Equal(percent, Host.text("Percent"));
        Transform cards = Host.find<Transform>("Cards").transform;
        // The first page holds ten cards named by their keys, followed by LoadMore, and each
        // card's text shows the player's name in capitals.
        Assert.Equal(best.Take(10).Append("LoadMore"), cards.Cast<Transform>().Select(c => c.name));
        Assert.Equal(best[0].Substring(3).ToUpper(), cards.GetChild(0).GetChild(0).GetChild(3).GetComponent<Text>().text);

        Host.click("LoadMore");
        cards = Host.find<Transform>("Cards").transform;
        // LoadMore replaces the page with the remaining five cards. No LoadMore follows, as none
        // are left.
        Assert.Equal(best.Skip(10), cards.Cast<Transform>().Select(c => c.name));
    }

    [Fact]
    public void savedSquadsListEditAndDelete()
    {
        Game.fresh();
        string[] alpha = Game.preset("Golden Eleven");
        // a saved player that matches no row leaves only his own slot unfilled
        alpha[0] = "r99Nobody";
        Game.squad("Alpha", "4-4-2", alpha);
        Game.squad("Beta", "4-3-3", Game.preset("Valley Stars"));
        Host.boot("SquadBuilderMain");
        Assert.False(Game.shown("NoSaved"));
        Assert.True(Game.shown("Alpha") && Game.shown("Beta"));
        Host.click("Alpha");
        Host.click("EditSquad");
        Assert.Equal("CreateSquad", Engine.sceneName);
        Assert.Equal("Alpha", Game.get<InputField>("SquadNameInput").text);
        // The formation's first child is not a slot, so it is skipped. The slots then hold the
        // saved keys in order, including the one that matched no row.
        Assert.Equal(alpha, Host.find<Transform>("4-4-2").transform.Cast<Transform>().Skip(1).Select(s => s.GetComponent<LoadMyPlayerImages>().holdingPlayer));

        Host.click("Back");
        Host.click("Beta");
        Host.click("DeleteSquad");
        Assert.Equal("SquadBuilderMain", Engine.sceneName);
        Assert.Equal("Squad Deleted!", Game.popup);
        Assert.False(Game.shown("Beta"));
        Assert.Equal("Alpha", ((string[])Assert.Single(Game.saved("savedSquads18.db", "savedSquads")))[0]);
    }

    /// <summary>
    /// The key held by a slot, or an empty string for an empty slot.
    /// </summary>
    static string holding(string slot) { return Game.get<LoadMyPlayerImages>(slot).holdingPlayer; }

    [Fact]
    public void buildASquadFromOwnPlayers()
    {
        Game.fresh();
        // rare players 1 to 12 play GK, CB, LB, RB, LWB, RWB, CDM, CM, CAM, LM, RM, LW
        string[] rare = Game.players("r", 12);
        Game.own(rare);
        Host.boot("CreateSquad");
        Assert.Equal("ST", Game.get<squadPlayerLoader>("ST-1").transform.GetChild(1).GetComponent<Text>().text);
        // With no player placed, the squad rating is 0.
        Assert.Equal("RATING: <color=red>0</color>", Host.text("SquadRating"));

        Host.tap("ST-1");
        Assert.True(Game.shown("PlayerChooser"));
        // The chooser opens with its position filter set to the tapped slot's position.
        Assert.Equal("ST", Game.get<Dropdown>("PositionDropdown").captionText.text);
        Host.pick("PositionDropdown", 0);
        Host.click("Search");
        Transform grid = Host.find<Transform>("gridWithElements").transform;
        // Twelve owned players fill the first page with ten cards and the LoadMorePlayers entry.
        Assert.Equal(11, grid.childCount);
        Assert.Equal("LoadMorePlayers", grid.GetChild(10).name);
        // a drag over the list that ends on a card picks no one
        Vector2 at = grid.GetChild(0).position;
        // The touch begins 60 units to the right of the first card, moves onto it and ends there,
        // so it counts as a drag and not as a tap.
        Input.queueTouch(new Touch { phase = TouchPhase.Began, position = at + new Vector2(60, 0) });
        Input.queueTouch(new Touch { phase = TouchPhase.Moved, position = at });
        Input.queueTouch(new Touch { phase = TouchPhase.Moved, position = at });
        Input.queueTouch(new Touch { phase = TouchPhase.Ended, position = at });
        Host.wait(0.5f);
        Assert.True(Game.shown("PlayerChooser"));
        Host.tap("LoadMorePlayers");
        // The second page has the two remaining cards and no further LoadMorePlayers.
        Assert.Equal(2, grid.childCount);
        Host.pick("QualityDropdown", 3);
        Host.click("Search");
        Assert.Equal("No players found, try modifying filter!", Game.popup);
        Host.click("Cancel");

        Host.tap("GK-1");
        Assert.Equal("GK", Game.get<Dropdown>("PositionDropdown").captionText.text);
        Host.pick("QualityDropdown", 0);
        Host.click("Search");
        // Only the first rare player plays GK, so one card is found.
        Assert.Equal(1, grid.childCount);
        Host.tap("0");
        Assert.Equal(rare[0], holding("GK-1"));
        Assert.False(Game.shown("PlayerChooser"));
        int r = int.Parse(rare[0].Substring(1, 2));
        // Worked for a rating of 85: 85/11 is 7.73, so 85 + 77.27 = 162.27, which rounds to 162.
        // Then 162/11 = 14.73, shown as 15.
        Assert.Equal("RATING: <color=red>" + Mathf.Round(Mathf.Round(r + (r - r / 11f)) / 11) + "</color>", Host.text("SquadRating"));
        // a keeper in his own slot with no linked neighbour keeps his own 3
        Assert.Equal("CHEMISTRY: <color=red>3</color>", Host.text("SquadChemistry"));
        Assert.Equal(17, Host.find<LineRendererScript>("Lines").transform.childCount);

        Host.tap("GK-1");
        // Clear empties the slot and brings back its position label, and the rating falls back to
        // 0.
        Host.click("Clear");
        Assert.Equal("", holding("GK-1"));
        Assert.True(Game.shown("PositionLabel"));
        Assert.Equal("RATING: <color=red>0</color>", Host.text("SquadRating"));

        Host.pick("FormationDropdown", 1);
        // The formation switch takes half a second of frames before 4-3-3 shows and 4-4-2 hides.
        Host.wait(0.5f);
        Assert.True(Game.shown("4-3-3") && Game.shown("LW-1"));
        Assert.False(Game.shown("4-4-2"));
    }

    [Fact]
    public void saveASquadAndEditTheSavedOne()
    {
        Game.fresh();
        string[] rare = Game.players("r", 2);
        Game.own(rare);
        Host.boot("CreateSquad");
        Host.tap("GK-1");
        Host.click("Search");
        Host.tap("0");
        Host.click("SaveSquad");
        // Escape closes the save panel without leaving the scene.
        Host.escape();
        Assert.Equal("CreateSquad", Engine.sceneName);
        Assert.False(Game.shown("SaveSquadPanel"));
        Host.click("SaveSquad");
        Host.type("SquadNameInput", "   ");
        Host.click("SaveOk");
        Assert.Equal("FAILED: Invalid name!", Game.popup);
        Assert.True(Game.shown("SaveSquadPanel"));
        Host.ok();
        Host.type("SquadNameInput", "Keepers");
        Host.click("SaveOk");
        Assert.Equal("Squad saved!", Game.popup);
        Assert.False(Game.shown("SaveSquadPanel"));
        string[] row = (string[])Assert.Single(Game.saved("savedSquads18.db", "savedSquads"));
        // Column 1 is the formation and columns 2 to 12 are the slots. The lone keeper lands in
        // the last column, 12.
        Assert.Equal(new[] { "Keepers", "4-4-2", "", rare[0] }, new[] { row[0], row[1], row[2], row[12] });

        // choosenSquad makes CreateSquad load that saved squad for editing, its name filled in.
        PlayerPrefs.SetString("choosenSquad", "Keepers");
        Host.boot("CreateSquad");
        Assert.Equal(rare[0], holding("GK-1"));
        Host.tap("CB-1");
        Host.click("Search");
        Host.tap("0");
        Host.click("SaveSquad");
        Host.click("SaveOk");
        Assert.Equal("Squad saved!", Game.popup);
        row = (string[])Assert.Single(Game.saved("savedSquads18.db", "savedSquads"));
        // Saving again under the same name replaces the row: the CB player goes to column 9 and
        // the keeper stays in 12.
        Assert.Equal(new[] { "Keepers", rare[1], rare[0] }, new[] { row[0], row[9], row[12] });
    }

    [Fact]
    public void matchSetupRefusesMissingAndIncompleteSquads()
    {
        Game.start("SquadBuilderMain");
        // With no saved squad, NoSaved is shown, and PlayMatch stops at a popup without opening
        // PlayPanel.
        Assert.True(Game.shown("NoSaved"));
        Host.click("PlayMatch");
        Assert.Equal("Create squad before you try to play match!", Game.popup);
        Assert.False(Game.shown("PlayPanel"));

        string[] half = Game.preset("Golden Eleven");
        half[4] = "";
        Game.squad("Half", "4-4-2", half);
        Game.squad("Full", "4-4-2", Game.preset("Golden Eleven"));
        Host.boot("SquadBuilderMain");
        Host.click("PlayMatch");
        // The first list offers the saved squads in save order, and the second starts on a preset
        // opponent.
        Assert.Equal(new[] { "Half", "Full" }, Game.get<Dropdown>("Squad1").options.Select(o => o.text));
        Assert.Equal("Harbour Select", Game.get<Dropdown>("Squad2").captionText.text);
        Host.click("StartMatch");
        // A squad with an empty slot is refused, and the scene stays.
        Assert.StartsWith("Squad 'Half' is not completed!", Game.popup);
        Assert.Equal("SquadBuilderMain", Engine.sceneName);
        Host.pick("Squad1", 1);
        Host.pick("Squad2", 1);
        Host.click("StartMatch");
        Assert.Equal("PreMatch", Engine.sceneName);
        // team1 starts with the squad name, and PreMatch then adds chemistry and rating to it.
        Assert.StartsWith("Full", PlayerPrefs.GetString("team1"));
        Assert.Equal("Valley Stars", PlayerPrefs.GetString("team2"));
    }

    /// <summary>
    /// Takes the text between the first &gt; and the following &lt;/, so RATING:
    /// &lt;color=red&gt;15&lt;/color&gt; gives 15.
    /// </summary>
    static string colourValue(string text) { return text.Substring(text.IndexOf('>') + 1, text.IndexOf("</") - text.IndexOf('>') - 1); }

    [Fact]
    public void preMatchShowsBothSidesTacticAndPlays()
    {
        Game.fresh();
        string[] own = Game.preset("Golden Eleven");
        Game.squad("Full", "4-4-2", own);
        PlayerPrefs.SetString("team1", "Full");
        PlayerPrefs.SetString("team2", "Valley Stars");
        Host.boot("PreMatch");
        Assert.Equal("Full", Host.text("Team1"));
        Assert.Equal(own[10], holding("GK-1"));
        // On load, PreMatch stores team1 as name, chemistry and rating joined by colons, read here
        // from the shown texts.
        Assert.Equal("Full:" + colourValue(Host.text("SquadChemistry")) + ":" + colourValue(Host.text("SquadRating")), PlayerPrefs.GetString("team1"));

        Host.slide("Tactic", 3);
        Assert.Equal("<color=#99ff66>ATTACKING</color>", Host.text("TacticText"));
        // The first Play shows the opponent's side. Its first preset key fills LW-1, the tactic
        // slider locks and the own tactic is saved.
        Host.click("Play");
        Host.wait(0.5f);
        Assert.Equal(Game.preset("Valley Stars")[0], holding("LW-1"));
        Assert.Equal("PLAY", Host.text("Label"));
        Assert.False(Game.get<Slider>("Tactic").interactable);
        Assert.Equal(3, PlayerPrefs.GetInt("t1Tactic"));
        Assert.Equal("Valley Stars:" + colourValue(Host.text("SquadChemistry")) + ":" + colourValue(Host.text("SquadRating")), PlayerPrefs.GetString("team2"));

        // Back on the own side, the slider unlocks and keeps its value.
        Host.click("Squad1");
        Assert.True(Game.get<Slider>("Tactic").interactable);
        Assert.Equal(3, Game.get<Slider>("Tactic").value);
        Host.slide("Tactic", -4);
        Host.click("Squad2");
        Host.wait(0.5f);
        // Play now goes on to the match scene and saves the changed tactic.
        Host.click("Play");
        Assert.Equal("Match", Engine.sceneName);
        Assert.Equal(-4, PlayerPrefs.GetInt("t1Tactic"));
    }

    [Fact]
    public void matchCommentaryHalfTimeTacticAndResult()
    {
        Game.fresh();
        Game.squad("Full", "4-4-2", Game.preset("Golden Eleven"));
        // The interstitial is marked as loaded so that half time can show it.
        InterstitialAd.loadedForTest = true;
        Host.boot();
        Host.click("NameCancel");
        Host.click("SquadBuilder");
        Host.click("PlayMatch");
        Host.click("StartMatch");
        // Play is pressed twice, a second apart: first to show the opponent, then to go on to the
        // match.
        Host.click("Play");
        Host.wait(1);
        Host.click("Play");
        Assert.Equal("Match", Engine.sceneName);
        Transform commentary = Host.find<RectTransform>("Commentary").transform;
        Assert.StartsWith("Welcome to todays match!", commentary.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("1'", commentary.GetChild(0).GetChild(1).GetComponent<Text>().text);

        // Frames run for up to 400 seconds until the clock stops at 45' with MatchButton shown.
        Assert.True(Game.until(() => Host.text("Timer") == "45'" && Game.shown("MatchButton"), 400));
        Assert.Equal("RESUME", Host.text("Label"));
        // The clock stays at 45' while waiting, and the interstitial has been shown.
        Host.wait(5);
        Assert.Equal("45'", Host.text("Timer"));
        Assert.Contains("interstitial show", AdLog.calls);
        // The tactic can still be changed at half time; -5 shows PARK THE BUS in red.
        Host.slide("Tactic", -5);
        Assert.Equal("<color=#ff0000>PARK THE BUS</color>", Host.text("TacticText"));
        Host.click("MatchButton");
        // MatchButton resumes play, and the match ends at 90' with the label CONTINUE.
        Assert.True(Game.until(() => Host.text("Label") == "CONTINUE", 400));
        Assert.Equal("90'", Host.text("Timer"));

        // Goals are counted from the commentary entries made from the two goal prefabs, and the
        // counts must match the scoreboard.
        int goals1 = commentary.Cast<Transform>().Count(c => c.name == "Team1Goal(Clone)");
        int goals2 = commentary.Cast<Transform>().Count(c => c.name == "Team2Goal(Clone)");
        Assert.Equal(goals1.ToString(), Host.text("Score1"));
        Assert.Equal(goals2.ToString(), Host.text("Score2"));
        Host.click("MatchButton");
        Assert.True(Game.shown("WinPanel"));
        Assert.Equal("<color=#ffff00ff>Full</color> - <color=#ffff00ff>Harbour Select</color> " + goals1 + ":" + goals2, Host.text("ResultScore"));
        // The result text is read from the own squad's side of the score.
        Assert.StartsWith(goals1 > goals2 ? "You WON!" : goals1 < goals2 ? "You LOSE!" : "It's a TIE!", Host.text("ResultText"));
        Host.click("Exit");
        // Exit leads back to SquadBuilderMain.
        Assert.Equal("SquadBuilderMain", Engine.sceneName);
    }
}
