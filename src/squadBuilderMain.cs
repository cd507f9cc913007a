/*
 * Drives the squad picker screen: Start fills two dropdowns with squad names from two databases,
 * and the play flow checks both chosen squads before storing them and loading the match scene.
 * matchSetup opens the play panel, and matchStart checks each pick through isLegitTeam against the
 * stored rows; only when both pass are team1 and team2 written to PlayerPrefs. Every button
 * handler first plays the click sound when a music-tagged object exists, then changes panels or
 * scenes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class squadBuilderMain : MonoBehaviour {
	public GameObject playPanel;

	public GameObject squad1, squad2, noSaved;

	private ArrayList result, resultEx;

	void Start () {
		dbAccess db = GetComponent<dbAccess> ();
		db.OpenDB ("preSavedSquads18.db");

		// Pre-saved squad names go only into the second dropdown, with each result cast to a
		// string.
		result = db.MultipleSelectWhere ("preSavedSquads", "*", "squadName ", "NOT ", "NULL");

		if (result.Count > 0) {
			for (int i = 0; i < result.Count; i++) {
				squad2.GetComponent<Dropdown> ().options.Add ( new Dropdown.OptionData( (string)result[i] ) );
			}
		}

		db.CloseDB ();

		result.Clear ();

		// User-saved squads come from a different database, opened with OpenStaticDB, and fill
		// only the first dropdown.
		db.OpenStaticDB ("savedSquads18.db");

		result = db.MultipleSelectWhere ("savedSquads", "*", "squadName ", "NOT ", "NULL");

		db.CloseDB ();

		if (result.Count > 0) {
			for (int i = 0; i < result.Count; i++) {
				squad1.GetComponent<Dropdown> ().options.Add ( new Dropdown.OptionData( (string)result[i] ) );
			}
		}

		// Selecting index 0 and refreshing makes each dropdown's label show its first option.
		squad1.GetComponent<Dropdown> ().value = 0;
		squad2.GetComponent<Dropdown> ().value = 0;

		squad1.GetComponent<Dropdown> ().RefreshShownValue ();
		squad2.GetComponent<Dropdown> ().RefreshShownValue ();
	}

	private void Update()
	{
		// Escape first closes the ShowOrDelete object if it is open; only when that object is
		// already hidden does it leave for the start scene.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameObject theMusic = GameObject.FindWithTag("music");
			if (theMusic) {
				theMusic.GetComponent<music>().buttonClick();
			}
			if (GetComponent<ShowOrDelete> ().myGameObject.activeSelf) {
				GetComponent<ShowOrDelete> ().myGameObject.SetActive (false);
			} else {
				SceneManager.LoadScene("StartScene");
			}
		}
	}

	public void backButton()
	{
		GameObject theMusic = GameObject.FindWithTag("music");
		if (theMusic) {
			theMusic.GetComponent<music>().buttonClick();
		}
		SceneManager.LoadScene("StartScene");
	}

	public void createNew() {
		GameObject theMusic = GameObject.FindWithTag("music");
		if (theMusic) {
			theMusic.GetComponent<music>().buttonClick();
		}
		SceneManager.LoadScene ("CreateSquad");
	}

	bool isLegitTeam(string teamName) {
		dbAccess db = GetComponent<dbAccess> ();
		// Single quotes are doubled so the name fits inside the quoted SQL literal; a null name
		// passes through unchanged.
		string safeName = teamName == null ? teamName : teamName.Replace ("'", "''");
		db.OpenStaticDB ("savedSquads18.db");
		ArrayList names = db.SingleSelectWhere ("savedSquads", "*", "squadName", "=","'"+safeName+"'" );
		// The saved database is searched first, and the pre-saved database is tried only when
		// there is no match there.
		if (names.Count == 0) {
			db.CloseDB ();
			db.OpenDB ("preSavedSquads18.db");
			names = db.SingleSelectWhere ("preSavedSquads", "*", "squadName", "=","'"+safeName+"'" );
		}
		if (names.Count > 0) {
			// Fields 0 to 12 of the first row must all be non-empty; any empty or null field shows
			// a popup and rejects the squad. A name found in neither table passes.
			for (int i = 0; i <= 12; i++) {
				if (((string[])names [0]) [i] == string.Empty || ((string[])names [0]) [i] == null) {
					db.CloseDB ();
					windowShow showToast = GetComponent<windowShow> ();
					showToast.showToastOnUiThread ("Squad '" + teamName + "' is not completed!\nMake sure player is set to every position!", null);
					return false;
				}
			}
		}
		db.CloseDB ();
		return true;
	}

	public void matchStart() {
		GameObject theMusic = GameObject.FindWithTag("music");
		if (theMusic) {
			theMusic.GetComponent<music>().buttonClick();
		}
		// The && stops at the first failing squad, so at most one popup appears and the second
		// squad is checked only if the first passes.
		if (isLegitTeam (squad1.GetComponent<Dropdown> ().options[squad1.GetComponent<Dropdown>().value].text) && isLegitTeam(squad2.GetComponent<Dropdown> ().options[squad2.GetComponent<Dropdown>().value].text)) {
			PlayerPrefs.SetString ("team1", squad1.GetComponent<Dropdown> ().options [squad1.GetComponent<Dropdown> ().value].text);
			PlayerPrefs.SetString ("team2", squad2.GetComponent<Dropdown> ().options [squad2.GetComponent<Dropdown> ().value].text);
			
			SceneManager.LoadScene ("PreMatch");
		}
	}

	public void matchSetup() {
		GameObject theMusic = GameObject.FindWithTag("music");
		if (theMusic) {
			theMusic.GetComponent<music>().buttonClick();
		}
		// The panel opens only when the noSaved object is not active in the hierarchy; otherwise a
		// popup asks for a squad first.
		if (!noSaved.activeInHierarchy)
			playPanel.SetActive (true);
		else
		{
			windowShow showToast = GetComponent<windowShow> ();
			showToast.showToastOnUiThread ("Create squad before you try to play match!", null);
		}
	}

	public void matchCancel() {
		GameObject theMusic = GameObject.FindWithTag("music");
		if (theMusic) {
			theMusic.GetComponent<music>().buttonClick();
		}
		playPanel.SetActive (false);
	}
}
