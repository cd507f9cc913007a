/*
 * Opens one pack of six player cards. For each slot it rolls a class code against thresholds that
 * depend on the stored pack choice, fetches a random row of that class from a local SQLite file
 * through dbAccess, and writes the row into the static selectedPlayers table. It also keeps a
 * running weighted score in cardScoreArray. Start calls choosePlayers, selectPlayer and setPlayer
 * in that order, because each reads what the one before it wrote: first the table, then the best
 * row's index and display strings. setPlayer fills the UI texts and starts three coroutines that
 * download the face, nation and club images. Meanwhile the ShowPlayers scene loads in the
 * background with activation held back until this object is clicked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Mono.Data.SqliteClient;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.SceneManagement;


/// <summary>
/// Every method reaches dbAccess and playerController through GetComponent, so both must sit on the
/// same GameObject as this script. The inspector fields must point at objects that carry a Text
/// component (the nine text fields) or a SpriteRenderer (the image, nation, club and load objects).
/// </summary>
public class loadPlayerImage : MonoBehaviour

{

    /// <summary>
    /// Remote image address for the best card's face, copied from column 11 of its row by
    /// selectPlayer and read by LoadPlayerImage.
    /// </summary>
    string playerImageUrl;

    /// <summary>
    /// Nation image address from column 9 of the best row; LoadNationImage downloads it.
    /// </summary>
    string playerNationUrl;

    /// <summary>
    /// Club image address from column 10 of the best row; LoadClubImage downloads it.
    /// </summary>
    string playerClubUrl;

    /// <summary>
    /// Holds two different things over time. Inside choosePlayers it is the random database id
    /// being looked up. After selectPlayer it is the row index (0–5) of the best card, which
    /// setPlayer reads.
    /// </summary>
    int selectedPlayer;

    /// <summary>
    /// Briefly holds 0–2 to decide which roll to use, then the chosen roll itself (0–1599), which
    /// the pack thresholds compare against.
    /// </summary>
    int selectedList;

    /// <summary>
    /// Display strings built by selectPlayer. The six stat strings carry a three-letter label
    /// suffix, e.g. "88 PAC", and the name is upper-cased.
    /// </summary>
    string playerName, playerRating, playerPosition, playerPace, playerShoot, playerPassing, playerDribbling, playerDefensive, playerPhysical;

    string conn;


    /// <summary>
    /// Scratch copies of columns 1–12 of the current database row. Each draw overwrites them; only
    /// an accepted draw copies them into selectedPlayers.
    /// </summary>
    string Name, Rating, Position, Pace, Shoot, Passing, Dribbling, Defending, Physical, Nation, Club, Face;
    /// <summary>
    /// Pack choice read from the PlayerPrefs key mySelectedPack, default "1". It is compared as a
    /// string: "1" to "4" each have their own threshold table and any other value uses the last
    /// one. OnMouseDown also checks it against "5".
    /// </summary>
    string selectedPack;
    /// <summary>
    /// Static, so other scripts can read it by type name. Start reallocates it with 8 slots, and
    /// choosePlayers writes indices 0–5 with a doubled cumulative score.
    /// </summary>
    public static int[] cardScoreArray;
    /// <summary>
    /// Weighted score of the draw currently being processed.
    /// </summary>
    int cardScoreCurrent;
    /// <summary>
    /// Running total of the weighted scores of every card accepted so far; it seeds the next
    /// cumulative value.
    /// </summary>
    int prevScoreCurrent;

    //unity ads

    public GameObject UnityAdManager;

    //Variables to save objects
    public GameObject playerImageObject;
    /// <summary>
    /// Receives the downloaded nation sprite.
    /// </summary>
    public GameObject playerNationObject;
    /// <summary>
    /// Receives the downloaded club sprite.
    /// </summary>
    public GameObject playerClubObject;
    public GameObject playerNameObject;
    public GameObject playerRatingObject;
    public GameObject playerPositionObject;
    public GameObject playerPaceObject;
    public GameObject playerShootObject;
    public GameObject playerPassingObject;
    public GameObject playerDribblingObject;
    public GameObject playerDefensiveObject;
    public GameObject playerPhysicalObject;
    /// <summary>
    /// Passed with the best card's class code to playerController.setCard, which styles it.
    /// </summary>
    public GameObject thisCard;
    /// <summary>
    /// Second target for the nation sprite, set alongside playerNationObject.
    /// </summary>
    public GameObject load1;
    /// <summary>
    /// Second target for the club sprite, set alongside playerClubObject.
    /// </summary>
    public GameObject load2;
    public string nameBestPlayer;

    //Bidimensional array to save players to display
    string[,] rarePlayers;
    /// <summary>
    /// Static table of 9 rows by 14 columns, of which rows 0–5 are filled. Columns: 0 name, 1
    /// rating, 2 position, 3–8 the six stats, 9 nation image address, 10 club image address, 11
    /// face image address, 12 class code, 13 priority as a string.
    /// </summary>
    public static string[,] selectedPlayers;
    /// <summary>
    /// Concatenation of every accepted name. It starts null, and a new draw whose name occurs
    /// anywhere in it counts as a repeat.
    /// </summary>
    string choosenPlayers;
    bool samePlayerFlag;
    /// <summary>
    /// Slot counter for the draw loop. As a field it is 0 before choosePlayers first runs, and the
    /// loop leaves it at 6.
    /// </summary>
    int i;
    /// <summary>
    /// Table name for the rolled class, from playerController.getClassList. It is passed to
    /// SingleSelectWhere as the table to query.
    /// </summary>
    string list;
    /// <summary>
    /// Inclusive upper and lower id bounds for the rolled class; the random id is drawn between
    /// startRange and maxRange.
    /// </summary>
    int maxRange;
    int startRange;
    

    public static string connection;
    public static SqliteConnection dbcon;  //Connection variable 

    public IDbCommand dbcmd;
    public  IDataReader reader;

    /// <summary>
    /// Static handle to the background load of ShowPlayers. Start creates it and LoadSceneWait
    /// releases its activation.
    /// </summary>
    static AsyncOperation sceneLoading;

    public List<string> totsPlayers;

    void Start()
    {
        // Looks up the object tagged adObject. FindGameObjectWithTag returns null when no object
        // has that tag.
        UnityAdManager = GameObject.FindGameObjectWithTag("adObject");

        // Counts launches of this scene in PlayerPrefs, starting from 0 when the key is absent.
        // Save writes the change to disk now rather than at quit.
        PlayerPrefs.SetInt("timesPlayed", PlayerPrefs.GetInt("timesPlayed", 0) + 1);
        PlayerPrefs.Save();
        // Fresh arrays on each Start, so rows and scores from a previous pack are not carried into
        // this one.
        cardScoreArray = new int[8];
        selectedPlayers = new string[9, 14];
        // A public list of four codes; no other line in this class reads it.
        totsPlayers = new List<string>() {"c", "p", "f", "b" };
       // These three calls must stay in this order: selectPlayer reads the rows that choosePlayers
       // wrote, and setPlayer reads the index and strings that selectPlayer set.
       choosePlayers();
		selectPlayer();
        setPlayer();
        // Resets the slot counter. Without it a further choosePlayers call would find i already at
        // 6 and draw nothing.
        i = 0;
        
        // Alpha 0 hides this object's own sprite while leaving its colour white.
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
         // Loading starts here, before any click. With allowSceneActivation false, Unity stops the
         // load at 0.9 progress and does not switch scenes until LoadSceneWait sets it true.
         sceneLoading = SceneManager.LoadSceneAsync("ShowPlayers");
         sceneLoading.allowSceneActivation = false;
        // Every direct child starts hidden; no code in this class turns them back on.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
       
    }

    /// <summary>
    /// Fills rows 0–5 of selectedPlayers. Each pass rolls a class, picks a random id within that
    /// class's id range, reads the row, and then either accepts it or repeats the same slot when
    /// the name was already drawn. The database stays open for the whole loop and is closed at the
    /// end.
    /// </summary>
    public void choosePlayers()

    {
       


        // OpenDB must come before the SingleSelectWhere calls inside the loop. The file name is
        // fixed.
        dbAccess db = GetComponent<dbAccess>(); 
        db.OpenDB("players18.db");
        
        selectedPack = PlayerPrefs.GetString("mySelectedPack", "1");
        // Runs until six draws have been accepted. A repeat decrements i and the later increment
        // restores it, so only accepted draws move the loop forward.
        while ( i < 6 )
        {
            // Random.Range with int arguments excludes the upper bound, so each roll is 0–1599.
            int firstRoll = UnityEngine.Random.Range(0, 1600);
            int secondRoll = UnityEngine.Random.Range(0, 1600);
            // Takes firstRoll when this pick is 1 and secondRoll when it is 0 or 2. Both rolls
            // come from the same 0–1599 range.
            selectedList = UnityEngine.Random.Range(0, 3);
            if (selectedList == 1)
            {
                selectedList = firstRoll;

            }
            else
            {
                selectedList = secondRoll;
            }
            // Pack "1" bands, each branch taking the values up to its bound: 0–15 gives "l" (16 of
            // 1600 values, 1%), 16–52 "i", 53–70 "o", 71–87 "s", 88–102 "p", 103–135 "f", 136–160
            // "t", 161–175 "y" and 176–190 "x". For example, a roll of 60 lands in "o".
            if (selectedPack == "1")
            {
                if (selectedList <= 15)
                {
                    // Every branch repeats the same four steps for its code: store the code in
                    // column 12, then ask playerController for that code's table name, top id,
                    // first id and priority.
                    selectedPlayers[i, 12] = "l";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    // The second argument to getClassStart is true only in the "r" branches, in
                    // every pack.
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 52)
                {
                    selectedPlayers[i, 12] = "i";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 70)
                {
                    selectedPlayers[i, 12] = "o";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 87)
                {
                    selectedPlayers[i, 12] = "s";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 102)
                {
                    selectedPlayers[i, 12] = "p";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 135)
                {
                    selectedPlayers[i, 12] = "f";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 160)
                {
                    selectedPlayers[i, 12] = "t";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 175)
                {
                    selectedPlayers[i, 12] = "y";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 190)
                {
                    selectedPlayers[i, 12] = "x";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 980)
                {
                    // The widest band in pack "1": rolls 191–980, 790 of 1600 values, about 49%.
                    selectedPlayers[i, 12] = "r";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], true);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else
                {
                    // Rolls 981–1599 (619 values) end up here in packs "1" to "4".
                    selectedPlayers[i, 12] = "n";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
            }
            else if (selectedPack == "2")
            {
                // Pack "2" bands: "l" 0–15, "i" 16–35, "o" 36–60, "s" 61–75, "p" 76–90, "f"
                // 91–105, "t" 106–120, "x" 121–190 (70 values), "y" 191–205 and "r" 206–980. Here
                // "x" is tested before "y", the opposite of the other packs.
                if (selectedList <= 15)
                {
                    selectedPlayers[i, 12] = "l";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 35)
                {
                    selectedPlayers[i, 12] = "i";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 60)
                {
                    selectedPlayers[i, 12] = "o";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 75)
                {
                    selectedPlayers[i, 12] = "s";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 90)
                {
                    selectedPlayers[i, 12] = "p";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 105)
                {
                    selectedPlayers[i, 12] = "f";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 120)
                {
                    selectedPlayers[i, 12] = "t";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 190)
                {
                    selectedPlayers[i, 12] = "x";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 205)
                {
                    selectedPlayers[i, 12] = "y";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 980)
                {
                    selectedPlayers[i, 12] = "r";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], true);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else
                {
                    selectedPlayers[i, 12] = "n";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
            }
            else if (selectedPack == "3")
            {
                // Pack "3" narrows "l" to 0–7 (8 values, 0.5%) and widens "i" to 8–67 (60 values).
                // "o" is 68–77 and "s" 78–87; from "p" at 88–102 onward the bands match pack "1".
                if (selectedList <= 7)
                {
                    selectedPlayers[i, 12] = "l";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 67)
                {
                    selectedPlayers[i, 12] = "i";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 77)
                {
                    selectedPlayers[i, 12] = "o";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 87)
                {
                    selectedPlayers[i, 12] = "s";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 102)
                {
                    selectedPlayers[i, 12] = "p";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 135)
                {
                    selectedPlayers[i, 12] = "f";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 160)
                {
                    selectedPlayers[i, 12] = "t";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 175)
                {
                    selectedPlayers[i, 12] = "y";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 190)
                {
                    selectedPlayers[i, 12] = "x";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 980)
                {
                    selectedPlayers[i, 12] = "r";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], true);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else
                {
                    selectedPlayers[i, 12] = "n";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
            }
            else if (selectedPack == "4")
            {
                // Pack "4" gives "l" 0–35 (36 values) and "i" 36–67. From "o" at 68–77 onward its
                // bands match pack "3".
                if (selectedList <= 35)
                {
                    selectedPlayers[i, 12] = "l";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 67)
                {
                    selectedPlayers[i, 12] = "i";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 77)
                {
                    selectedPlayers[i, 12] = "o";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 87)
                {
                    selectedPlayers[i, 12] = "s";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 102)
                {
                    selectedPlayers[i, 12] = "p";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 135)
                {
                    selectedPlayers[i, 12] = "f";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 160)
                {
                    selectedPlayers[i, 12] = "t";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 175)
                {
                    selectedPlayers[i, 12] = "y";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 190)
                {
                    selectedPlayers[i, 12] = "x";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 980)
                {
                    selectedPlayers[i, 12] = "r";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], true);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else
                {
                    selectedPlayers[i, 12] = "n";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
            }
            else
            {
                // Any other pack string, "5" included, uses wider bands for every class: "l" 0–40,
                // "i" 41–120, "o" 121–170, "s" 171–220, "p" 221–270, "f" 271–320, "t" 321–370, "y"
                // 371–435 and "x" 436–500.
                if (selectedList <= 40)
                {
                    selectedPlayers[i, 12] = "l";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 120)
                {
                    selectedPlayers[i, 12] = "i";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 170)
                {
                    selectedPlayers[i, 12] = "o";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 220)
                {
                    selectedPlayers[i, 12] = "s";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 270)
                {
                    selectedPlayers[i, 12] = "p";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 320)
                {
                    selectedPlayers[i, 12] = "f";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else if (selectedList <= 370)
                {
                    selectedPlayers[i, 12] = "t";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 435)
                {
                    selectedPlayers[i, 12] = "y";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 500)
                {
                    selectedPlayers[i, 12] = "x";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);

                }
                else if (selectedList <= 1350)
                {
                    // Rolls 501–1350 give "r" in this table, leaving 1351–1599 (249 values) for
                    // "n".
                    selectedPlayers[i, 12] = "r";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], true);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
                else
                {
                    selectedPlayers[i, 12] = "n";
                    list = GetComponent<playerController>().getClassList(selectedPlayers[i, 12]);
                    maxRange = GetComponent<playerController>().getClassMax(selectedPlayers[i, 12]);
                    startRange = GetComponent<playerController>().getClassStart(selectedPlayers[i, 12], false);
                    selectedPlayers[i, 13] = GetComponent<playerController>().getClassPriority(selectedPlayers[i, 12]);
                }
            }

            // The int overload excludes its top value, so the + 1 makes maxRange itself reachable.
            // For example, start 1 and max 50 draw an id from 1 to 50.
            selectedPlayer = UnityEngine.Random.Range(startRange, maxRange + 1);

            // Fetches the row whose id column equals the drawn number, from the table named by
            // list. Each returned row is read as a string array.
            ArrayList rows = db.SingleSelectWhere(list, "*", "id", "=", selectedPlayer.ToString());

            if (rows.Count > 0)
            {
                // Only the first returned row is used; columns 1–12 map in order to name, rating,
                // position, six stats, nation, club and face.
                Name = ((string[])rows[0])[1];
                Rating = ((string[])rows[0])[2];
                Position = ((string[])rows[0])[3];
                Pace = ((string[])rows[0])[4];
                Shoot = ((string[])rows[0])[5];
                Passing = ((string[])rows[0])[6];
                Dribbling = ((string[])rows[0])[7];
                Defending = ((string[])rows[0])[8];
                Physical = ((string[])rows[0])[9];
                Nation = ((string[])rows[0])[10];
                Club = ((string[])rows[0])[11];
                Face = ((string[])rows[0])[12];
                // The base score is the rating plus the six stats. For example, 85 + 80 + 70 + 75
                // + 78 + 40 + 70 = 498. int.Parse needs every one of these columns to hold digits.
                cardScoreCurrent = int.Parse(Rating) + int.Parse(Pace) + int.Parse(Shoot)
                    + int.Parse(Passing) + int.Parse(Dribbling) + int.Parse(Defending) + int.Parse(Physical);
            }

            samePlayerFlag = false;

            // The first slot skips the repeat check, because choosenPlayers is still null at that
            // point.
            if (i > 0)
            {
                // This is a substring test on the concatenated names, so a name that occurs inside
                // earlier names also counts as a repeat.
                if (choosenPlayers.Contains(Name))
                {
                    samePlayerFlag = true;
                }
            }

            if (samePlayerFlag != true)
            {

                // Weights the base score by class code. For "r" the factor depends on the rating:
                // 89 and up ×22, 85–88 ×24, 82–84 ×8, and 81 or below ×4. For example, a base of
                // 498 with rating 83 becomes 3,984.
                if (selectedPlayers[i, 12] == "r")
                {
                    int ratingValue = int.Parse(Rating);
                    if (ratingValue >= 89) { cardScoreCurrent = cardScoreCurrent * 22; }
                    else if (ratingValue >= 85) { cardScoreCurrent = cardScoreCurrent * 24; }
                    else if (ratingValue > 81) { cardScoreCurrent = cardScoreCurrent * 8; }
                    else { cardScoreCurrent = cardScoreCurrent * 4; }
                }
                else if (selectedPlayers[i, 12] == "l")
                {
                    // For example, a base of 498 becomes 19,920 here.
                    cardScoreCurrent = cardScoreCurrent * 40;
                }
                else if (selectedPlayers[i, 12] == "y")
                {
                    cardScoreCurrent = cardScoreCurrent * 30;
                }
                else if (selectedPlayers[i, 12] == "x")
                {
                    cardScoreCurrent = cardScoreCurrent * 26;
                }
                else if (selectedPlayers[i, 12] == "o" || selectedPlayers[i, 12] == "s" || selectedPlayers[i, 12] == "t" || selectedPlayers[i, 12] == "f" || selectedPlayers[i, 12] == "p")
                {
                    cardScoreCurrent = cardScoreCurrent * 24;
                }
                else if (selectedPlayers[i, 12] == "i")
                {
                    cardScoreCurrent = cardScoreCurrent * 20;
                }
                else if (selectedPlayers[i, 12] == "n")
                {
                    // The smallest factor in the table.
                    cardScoreCurrent = cardScoreCurrent * 2;
                }
                else
                {
                    // Any code not matched above, including an unset column, is weighted ×25.
                    cardScoreCurrent = cardScoreCurrent * 25;
                }


                // Keeps a running total. The first accepted card seeds it and each later one adds
                // to it, so the values in cardScoreArray never shrink as i grows. For example,
                // weighted scores of 19,920 then 10,000 are stored as 39,840 then 59,840.
                if (i < 1)
                {
                    prevScoreCurrent = cardScoreCurrent;
                }
                else
                {
                    cardScoreCurrent = cardScoreCurrent + prevScoreCurrent;
                    prevScoreCurrent = cardScoreCurrent;
                }
                
                // Each slot stores twice the running total up to and including that card.
                cardScoreArray[i] = cardScoreCurrent*2;
                
                selectedPlayers[i, 0] = Name;
                // Only accepted names are appended, so later draws are checked against exactly the
                // cards kept.
                choosenPlayers = choosenPlayers + Name;
                selectedPlayers[i, 1] = Rating;
                selectedPlayers[i, 2] = Position;
                selectedPlayers[i, 3] = Pace;
                selectedPlayers[i, 4] = Shoot;
                selectedPlayers[i, 5] = Passing;
                selectedPlayers[i, 6] = Dribbling;
                selectedPlayers[i, 7] = Defending;
                selectedPlayers[i, 8] = Physical;
                // The nation value from the row is inserted into a fixed remote image path with a
                // .png suffix; LoadNationImage fetches it later if this card turns out to be the
                // best.
                selectedPlayers[i, 9] = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/flags/html5/40x25/" + Nation + ".png";
                // The club value is inserted into a fixed remote path in the same way.
                selectedPlayers[i, 10] = "https://cdn.futbin.com/content/fifa18/img/clubs/" + Club + ".png";

                // A face value starting with "p" selects a different remote folder from all other
                // values. Substring(0, 1) needs Face to hold at least one character.
                if (Face.Substring(0, 1) == "p")
                {
                    selectedPlayers[i, 11] = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/playerheads/html5/single/134x134/" + Face + ".png";
                }
                else
                {
                    selectedPlayers[i, 11] = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/players/html5/134x134/" + Face + ".png";
                }

		    }
            else
            {
                // Cancels the increment below, so the same slot is drawn again. Columns 12 and 13
                // of that slot are simply overwritten on the retry.
                i--;
            }
            
		    i++;
        }

		// Closes the database once all six slots are filled.
		db.CloseDB();
    }
	
	/// <summary>
	/// Copies the best row into the display fields and saves its rating and class code in
	/// PlayerPrefs as bestPlayerRating and bestPlayerQ. It indexes rows written by choosePlayers,
	/// so it must run after that method.
	/// </summary>
	void selectPlayer()
    {
		selectedPlayer = bestPlayer();
        // selectedPlayer now holds a row index from bestPlayer, no longer a database id.
        playerName = selectedPlayers[selectedPlayer, 0].ToUpper();
        playerRating = selectedPlayers[selectedPlayer, 1];
        // int.Parse requires the rating column to be numeric. The value is stored but not saved to
        // disk here.
        PlayerPrefs.SetInt("bestPlayerRating", int.Parse(playerRating));
        PlayerPrefs.SetString("bestPlayerQ", selectedPlayers[selectedPlayer, 12]);
        playerPosition = selectedPlayers[selectedPlayer, 2];
        // Rows whose position is "GK" keep the same six stat columns but label them with
        // goalkeeper abbreviations. For example, column 3 shows "DIV" instead of "PAC".
        if (playerPosition != "GK")
        {
            playerPace = selectedPlayers[selectedPlayer, 3] + " PAC";
            playerShoot = selectedPlayers[selectedPlayer, 4] + " SHO";
            playerPassing = selectedPlayers[selectedPlayer, 5] + " PAS";
            playerDribbling = selectedPlayers[selectedPlayer, 6] + " DRI";
            playerDefensive = selectedPlayers[selectedPlayer, 7] + " DEF";
            playerPhysical = selectedPlayers[selectedPlayer, 8] + " PHY";
        }
        else
        {
            playerPace = selectedPlayers[selectedPlayer, 3] + " DIV";
            playerShoot = selectedPlayers[selectedPlayer, 4] + " HAN";
            playerPassing = selectedPlayers[selectedPlayer, 5] + " KIC";
            playerDribbling = selectedPlayers[selectedPlayer, 6] + " REF";
            playerDefensive = selectedPlayers[selectedPlayer, 7] + " SPE";
            playerPhysical = selectedPlayers[selectedPlayer, 8] + " POS";
        }
        playerNationUrl = selectedPlayers[selectedPlayer, 9];
        playerClubUrl = selectedPlayers[selectedPlayer, 10];
        playerImageUrl = selectedPlayers[selectedPlayer, 11];
        // playerController styles the card object from the class code in column 12.
        GetComponent<playerController>().setCard(selectedPlayers[selectedPlayer, 12], thisCard);
    }
	
	/// <summary>
	/// Passes the class code and the nine text objects to colorSetter before their texts are set,
	/// then starts the three downloads. The downloads run side by side and may finish in any order.
	/// </summary>
	void setPlayer()
    {
        GetComponent<playerController>().colorSetter(selectedPlayers[selectedPlayer, 12], true, playerNameObject, playerRatingObject, playerPositionObject, playerPaceObject, playerShootObject, playerPassingObject, playerDribblingObject, playerDefensiveObject, playerPhysicalObject);
        playerNameObject.GetComponent<Text>().text = playerName;
        playerRatingObject.GetComponent<Text>().text = playerRating;
        playerPositionObject.GetComponent<Text>().text = playerPosition;
        playerPaceObject.GetComponent<Text>().text = playerPace;
        playerShootObject.GetComponent<Text>().text = playerShoot;
        playerPassingObject.GetComponent<Text>().text = playerPassing;
        playerDribblingObject.GetComponent<Text>().text = playerDribbling;
        playerDefensiveObject.GetComponent<Text>().text = playerDefensive;
        playerPhysicalObject.GetComponent<Text>().text = playerPhysical;
		
		StartCoroutine(LoadPlayerImage());
        StartCoroutine(LoadNationImage());
        StartCoroutine(LoadClubImage());
	}

	/// <summary>
	/// Scans rows 0–5 and returns the index of the card with the highest priority (column 13),
	/// breaking ties with the higher rating (column 1). Because &amp;&amp; binds tighter than ||, a
	/// row wins when its priority is strictly above the best so far, or when its rating is above
	/// the best so far and its priority is at least as high. Ties on both keep the earlier row. For
	/// example, rows (84, 2), (90, 1), (86, 2) return index 2.
	/// </summary>
	int bestPlayer()
    {
        int maxr = 0;
        int maxq = 0;
		int bestIndex=0;
        for (int j = 0; j < 6; j++)
        {
            // A win on priority alone also resets maxr to that row's rating. So after (90, 1) then
            // (80, 2), a later (85, 2) still beats the 80.
            if (int.Parse(selectedPlayers[j, 1]) > maxr && int.Parse(selectedPlayers[j, 13]) >= maxq || int.Parse(selectedPlayers[j, 13]) > maxq)
            {
                maxr = int.Parse(selectedPlayers[j, 1]);
                maxq = int.Parse(selectedPlayers[j, 13]);
                bestIndex = j;
            }
        }
		return bestIndex;
    }
	
	/// <summary>
	/// Downloads playerImageUrl with WWW and waits for it. On success it wraps the whole texture in
	/// a sprite with a centred pivot. On any error the current sprite is left unchanged.
	/// </summary>
	IEnumerator LoadPlayerImage()
    {
            WWW imgLink = new WWW(playerImageUrl);
            yield return imgLink;
            if (string.IsNullOrEmpty(imgLink.error))
            {
                Sprite tempSprite = Sprite.Create(imgLink.texture, new Rect(0, 0, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
                playerImageObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
            }
    }
	
	/// <summary>
	/// Same download pattern for the nation image. On success the sprite goes to both
	/// playerNationObject and load1.
	/// </summary>
	IEnumerator LoadNationImage()
    {
            WWW imgLink = new WWW(playerNationUrl);
            yield return imgLink;
            if (string.IsNullOrEmpty(imgLink.error))
            {
                Sprite tempSprite = Sprite.Create(imgLink.texture, new Rect(0, 0, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
                playerNationObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
            load1.GetComponent<SpriteRenderer>().sprite = tempSprite;
        }
    }
	
	/// <summary>
	/// Same download pattern for the club image. On success the sprite goes to both
	/// playerClubObject and load2.
	/// </summary>
	IEnumerator LoadClubImage()
    {
            WWW imgLink = new WWW(playerClubUrl);
            yield return imgLink;
            if (string.IsNullOrEmpty(imgLink.error))
            {
                Sprite tempSprite = Sprite.Create(imgLink.texture, new Rect(0, 0, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
                playerClubObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
            load2.GetComponent<SpriteRenderer>().sprite = tempSprite;
        }
    }


    //Detect click for continue button
    void OnMouseDown()
    {
        // Unity calls OnMouseDown on a click over this object's collider. For pack "5" the click
        // also records today's day of year and year, and adds one to the count of opens, in
        // PlayerPrefs. Every pack then proceeds to the scene switch.
        if (selectedPack == "5")
        {
            PlayerPrefs.SetInt("PackDay", DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("PackYear", DateTime.Now.Year);
            PlayerPrefs.SetInt("PackNumOpen", PlayerPrefs.GetInt("PackNumOpen", 0) + 1);
        }

        // Activation waits in a coroutine, so a click that arrives while the load is still running
        // does not block the frame.
        StartCoroutine(LoadSceneWait());
        
        
    }

    /// <summary>
    /// Polls once a second until the preloaded scene reports 0.9, the point where Unity pauses a
    /// load held back by allowSceneActivation, then lets it activate. If loading already reached
    /// 0.9, the loop is skipped and activation happens at once.
    /// </summary>
    IEnumerator LoadSceneWait()
    {
        while (sceneLoading.progress < 0.9f)
        {
            yield return new WaitForSeconds(1f);
        }
        sceneLoading.allowSceneActivation = true;
        
    }

}
