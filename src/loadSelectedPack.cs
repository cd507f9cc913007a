/*
 * Rebuilds one card of a saved pack, taking its slot from the last digit of the object's name and
 * the pack name from the PlayerPrefs key choosenPack. loadPack reads that slot's card string from
 * savedPacks18.db and splits it into card type, rating and name. It then looks the player up in
 * players18.db, in the table given by getClassList, and turns the columns into card text and image
 * addresses. setPlayer writes the text and starts a delayed fade and three image downloads; there
 * is no growth animation, buttons or high score handling here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Data;
using Mono.Data.SqliteClient;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class loadSelectedPack : MonoBehaviour
{
    private string playerImageUrl;
    private string playerNationUrl;
    private string playerClubUrl;
    private int selectedPlayer;

    private string playerName;
    private string playerRating;
    private string playerPosition;
    private string playerPace;
    private string playerShoot;
    private string playerPassing;
    private string playerDribbling;
    private string playerDefensive;
    private string playerPhysical;

    private string Player;
    private string Score;
    private string Name;
    private string Rating;
    private string Position;
    private string Pace;
    private string Shoot;
    private string Passing;
    private string Dribbling;
    private string Defending;
    private string Physical;
    private string Nation;
    private string Club;
    private string Face;

    private int thisObject;
    private int cardScore;
    private int loadDone = 0;

    public GameObject playerImageObject;
    public GameObject playerNationObject;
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

    public GameObject thisCard;

    public Text score;
    public Text highScore;
    public static string connection;
    public static SqliteConnection dbcon;
    public IDbCommand dbcmd;
    public IDataReader reader;
    private dbAccess db;
    private System.Collections.ArrayList result;

    private string list;
    private string cardType;
    private string selectedPackToLoad;

    public List<string> totsPlayers;

    void Start()
    {
        totsPlayers = new List<string>() { "c", "p", "f", "b" };
        // The last character of the object name must be a digit; it chooses which column of the
        // saved row loadPack reads.
        thisObject = int.Parse(name.Substring(name.Length - 1));
        selectedPackToLoad = PlayerPrefs.GetString("choosenPack");
        // loadPack must run before setPlayer, which reads the strings and cardType that loadPack
        // fills.
        loadPack();
        setPlayer();
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0);
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    void loadPack()
    {
        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB("savedPacks18.db");
        // Single quotes in the pack name are doubled so a name with an apostrophe stays inside the
        // SQL string literal.
        result = db.SingleSelectWhere("savedPacks", "*", "packName", "= '", selectedPackToLoad.Replace("'", "''") + "'");
        if (result.Count > 0)
        {
            // Columns 1 to 6 of the row hold the six card strings, so slot n reads column n + 1;
            // only slot 0 also reads column 7 and shows it as the score text.
            Player = ((string[])result[0])[thisObject + 1];
            if (thisObject == 0)
            {
                Score = ((string[])result[0])[7];
                score.text = Score;
            }
        }
        db.CloseDB();

        // The card string is split by position: "g87Abc" gives type "g", rating "87" and name
        // "Abc".
        cardType = Player.Substring(0, 1);
        string playerRate = Player.Substring(1, 2);
        string playerNameSql = Player.Substring(3, Player.Length-3);
        
        GetComponent<playerController>().setCard(cardType, thisCard);
        // getClassList maps the card type to the table name searched next.
        list = GetComponent<playerController>().getClassList(cardType);

        //Select some player
        db.OpenDB("players18.db");
        // The name goes inside double quotes with any inner double quote doubled, and the row must
        // also match the rating, which is added unquoted.
        result = db.SingleSelectWhere(list, "*", "name", "=", "\"" + playerNameSql.Replace("\"", "\"\"") + "\" AND RATING=" + playerRate);
        if (result.Count > 0)
        {
            // Result columns 1 to 12 are read in a fixed order; column 0 is not used.
            Name = ((string[])result[0])[1];
            Rating = ((string[])result[0])[2];
            Position = ((string[])result[0])[3];
            Pace = ((string[])result[0])[4];
            Shoot = ((string[])result[0])[5];
            Passing = ((string[])result[0])[6];
            Dribbling = ((string[])result[0])[7];
            Defending = ((string[])result[0])[8];
            Physical = ((string[])result[0])[9];
            Nation = ((string[])result[0])[10];
            Club = ((string[])result[0])[11];
            Face = ((string[])result[0])[12];
        }
        db.CloseDB();
        
        playerName = Name.ToUpper();
        playerRating = Rating;
        playerPosition = Position;
        // Goalkeepers keep the same six stat values but get goalkeeper labels.
        if (playerPosition != "GK")
        {
            playerPace = Pace + " PAC";
            playerShoot = Shoot + " SHO";
            playerPassing = Passing + " PAS";
            playerDribbling = Dribbling + " DRI";
            playerDefensive = Defending + " DEF";
            playerPhysical = Physical + " PHY";
        }
        else
        {
            playerPace = Pace + " DIV";
            playerShoot = Shoot + " HAN";
            playerPassing = Passing + " KIC";
            playerDribbling = Dribbling + " REF";
            playerDefensive = Defending + " SPE";
            playerPhysical = Physical + " POS";
        }
        // Image addresses are fixed remote prefixes plus the club, nation or face value and a .png
        // suffix.
        playerClubUrl = "https://cdn.futbin.com/content/fifa18/img/clubs/" + Club + ".png";
        playerNationUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/flags/html5/40x25/" + Nation + ".png";
        // A face value starting with "p" uses the player head path; any other value uses the item
        // image path.
        if (Face.Substring(0, 1) == "p")
        {
            playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/playerheads/html5/single/134x134/" + Face + ".png";
        }
        else
        {
            playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/players/html5/134x134/" + Face + ".png";

        }
    }

    void setPlayer()
    {
        // The fade waits n/2 + 0.2 seconds for slot n, e.g. 2.7 seconds for slot 5, before showing
        // the children.
        StartCoroutine(FadeTo(1f, float.Parse(name.Substring(name.Length - 1))));
        GetComponent<playerController>().colorSetter(cardType, false, playerNameObject, playerRatingObject, playerPositionObject, playerPaceObject, playerShootObject, playerPassingObject, playerDribblingObject, playerDefensiveObject, playerPhysicalObject);

        playerNameObject.GetComponent<Text>().text = playerName.ToUpper();
        playerRatingObject.GetComponent<Text>().text = playerRating;
        playerPositionObject.GetComponent<Text>().text = playerPosition;
        playerPaceObject.GetComponent<Text>().text = playerPace;
        playerShootObject.GetComponent<Text>().text = playerShoot;
        playerPassingObject.GetComponent<Text>().text = playerPassing;
        playerDribblingObject.GetComponent<Text>().text = playerDribbling;
        playerDefensiveObject.GetComponent<Text>().text = playerDefensive;
        playerPhysicalObject.GetComponent<Text>().text = playerPhysical;

        // Images are requested after the text is set; a failed download leaves that sprite
        // unchanged.
        StartCoroutine(LoadPlayerImage());
        StartCoroutine(LoadNationImage());
        StartCoroutine(LoadClubImage());
    }

    IEnumerator LoadPlayerImage()
    {
        WWW imgLink = new WWW(playerImageUrl);
        yield return imgLink;
        if (string.IsNullOrEmpty(imgLink.error))
        {
            Sprite newSprite = Sprite.Create(imgLink.texture, new Rect(0, 0, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
            playerImageObject.GetComponent<SpriteRenderer>().sprite = newSprite;
        }
    }

    IEnumerator LoadNationImage()
    {
        WWW imgLink = new WWW(playerNationUrl);
        yield return imgLink;
        if (string.IsNullOrEmpty(imgLink.error))
        {
            Sprite newSprite = Sprite.Create(imgLink.texture, new Rect(0, 0, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
            playerNationObject.GetComponent<SpriteRenderer>().sprite = newSprite;
        }
    }

    IEnumerator LoadClubImage()
    {
        WWW imgLink = new WWW(playerClubUrl);
        yield return imgLink;
        if (string.IsNullOrEmpty(imgLink.error))
        {
            Sprite newSprite = Sprite.Create(imgLink.texture, new Rect(0, 0, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
            playerClubObject.GetComponent<SpriteRenderer>().sprite = newSprite;
        }
    }

    IEnumerator FadeTo(float aTime, float offset)
    {
        if (offset > 0)
        {
            yield return new WaitForSeconds(offset / 2f + 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
        }
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
        // Alpha climbs from 0 by deltaTime each frame, so the fade takes about one second.
        for (float t = 0; t < 1; t += Time.deltaTime)
        {
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, t);
            yield return null;
        }
    }
}
