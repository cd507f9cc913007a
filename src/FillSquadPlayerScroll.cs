/*
 * Fills a horizontal scroll list with player cards drawn from the saved-players database. It
 * applies the squad builder's filter dropdowns and skips players already placed in the formation.
 * SearchPlayers resets the page size to ten and UpdateNewLocation raises it by ten, and both then
 * call UpdatePlayerScroll. That method clears the old cards, reads the filters through
 * getDropdownValues, queries the saved players, then looks up each player's stats in a table
 * chosen by card type and writes them onto a new prefab. The page size is kept in the PlayerPrefs
 * key maxSearch, so it persists between calls and between sessions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FillSquadPlayerScroll : MonoBehaviour {
    /// <summary>
    /// Most recently instantiated card or load-more button; reused for every row inside
    /// UpdatePlayerScroll.
    /// </summary>
    private GameObject newPrefab;
    public GameObject prefab;
    /// <summary>
    /// Table name returned by playerController.getClassList for the current card type, queried in
    /// players18.db.
    /// </summary>
    private string list;
    public GameObject loadMoreButton;
    private int selectedPlayer;
    /// <summary>
    /// Display strings for the current card, built from the raw stat fields below with a
    /// three-letter label appended.
    /// </summary>
    private string playerName, playerRating, playerPosition, playerPace, playerShoot, playerPassing, playerDribbling, playerDefensive, playerPhysical;
    private string Player, Score;
    /// <summary>
    /// Raw columns of the matched player row, overwritten for each card created.
    /// </summary>
    private string Name, Rating, Position, Pace, Shoot, Passing, Dribbling, Defending, Physical, Nation, Club, Face;
    private string selectedCategory;
    /// <summary>
    /// Text objects of the current card, found by fixed child index 3 to 11 under the prefab's
    /// first child.
    /// </summary>
    private GameObject playerNameObject, playerRatingObject, playerPositionObject, playerPaceObject, playerShootObject,
        playerPassingObject, playerDribblingObject, playerDefensiveObject, playerPhysicalObject;
    public GameObject UnityAdManager;
    public GameObject scrollParent;
    public GameObject formationParent;

    public List<string> totsPlayers;
    /// <summary>
    /// Filter values handed to SelectMyPlayersSort; each starts as "ANY" and is set back to "ANY"
    /// whenever its dropdown shows ANY.
    /// </summary>
    private string qualityToSelect = "ANY";
    private string clubId = "ANY";
    private string leagueId = "ANY";
    private string nationId = "ANY";
    /// <summary>
    /// Dropdown texts read in getDropdownValues; rating and position go to the query as shown,
    /// while quality, nation, league and club are turned into codes or ids.
    /// </summary>
    private string valuePosition, valueQuality, valueRating, valueNations, valueLeague, valueClub;
    
 
    
    /// <summary>
    /// Handler for the load-more button: raises the stored page size by ten (10 becomes 20) and
    /// rebuilds the whole list, so earlier cards are recreated rather than appended.
    /// </summary>
    public void UpdateNewLocation() {
        // GetInt returns 0 when maxSearch was never set, so in that case the first load-more gives
        // 10.
        var maxSearch = PlayerPrefs.GetInt("maxSearch");
        PlayerPrefs.SetInt("maxSearch",maxSearch+10);
        UpdatePlayerScroll();       
    }
    
    /// <summary>
    /// Starts a fresh search: plays the click sound if a music-tagged object exists, resets the
    /// page size to ten and rebuilds the list.
    /// </summary>
    public void SearchPlayers() {
        var musicObject = GameObject.FindGameObjectWithTag("music");
        if (musicObject) {
            musicObject.GetComponent<music>().buttonClick();
        }
        PlayerPrefs.SetInt("maxSearch",10);
        UpdatePlayerScroll();
    }
    
    /// <summary>
    /// Reads the six filter dropdowns on squadBuilderCreate and turns them into query values.
    /// Nation, league and club names are looked up in info18.db, and the first column of the first
    /// matching row becomes the id. The database is opened first and closed last, so every lookup
    /// must stay between those two calls.
    /// </summary>
    void getDropdownValues()
    {
        //ClubPlayer
        dbAccess db = GetComponent<dbAccess>();
        db.OpenDB("info18.db");

        //quality
        List<Dropdown.OptionData> listToQuality = GetComponent<squadBuilderCreate>().dropdownQuality.GetComponent<Dropdown>().options;
        valueQuality = listToQuality[GetComponent<squadBuilderCreate>().dropdownQuality.GetComponent<Dropdown>().value].text;
        // Maps the quality label to the one-letter card code used by the saved-players query; a
        // label missing from this chain leaves the previous code unchanged.
        if (valueQuality == "NON-RARE")
            qualityToSelect = "n";
        else if (valueQuality == "RARE")
            qualityToSelect = "r";
        else if (valueQuality == "INFORM")
            qualityToSelect = "i";
        else if (valueQuality == "SCREAM")
            qualityToSelect = "s";
        else if (valueQuality == "ICON")
            qualityToSelect = "l";
        else if (valueQuality == "ONES TO WATCH")
            qualityToSelect = "o";
        else if (valueQuality == "PATH TO GLORY")
            qualityToSelect = "p";
        else if (valueQuality == "TOTGS")
            qualityToSelect = "t";
        else if (valueQuality == "FUTMAS")
            qualityToSelect = "f";
        else if (valueQuality == "TOTY")
            qualityToSelect = "y";
        else if (valueQuality == "TOTS")
            qualityToSelect = "x";
        else if (valueQuality == "ANY")
            qualityToSelect = "ANY";

        //rating
        List<Dropdown.OptionData> listToRating = GetComponent<squadBuilderCreate>().dropdownRating.GetComponent<Dropdown>().options;
        valueRating = listToRating[GetComponent<squadBuilderCreate>().dropdownRating.GetComponent<Dropdown>().value].text;

        //position
        List<Dropdown.OptionData> listToPosition = GetComponent<squadBuilderCreate>().dropdownPosition.GetComponent<Dropdown>().options;
        valuePosition = listToPosition[GetComponent<squadBuilderCreate>().dropdownPosition.GetComponent<Dropdown>().value].text;

        //nation
        List<Dropdown.OptionData> listToNation = GetComponent<squadBuilderCreate>().dropdownNations.GetComponent<Dropdown>().options;
        valueNations = listToNation[GetComponent<squadBuilderCreate>().dropdownNations.GetComponent<Dropdown>().value].text;
        if (valueNations != "ANY") {
            // Single quotes are doubled so a name with an apostrophe still forms a valid SQL
            // string literal; nationL[0] is read without a check, so the name must match at least
            // one row.
            ArrayList nationL = db.SingleSelectWhere("NATIONS", "*", "NAME", " = '", valueNations.Replace("'", "''")+"'");
            string[] titleArrayNation = (string[])nationL[0];
            nationId = titleArrayNation[0];
        }
        else
            nationId = "ANY";


        //league
        List<Dropdown.OptionData> listToLeague = GetComponent<squadBuilderCreate>().dropdownLeague.GetComponent<Dropdown>().options;
        valueLeague = listToLeague[GetComponent<squadBuilderCreate>().dropdownLeague.GetComponent<Dropdown>().value].text;
        if (valueLeague != "ANY") {
            // Same lookup as for nations: the first column of the first LEAGUES row with this name
            // becomes leagueId.
            ArrayList lagueL = db.SingleSelectWhere("LEAGUES", "*", "NAME", " = '", valueLeague.Replace("'", "''")+"'");
            string[] titleArrayLeague = (string[])lagueL[0];
            leagueId = titleArrayLeague[0];
        }
        else
            leagueId = "ANY";
        
        //club
        List<Dropdown.OptionData> listToClub = GetComponent<squadBuilderCreate>().dropdownClub.GetComponent<Dropdown>().options;
        valueClub = listToClub[GetComponent<squadBuilderCreate>().dropdownClub.GetComponent<Dropdown>().value].text;
        if (valueClub != "ANY") {
            // Same lookup for clubs; the selected club name must exist in CLUBS.
            ArrayList clubL = db.SingleSelectWhere("CLUBS", "*", "NAME", " = '", valueClub.Replace("'", "''")+"'");
            string[] titleArrayClub = (string[])clubL[0];
            clubId = titleArrayClub[0];
        }
        else
            clubId = "ANY";

        //closeDB
        db.CloseDB();
    }

    /// <summary>
    /// Destroys every card and button under scrollParent and moves the content back to x = -365
    /// while keeping its vertical position, so a new result set starts at the beginning of the
    /// scroll.
    /// </summary>
    public void clearCurrentResults() {
        foreach (Transform child in scrollParent.transform)
        {
            Destroy(child.gameObject);
        }
        scrollParent.transform.localPosition = new Vector2(-365,scrollParent.transform.localPosition.y);
    }
    
    /// <summary>
    /// Rebuilds the card list. It passes maxSearch as the last query argument, and for each result
    /// that is not already in the formation it creates a card and fills it from players18.db.
    /// </summary>
    public void UpdatePlayerScroll() {
        clearCurrentResults();
        getDropdownValues();
        dbAccess db = GetComponent<dbAccess>();
        // Saved players come from savedPlayers18.db through OpenStaticDB, while card stats come
        // from players18.db through OpenDB; this connection is closed before the loop reopens db
        // for each card.
        db.OpenStaticDB("savedPlayers18.db");
        ArrayList allPlayers = db.SelectMyPlayersSort("savedPlayers", "*", "playerName ", "NOT ","NULL",qualityToSelect,valueRating,valuePosition,nationId,leagueId,clubId,PlayerPrefs.GetInt("maxSearch").ToString());
        db.CloseDB();
        // An empty result shows a toast instead of any cards.
        if (allPlayers.Count > 0) {
            int shownPlayers = 0;
            for (int i = 0; i < allPlayers.Count; i++) {
                bool inFormation = false;
                // Compares each entry with holdingPlayer on every Player-tagged slot under the
                // formation's first child; a match marks the player as already placed, so no card
                // is made.
                foreach (Transform child in formationParent.transform.GetChild(0)) {
                    if (child.tag == "Player") {
                        if (child.GetComponent<LoadMyPlayerImages>().holdingPlayer == allPlayers[i].ToString()) {
                            inFormation = true;
                            break;
                        }
                    }
                }

                if (inFormation == false) {
                    // SetParent with worldPositionStays false keeps (i*1.5, 0, 0) as the local
                    // position, and the name records the index in the result set rather than the
                    // count of cards shown.
                    newPrefab = Instantiate(prefab, new Vector3(i * 1.5f, 0, 0), Quaternion.identity);
                    newPrefab.transform.SetParent(scrollParent.transform, false);
                    newPrefab.name = i.ToString();
                    // Each entry packs one card-type character, a two-digit rating and the name:
                    // "r85Some Name" gives cardType "r", rating "85" and name "Some Name". This
                    // whole string is also stored as holdingPlayer, which the formation check
                    // compares against.
                    var playerDescription = allPlayers[i].ToString();
                    string cardType = playerDescription.Substring(0, 1);
                    string playerRate = playerDescription.Substring(1, 2);
                    string playerNameSql = playerDescription.Substring(3, playerDescription.Length - 3);

                    // The prefab must keep its image, nation and club objects as the first three
                    // children of its first child; they are handed to LoadMyPlayerImages together
                    // with the URLs set below.
                    newPrefab.GetComponent<LoadMyPlayerImages>().playerImageObject = newPrefab.gameObject.transform.GetChild(0).GetChild(0).gameObject;
                    newPrefab.GetComponent<LoadMyPlayerImages>().playerNationObject = newPrefab.gameObject.transform.GetChild(0).GetChild(1).gameObject;
                    newPrefab.GetComponent<LoadMyPlayerImages>().playerClubObject = newPrefab.gameObject.transform.GetChild(0).GetChild(2).gameObject;
                    newPrefab.GetComponent<LoadMyPlayerImages>().holdingPlayer = playerDescription;
                    
                    playerNameObject = newPrefab.gameObject.transform.GetChild(0).GetChild(3).gameObject;
                    playerRatingObject = newPrefab.gameObject.transform.GetChild(0).GetChild(4).gameObject;
                    playerPositionObject = newPrefab.gameObject.transform.GetChild(0).GetChild(5).gameObject;
                    playerPaceObject = newPrefab.gameObject.transform.GetChild(0).GetChild(6).gameObject;
                    playerShootObject = newPrefab.gameObject.transform.GetChild(0).GetChild(7).gameObject;
                    playerPassingObject = newPrefab.gameObject.transform.GetChild(0).GetChild(8).gameObject;
                    playerDribblingObject = newPrefab.gameObject.transform.GetChild(0).GetChild(9).gameObject;
                    playerDefensiveObject = newPrefab.gameObject.transform.GetChild(0).GetChild(10).gameObject;
                    playerPhysicalObject = newPrefab.gameObject.transform.GetChild(0).GetChild(11).gameObject;

                    // The card type sets the card's look through setCard and, through
                    // getClassList, picks the players18.db table that holds stats for that type.
                    GetComponent<playerController>().setCard(cardType,newPrefab);
                    
                    list = GetComponent<playerController>().getClassList(cardType);

                    db.OpenDB("players18.db");
                    // Both name and rating must match; the name is wrapped in double quotes with
                    // any embedded double quote doubled, and the rating is inserted unquoted.
                    ArrayList rows = db.SingleSelectWhere(list, "*", "name", "=",
                        "\"" + playerNameSql.Replace("\"", "\"\"") + "\"" + " AND RATING=" + playerRate);
                    db.CloseDB();
                    // Columns 1 to 12 are read by position, so the table's column order must match
                    // these assignments; column 0 is not read.
                    if (rows.Count > 0) {
                        string[] playerRow = (string[]) rows[0];
                        Name = playerRow[1];
                        Rating = playerRow[2];
                        Position = playerRow[3];
                        Pace = playerRow[4];
                        Shoot = playerRow[5];
                        Passing = playerRow[6];
                        Dribbling = playerRow[7];
                        Defending = playerRow[8];
                        Physical = playerRow[9];
                        Nation = playerRow[10];
                        Club = playerRow[11];
                        Face = playerRow[12];
                    }


                    playerName = Name.ToUpper();
                    playerRating = Rating;
                    playerPosition = Position;
                    // Goalkeepers reuse the same six stat columns with goalkeeper labels, so a
                    // first stat of 88 shows as "88 DIV" instead of "88 PAC".
                    if (playerPosition != "GK") {
                        playerPace = Pace + " PAC";
                        playerShoot = Shoot + " SHO";
                        playerPassing = Passing + " PAS";
                        playerDribbling = Dribbling + " DRI";
                        playerDefensive = Defending + " DEF";
                        playerPhysical = Physical + " PHY";
                    }
                    else {
                        playerPace = Pace + " DIV";
                        playerShoot = Shoot + " HAN";
                        playerPassing = Passing + " KIC";
                        playerDribbling = Dribbling + " REF";
                        playerDefensive = Defending + " SPE";
                        playerPhysical = Physical + " POS";
                    }

                    // The club id from the row becomes the file name of the club image URL; the
                    // nation id below is used the same way.
                    newPrefab.GetComponent<LoadMyPlayerImages>().playerClubUrl =
                        "https://cdn.futbin.com/content/fifa18/img/clubs/" + Club + ".png";

                    newPrefab.GetComponent<LoadMyPlayerImages>().playerNationUrl =
                        "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/flags/html5/40x25/" +
                        Nation + ".png";

                    // A face id starting with "p" selects a different image path from other ids;
                    // in both cases the id is the file name.
                    if (Face.Substring(0, 1) == "p") {
                        newPrefab.GetComponent<LoadMyPlayerImages>().playerImageUrl =
                            "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/playerheads/html5/single/134x134/" +
                            Face + ".png";

                    }
                    else {
                        newPrefab.GetComponent<LoadMyPlayerImages>().playerImageUrl =
                            "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/players/html5/134x134/" +
                            Face + ".png";
                    }

                    // colorSetter receives the card type, false, and all nine text objects of this
                    // card before their texts are written.
                    GetComponent<playerController>().colorSetter(cardType, false, playerNameObject, playerRatingObject
                        , playerPositionObject, playerPaceObject, playerShootObject, playerPassingObject,
                        playerDribblingObject, playerDefensiveObject, playerPhysicalObject);

                    playerNameObject.GetComponent<Text>().text = playerName.ToUpper();
                    playerRatingObject.GetComponent<Text>().text = playerRating;
                    playerPositionObject.GetComponent<Text>().text = playerPosition;
                    playerPaceObject.GetComponent<Text>().text = playerPace;
                    playerShootObject.GetComponent<Text>().text = playerShoot;
                    playerPassingObject.GetComponent<Text>().text = playerPassing;
                    playerDribblingObject.GetComponent<Text>().text = playerDribbling;
                    playerDefensiveObject.GetComponent<Text>().text = playerDefensive;
                    playerPhysicalObject.GetComponent<Text>().text = playerPhysical;

                    // Only cards actually created are counted. With 25 results and none in the
                    // formation, cards 0 to 9 are made, then a load-more button is added and the
                    // loop stops; with exactly 10 results no button is added.
                    shownPlayers++;
                    if (shownPlayers >= 10 && shownPlayers != allPlayers.Count) {
                        newPrefab = Instantiate(loadMoreButton, new Vector3(i * 1.5f, 0, 0), Quaternion.identity);
                        newPrefab.transform.SetParent(scrollParent.transform, false);
                        newPrefab.name = "LoadMorePlayers";
                        break;
                    }
                }
            }
        }
        else {
            // Shown when the query returns no saved player for the current filters.
            var showToast = GetComponent<windowShow>();
            showToast.showToastOnUiThread("No players found, try modifying filter!");
        }
    }
}
