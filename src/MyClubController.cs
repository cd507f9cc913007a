/*
 * Runs the club screen: it shows the club name stored in PlayerPrefs, lets the player rename the
 * club and pick a crest through league and club dropdowns filled from info18.db, and wipes saved
 * progress. showChangeNameDialog fills the league dropdown before the club dropdown because
 * addClubs reads the league selection that addLeagues has just reset to the first option. Opening
 * a panel hides toHide1 and closing it shows toHide1 again. Each button handler first plays a
 * click on the object tagged music when one exists. Escape and goBackDialog both return to
 * StartScene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MyClubController : MonoBehaviour
{
  /// <summary>
  /// changeDialog reads this as the proposed new club name, while clubName below only displays the
  /// saved one.
  /// </summary>
  public Text clubNameInput;
  public Text clubName;
  public GameObject NamePanel;
  public GameObject DeletePanel;
  /// <summary>
  /// Optional: every use is null-checked, so the panels still open and close when it is not
  /// assigned.
  /// </summary>
  public GameObject toHide1;
  public GameObject dropdownLeague;
  public GameObject dropdownClub;
  private string valueClub;
  private string clubId;

  void Start()
  {
    updateClubName();
  }

  void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape)) {
      GameObject music = GameObject.FindWithTag("music");
      // The click is skipped, without an error, when no object tagged music is loaded.
      if (music) {
        music.GetComponent<music>().buttonClick();
      }
      SceneManager.LoadScene("StartScene");
    }
  }


  /// <summary>
  /// Only the space character counts. Tabs and other whitespace make this return false, and an
  /// empty string returns true.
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

  /// <summary>
  /// Doubles each single quote so the value fits inside the quoted SQL literals built below. For
  /// example, O'Brien becomes O''Brien. Null is returned unchanged.
  /// </summary>
  private static string escapeSql(string value)
  {
    return value == null ? value : value.Replace("'", "''");
  }


  public void changeDialog()
  {
    // The name is saved only when it is non-empty and not made only of spaces. Input of three
    // spaces keeps the old name, but a tab passes because ConsistsOfWhiteSpace checks only for
    // spaces.
    if (clubNameInput.text!=string.Empty && !ConsistsOfWhiteSpace(clubNameInput.text)) {
      PlayerPrefs.SetString("clubName", clubNameInput.text);
      updateClubName();
    }

    dbAccess db = GetComponent<dbAccess>();
    db.OpenDB("info18.db");

    List<Dropdown.OptionData> clubOptions = dropdownClub.GetComponent<Dropdown>().options;
    // Takes the caption of the selected club option, which addClubs filled from CLUBS rows.
    valueClub = clubOptions[dropdownClub.GetComponent<Dropdown>().value].text;

    if (valueClub!=string.Empty) {
      var row = db.SingleSelectWhere("CLUBS","*","NAME"," = '",escapeSql(valueClub)+"'");
      // The first column of the first matching CLUBS row is stored as ClubImg. int.Parse throws if
      // that column is not a whole number.
      PlayerPrefs.SetInt("ClubImg",int.Parse(((string[])row[0])[0]));
    }

    db.CloseDB();

    GameObject music = GameObject.FindWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }


    NamePanel.SetActive(false);
    if (toHide1) {
      toHide1.SetActive(true);
    }
  }

  /// <summary>
  /// Cancels the rename: nothing is saved, the label is refreshed from PlayerPrefs and the panel
  /// closes.
  /// </summary>
  public void noDialog()
  {
    updateClubName();

    GameObject music = GameObject.FindWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }

    NamePanel.SetActive(false);
    if (toHide1) {
      toHide1.SetActive(true);
    }
  }

  /// <summary>
  /// Closes the reset panel. OkDeleteClub also ends here, so the label picks up the name it has
  /// just reset.
  /// </summary>
  public void noDialogDelete()
  {
    updateClubName();

    GameObject music = GameObject.FindWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }

    DeletePanel.SetActive(false);
    if (toHide1) {
      toHide1.SetActive(true);
    }
  }

  public void goBackDialog()
  {
    GameObject music = GameObject.FindWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }

    SceneManager.LoadScene("StartScene");
  }

  public void myPlayersDialog()
  {
    GameObject music = GameObject.FindWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }

    SceneManager.LoadScene("myPlayers");
  }

  public void showChangeNameDialog()
  {
    GameObject music = GameObject.FindWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }

    addLeagues();
    addClubs();
    NamePanel.SetActive(true);
    if (toHide1) {
      toHide1.SetActive(false);
    }
  }


  /// <summary>
  /// Replaces the league options with the LEAGUES rows whose ID is not NONE. Each returned row is
  /// used as one option caption.
  /// </summary>
  private void addLeagues()
  {
      dbAccess db = GetComponent<dbAccess>();
      db.OpenDB("info18.db");
      var rows = db.MultipleSelectWhere("LEAGUES","*","ID"," != '","NONE'",1);
      // With no rows the old options stay, but the selection is still reset to the first option
      // below.
      if(rows.Count>0) {
          dropdownLeague.GetComponent<Dropdown>().options.Clear();
          for (int i=0;i<rows.Count;i++) {
              dropdownLeague.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string)rows[i]));
          }
      }
      db.CloseDB();
      dropdownLeague.GetComponent<Dropdown>().value=0;
      // Redraws the caption so it matches the rebuilt option list.
      dropdownLeague.GetComponent<Dropdown>().RefreshShownValue();

  }
  public void addClubs()
  {
    // Any league but the first is looked up by its caption. When the first option is selected, the
    // else branch queries LEAGUES by a fixed name written in the query instead of the caption.
    if(dropdownLeague.GetComponent<Dropdown>().value!=0) {
      List<Dropdown.OptionData> options = dropdownLeague.GetComponent<Dropdown>().options;
      string leagueName = options[dropdownLeague.GetComponent<Dropdown>().value].text;
      dbAccess db = GetComponent<dbAccess>();
      db.OpenDB("info18.db");
      var leagueRow = db.SingleSelectWhere("LEAGUES","*","NAME"," = '",escapeSql(leagueName)+"'");
      // The first column of the first LEAGUES row is the id used to filter CLUBS by LEAGUEID. The
      // club options are then rebuilt the same way as the league options.
      string leagueId=((string[])leagueRow[0])[0];
      var rows = db.MultipleSelectWhere("CLUBS","*","LEAGUEID"," = '",escapeSql(leagueId)+"'",2);
      if(rows.Count>0) {
          dropdownClub.GetComponent<Dropdown>().options.Clear();
          for (int i=0;i<rows.Count;i++) {
              dropdownClub.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string)rows[i]));
          }
      }
      db.CloseDB();
      dropdownClub.GetComponent<Dropdown>().value=0;
      dropdownClub.GetComponent<Dropdown>().RefreshShownValue();
    }else {
      List<Dropdown.OptionData> options = dropdownLeague.GetComponent<Dropdown>().options;
      string leagueName = options[dropdownLeague.GetComponent<Dropdown>().value].text;
      dbAccess db = GetComponent<dbAccess>();
      db.OpenDB("info18.db");
      var leagueRow = db.SingleSelectWhere("LEAGUES","*","NAME"," = '","Premier League'");
      string leagueId=((string[])leagueRow[0])[0];
      var rows = db.MultipleSelectWhere("CLUBS","*","LEAGUEID"," = '",escapeSql(leagueId)+"'",2);
      if(rows.Count>0) {
          dropdownClub.GetComponent<Dropdown>().options.Clear();
          for (int i=0;i<rows.Count;i++) {
              dropdownClub.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string)rows[i]));
          }
      }
      db.CloseDB();
      dropdownClub.GetComponent<Dropdown>().value=0;
      dropdownClub.GetComponent<Dropdown>().RefreshShownValue();
    }
  }

  public void showDeleteClubDialog()
  {
    GameObject music = GameObject.FindWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }

    DeletePanel.SetActive(true);
    if (toHide1) {
      toHide1.SetActive(false);
    }
  }

  /// <summary>
  /// Resets the club. One dbAccess component reopens each saved database in turn to clear saved
  /// players, packs and squads, and it closes each database before opening the next.
  /// </summary>
  public void OkDeleteClub()
  {
    dbAccess db = GetComponent<dbAccess>();
    db.OpenStaticDB("savedPlayers18.db");
    db.DeleteSavedPlayers();
    db.CloseDB();

    db.OpenStaticDB("savedPacks18.db");
    db.DeleteRowSavedPack("all");
    db.CloseDB();

    db.OpenStaticDB("savedSquads18.db");
    db.DeleteRowSavedSquad("all");
    db.CloseDB();

    // HighScore goes back to 0 and ClubImg to 1, replacing any crest value changeDialog stored
    // from the CLUBS table.
    PlayerPrefs.SetInt("HighScore",0);
    PlayerPrefs.SetInt("ClubImg",1);

    windowShow window = GetComponent<windowShow>();
    window.showToastOnUiThread("Club reseted!");

    // Set before noDialogDelete so that its updateClubName call shows this default name.
    PlayerPrefs.SetString("clubName", "My Club FC");
    noDialogDelete();
  }

  public void updateClubName() {
    // Falls back to "My Club FC", the same name OkDeleteClub writes, when no name has been saved.
    string clubNameText = PlayerPrefs.GetString("clubName", "My Club FC");
    clubName.text=clubNameText;
  }

}
