/*
 * Handles the card screen's buttons: starting a new game, opening and closing the save panel, and
 * saving the six shown cards under a typed pack name. okDialog reads each card's forSave string
 * from its loadPlayerImageFull component. It writes those strings and the score text into
 * savedPacks18.db through dbAccess, then reports the outcome with a windowShow toast. Each button
 * action plays the click sound when a music-tagged object exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadSceneBtn : MonoBehaviour {
    public string startagain; //the scene name to load to start again
    public GameObject panel;
    public Text packName;
    public Text currentScore;

    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public GameObject player5;
    public GameObject player6;

    private string selectedPlayer1;
    private string selectedPlayer2;
    private string selectedPlayer3;
    private string selectedPlayer4;
    private string selectedPlayer5;
    private string selectedPlayer6;

    private int successTest = 0;

    void Update()
    {
        // Escape only starts a new game once player6's button1 is active, which FadeTo in
        // loadPlayerImageFull does near the end of that card's fade-in; before then the key is
        // ignored.
        if (Input.GetKeyDown(KeyCode.Escape) && player6.GetComponent<loadPlayerImageFull>().button1.activeInHierarchy)
        {
            NewGame();
        }
    }

    public void NewGame()
    {
        //new game play button sound
        GameObject musicControl = GameObject.FindWithTag("music");
        if (musicControl) { musicControl.GetComponent<music>().buttonClick(); }

        // The stored pack choice defaults to "0"; only the value "5" goes to SelectPack, and every
        // other value reloads the startagain scene.
        if (PlayerPrefs.GetString("mySelectedPack", "0") != "5") {
            SceneManager.LoadScene(startagain);
        } else {
            SceneManager.LoadScene("SelectPack");
        }
        
    }

    /// <summary>
    /// Returns true when every character is a plain space, so an empty string also returns true
    /// because the loop never runs; tabs and other whitespace count as content.
    /// </summary>
    public bool ConsistsOfWhiteSpace(string s)
    {
        foreach (char c in s)
        {
            if (c != ' ')
            {
                return false;
            }
        }

        return true;
    }

    public void saveDialog()
    {
        GameObject musicControl = GameObject.FindWithTag("music");
        if (musicControl) { musicControl.GetComponent<music>().buttonClick(); }
        panel.SetActive(true);
    }
    public void closeDialog()
    {
        GameObject musicControl = GameObject.FindWithTag("music");
        if (musicControl) { musicControl.GetComponent<music>().buttonClick(); }
        panel.SetActive(false);
    }
    public void okDialog()
    {
        windowShow windowShow = GetComponent<windowShow>();

        selectedPlayer1 = player1.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer2 = player2.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer3 = player3.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer4 = player4.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer5 = player5.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer6 = player6.GetComponent<loadPlayerImageFull>().forSave;

        dbAccess db = GetComponent<dbAccess>();
        // The database is opened before the name check and closed after it, so both the rejection
        // path and the insert path reach CloseDB.
        db.OpenStaticDB("savedPacks18.db");

        //Check if string is empty or whitespaced (spaces) - name is empty
        if (packName.text == string.Empty || ConsistsOfWhiteSpace(packName.text))
        {
            windowShow.showToastOnUiThread("FAILED: Invalid name!", null);
        } else
        {
            successTest = db.InsertIntoPackSave(packName.text, selectedPlayer1, selectedPlayer2, selectedPlayer3, selectedPlayer4, selectedPlayer5, selectedPlayer6,currentScore.text);
            // Only a return of 1 counts as saved; any other value is reported as a name clash.
            if (successTest == 1)
            {
                windowShow.showToastOnUiThread("Pack saved!", null);
            }
            else
            {
                windowShow.showToastOnUiThread("FAILED: There is pack with same name!", null);
            }
        }
        db.CloseDB();
        GameObject musicControl = GameObject.FindWithTag("music");
        if (musicControl) { musicControl.GetComponent<music>().buttonClick(); }
        panel.SetActive(false);
    }
}
