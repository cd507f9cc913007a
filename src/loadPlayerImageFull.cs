/*
 * Builds one animated player card from the shared loadPlayerImage.selectedPlayers table, taking
 * its row from the last digit of the object's name. Start fills the card fields and records the
 * card in savedPlayers18.db. It then starts coroutines that download three images, grow the card
 * and fade it in after a delay that grows with that digit, so the cards appear one after another.
 * The fade reveals the children, shifts buttons by screen aspect ratio, enables the buttons and
 * may show an ad. The card whose name ends in 5 then updates the stored high score.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadPlayerImageFull : MonoBehaviour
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
    public GameObject button1;
    public GameObject button2;

    public string forSave;
    public Text score;
    public Text highScore;

    public List<string> totsPlayers;

    public GameObject UnityAdManager;

    void Start()
    {
        totsPlayers = new List<string>() { "c", "p", "f", "b" };
        UnityAdManager = GameObject.FindGameObjectWithTag("adObject");

        highScore.text = "High Score: " + PlayerPrefs.GetInt("HighScore", 0);
        selectPlayer();
        setPlayer();
        // The sprite starts transparent and the children hidden; FadeTo waits at least 0.2 seconds
        // before its first change, so this hiding happens before it reveals them.
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0);
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    void selectPlayer()
    {
        // The last character of the object name must be a digit; a name ending in "3" reads row 3
        // of selectedPlayers and of cardScoreArray.
        selectedPlayer = int.Parse(name.Substring(name.Length-1));
        cardScore = loadPlayerImage.cardScoreArray[selectedPlayer];
        playerName = loadPlayerImage.selectedPlayers[selectedPlayer, 0];
        playerRating = loadPlayerImage.selectedPlayers[selectedPlayer, 1];
        playerPosition = loadPlayerImage.selectedPlayers[selectedPlayer, 2];
        // Goalkeepers use the same stat columns 3 to 8 but get goalkeeper labels instead of the
        // outfield ones.
        if (playerPosition != "GK")
        {
            playerPace = loadPlayerImage.selectedPlayers[selectedPlayer, 3] + " PAC";
            playerShoot = loadPlayerImage.selectedPlayers[selectedPlayer, 4] + " SHO";
            playerPassing = loadPlayerImage.selectedPlayers[selectedPlayer, 5] + " PAS";
            playerDribbling = loadPlayerImage.selectedPlayers[selectedPlayer, 6] + " DRI";
            playerDefensive = loadPlayerImage.selectedPlayers[selectedPlayer, 7] + " DEF";
            playerPhysical = loadPlayerImage.selectedPlayers[selectedPlayer, 8] + " PHY";
        } else
        {
            playerPace = loadPlayerImage.selectedPlayers[selectedPlayer, 3] + " DIV";
            playerShoot = loadPlayerImage.selectedPlayers[selectedPlayer, 4] + " HAN";
            playerPassing = loadPlayerImage.selectedPlayers[selectedPlayer, 5] + " KIC";
            playerDribbling = loadPlayerImage.selectedPlayers[selectedPlayer, 6] + " REF";
            playerDefensive = loadPlayerImage.selectedPlayers[selectedPlayer, 7] + " SPE";
            playerPhysical = loadPlayerImage.selectedPlayers[selectedPlayer, 8] + " POS";
        }
        // Columns 9 to 11 hold image addresses and column 12 the card type code used for the card
        // graphic and the text colours.
        playerNationUrl = loadPlayerImage.selectedPlayers[selectedPlayer, 9];
        playerClubUrl = loadPlayerImage.selectedPlayers[selectedPlayer, 10];
        playerImageUrl = loadPlayerImage.selectedPlayers[selectedPlayer, 11];

        GetComponent<playerController>().setCard(loadPlayerImage.selectedPlayers[selectedPlayer, 12], thisCard);

        // forSave joins card type, rating and name with no separator, e.g. "g", "87" and "Abc"
        // give "g87Abc"; loadSelectedPack splits it as one character, two characters, then the
        // rest, so the rating must be two characters.
        forSave = loadPlayerImage.selectedPlayers[selectedPlayer, 12] + loadPlayerImage.selectedPlayers[selectedPlayer, 1] + loadPlayerImage.selectedPlayers[selectedPlayer, 0];
        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB("savedPlayers18.db");
        int duplicate = db.InsertIntoPlayerSave(forSave);
        // When the insert returns 1, the child at index 12 of the card's first child is shown.
        if (duplicate == 1)
        {
            transform.GetChild(0).GetChild(12).gameObject.SetActive(true);
        }
        db.CloseDB();
    }

    void setPlayer()
    {
        StartCoroutine(FadeTo(1f, float.Parse(name.Substring(name.Length - 1))));
        StartCoroutine(ScaleGameObjectAnim(gameObject, float.Parse(name.Substring(name.Length - 1))));
        StartCoroutine(LoadPlayerImage());
        StartCoroutine(LoadNationImage());
        StartCoroutine(LoadClubImage());
        GetComponent<playerController>().colorSetter(loadPlayerImage.selectedPlayers[selectedPlayer, 12], false, playerNameObject , playerRatingObject , playerPositionObject , playerPaceObject , playerShootObject , playerPassingObject , playerDribblingObject , playerDefensiveObject , playerPhysicalObject);

        playerNameObject.GetComponent<Text>().text = playerName.ToUpper();
        playerRatingObject.GetComponent<Text>().text = playerRating;
        playerPositionObject.GetComponent<Text>().text = playerPosition;
        playerPaceObject.GetComponent<Text>().text = playerPace;
        playerShootObject.GetComponent<Text>().text = playerShoot;
        playerPassingObject.GetComponent<Text>().text = playerPassing;
        playerDribblingObject.GetComponent<Text>().text = playerDribbling;
        playerDefensiveObject.GetComponent<Text>().text = playerDefensive;
        playerPhysicalObject.GetComponent<Text>().text = playerPhysical;
    }

    IEnumerator LoadPlayerImage()
    {
        // Each image loads in its own coroutine; on a download error that sprite is left as it
        // was.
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

    IEnumerator ScaleGameObjectAnim(GameObject myObj, float offset)
    {
        // Card n waits n/2 + 0.4 seconds, e.g. 1.4 seconds for card 2, and card 0 waits 0.4
        // seconds.
        if (offset > 0)
        {
            yield return new WaitForSeconds(offset / 2f + 0.4f);
        } else
        {
            yield return new WaitForSeconds(0.4f);
        }

        for (float myTime = 0.35f; myTime < 0.45f; myTime += Time.deltaTime)
        {
            // Dividing by 1.12 each pass pulls myTime toward deltaTime / 0.12, about 0.14 at 60
            // frames per second, so at usual frame rates it stays under 0.45 and the scale check
            // ends the loop; each pass adds myTime/100 to the x and y scale.
            myTime = myTime/1.12f;
            if (myObj.transform.lossyScale.y < 0.45)
            {
                if (myObj.transform.lossyScale.y < 0.45)
                {
                    myObj.transform.localScale = myObj.transform.localScale + new Vector3(myTime/100f, myTime/100f, 0);
                    yield return null;
                } else
                {
                    yield return null;
                    break;
                }
            }
            else
            {
                yield return null;
                break;
            }
        }
    }

    IEnumerator FadeTo(float aTime, float offset)
    {
        if (offset > 0)
        {
            // Card n waits n/2 + 0.2 seconds, so it becomes visible 0.2 seconds before its growth
            // starts.
            yield return new WaitForSeconds(offset / 2f + 0.2f);
        } else
        {
            yield return new WaitForSeconds(0.2f);
        }
        foreach (Transform child in transform)
        {
            // Only children whose first child is named Button are moved, and only to the right.
            if (child.GetChild(0).name == "Button")
            {
                float aspectRatio = (float)Screen.width / (float)Screen.height;

                // For example 1280x800 gives 1.6 and a 0.4 shift, and 1920x1080 gives about 1.78
                // and a 0.9 shift; a ratio of 1.5 or less, or exactly 1.7, leaves the button in
                // place.
                if (aspectRatio > 1.5 && aspectRatio < 1.7)
                {

                    //It is 16/9
                    Vector3 buttonPos = child.GetChild(0).transform.position;

                    buttonPos.x += 0.4f;
                    child.GetChild(0).transform.position = buttonPos;

                }
                else if (aspectRatio > 1.7)
                {

                    //It is above 16/9
                    Vector3 buttonPos = child.GetChild(0).transform.position;
                    buttonPos.x += 0.9f;
                    child.GetChild(0).transform.position = buttonPos;
                }
            }
            child.gameObject.SetActive(true);
        }

        score.text = "Score: " + cardScore;

        // Alpha rises by deltaTime each frame from 0 toward 1, taking about one second whatever
        // aTime is.
        for (float t = 0; t < 1; t += Time.deltaTime)
        {
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, t);
            yield return null;
            // Once t reaches 0.9 this block runs on every remaining frame; the ad is shown at most
            // once because timesPlayed is reset to 0 right after.
            if (t >= 0.9f)
            {
                if (button1 && button2)
                {
                    button1.SetActive(true);
                    button2.SetActive(true);

                    //Player has played 5 times - show ad
                    if (PlayerPrefs.GetInt("timesPlayed", 0) >= 5 && UnityAdManager)
                    {
                        UnityAdManager.GetComponent<unityAdManager>().ShowAd();
                        PlayerPrefs.SetInt("timesPlayed", 0);
                    }

                }
                // loadDone only becomes 1 if some frame's t falls between 0.9 and 1, so one long
                // frame that jumps past that range leaves it 0 and skips the high score check.
                loadDone = 1;

                
            }
        }
        // Only the card whose name ends in 5 updates the high score, after its fade loop ends.
        if (name.Substring(name.Length - 1) == "5" && loadDone == 1)
        {
            checkHighScore();
        }
    }

    void checkHighScore()
    {
        // A higher score is stored and saved at once; otherwise the label is just refreshed with
        // the stored value.
        if (cardScore > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", cardScore);
            PlayerPrefs.Save();
            highScore.text = "High Score: " + PlayerPrefs.GetInt("HighScore");
        }
        else
        {
            highScore.text = "High Score: " + PlayerPrefs.GetInt("HighScore", 0);
        }
    }
}
