/*
 * Runs a text-commentary football match between two squads, ticking one match minute per second up
 * to 90. Start parses each team's "name:chem:rating" string from PlayerPrefs, loads each squad
 * from a database and sorts its players into position lists by matching them to a formation
 * prefab, then turns the rating gap into attack and goal odds. On each tick, UpdateEverySecond may
 * roll an attack and pick a narration method; that method builds lines while selectTeamPlayer
 * swaps the shared current-player fields, and matchInsert posts each line as a feed entry under
 * gridParent. The insertingText and matchOver flags gate Update, so only one tick's sequence runs
 * at a time, and the slider handlers feed t1Tactic into the rolls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

/// <summary>
/// Expects dbAccess and playerController components on the same GameObject, since loadSquad and
/// matchInsert fetch them with GetComponent.
/// </summary>
public class MatchMain : MonoBehaviour {
	/// <summary>
	/// The last feed entry created by matchInsert; each insert overwrites it, so only the newest
	/// entry is reachable through it.
	/// </summary>
	private GameObject newPrefab;
	public GameObject matchNeutral;
	public GameObject matchButton;
	public GameObject matchTeam1;
	public GameObject matchTeam2;
	public GameObject matchTeam1Goal;
	public GameObject matchTeam2Goal;
	public GameObject gridParent;
	/// <summary>
	/// Feed prefab of the side attacking in the current tick, set together with
	/// currentAttackGoalObject and currentAttackTeam in UpdateEverySecond.
	/// </summary>
	private GameObject currentAttackObject;
	private GameObject currentAttackGoalObject;
	public GameObject UnityAdManager;
	public GameObject winPanel;


	/// <summary>
	/// Name of the attacking team for the current tick; opositeTeam, opositeTeamObject, addGoal and
	/// selectTeamPlayer all decide sides by comparing it with team1Name.
	/// </summary>
	private string currentAttackTeam;
	/// <summary>
	/// Raw entry of the last player chosen by selectTeamPlayer: a class letter, then two rating
	/// digits, then the name. matchInsert parses it to look up the scorer's image.
	/// </summary>
	private string currentAttackPlayer;
	/// <summary>
	/// Display name of the last chosen player, which is the entry with its first three characters
	/// removed. Narration methods read it right after each selectTeamPlayer call, so the call order
	/// decides which name ends up in each line.
	/// </summary>
	private string currentAttackPlayerName;
	/// <summary>
	/// Image id from the last player lookup in matchInsert; it carries over to the next goal when a
	/// lookup finds no row.
	/// </summary>
	private string Face;
	public Slider strategySlide;
	public Text strategyText;
	public Text t1Text;
	public Text t2Text;
	public Text t1Score;
	public Text t2Score;
	public Text timer;
	/// <summary>
	/// Rows from the most recent database select, reused by loadSquad.
	/// </summary>
	private ArrayList result;
	/// <summary>
	/// Squad as loaded: entry 0 names the formation prefab, and entries 1 to 11 are players in the
	/// order of the formation's children.
	/// </summary>
	private List<string> loadPlayersT1 = new List<string>();
	private List<string> loadPlayersT2 = new List<string>();
	/// <summary>
	/// Position lists filled by sortPlayerList. A player can appear in two of them, since CAM
	/// counts as middle and attack, and RW and LW count as wings and attack.
	/// </summary>
	private List<string> T1Defense = new List<string> ();
	private List<string> T1Middle = new List<string> ();
	private List<string> T1Wings = new List<string> ();
	private List<string> T1Attack = new List<string> ();
	private List<string> T2Defense = new List<string> ();
	private List<string> T2Middle = new List<string> ();
	private List<string> T2Wings = new List<string> ();
	private List<string> T2Attack = new List<string> ();
	/// <summary>
	/// Team 1's tactic slider value. It is subtracted from the attack roll and from the goal roll
	/// of both sides, so a higher value means more attacks and more goals either way.
	/// </summary>
	private int t1Tactic = 0;

	/// <summary>
	/// Extra goal-roll margin from getGoalChances, 0 to 6; only the higher-rated side gets a
	/// nonzero value.
	/// </summary>
	private int t1GoalChance;
	private int t2GoalChance;

	private string team1;
	private string team2;
	private string team1Name;
	private string team2Name;
	private string team1Rat;
	private string team2Rat;
	private string team1Chem;
	private string team2Chem;

	/// <summary>
	/// Chemistry plus rating, from the second and third fields of the team string; every odds and
	/// commentary threshold works on the gap between the two overalls.
	/// </summary>
	private int team1Overall;
	private int team2Overall;
	/// <summary>
	/// Percentage chance that team 1 is the attacking side when an attack happens; see getChances.
	/// </summary>
	private int chanceToWin;
	/// <summary>
	/// Time at which Update may start the next match minute.
	/// </summary>
	private float nextUpdate;
	/// <summary>
	/// Loop counter for the narration lines in UpdateEverySecond, kept as a field rather than a
	/// local.
	/// </summary>
	private int i;
	/// <summary>
	/// Set once the full-time entry has been posted; Update then stops starting ticks for good.
	/// </summary>
	private bool matchOver = false;

	/// <summary>
	/// True while a tick's entries are being posted. Update skips while it is set, so the clock
	/// does not advance during an attack sequence. At halftime it is left set, and because it is
	/// public it can be cleared from outside this class.
	/// </summary>
	public bool insertingText = false;

	/// <summary>
	/// Order matters here: loadSquad must run before sortPlayerList, and both overalls must be set
	/// before getChances and getGoalChances read them.
	/// </summary>
	private void Start(){

		// Looks up a tagged ad object and, if it is found, requests an interstitial now so it may
		// be loaded by halftime, when UpdateEverySecond shows it only if IsLoaded.
		this.UnityAdManager = GameObject.FindGameObjectWithTag("adObject");
		if (this.UnityAdManager) {
			this.UnityAdManager.GetComponent<unityAdManager> ().RequestInterstitial ();
		} 

		this.team1 = PlayerPrefs.GetString ("team1");
		this.team2 = PlayerPrefs.GetString ("team2");

		// Team strings are colon separated: field 0 is the name, field 1 chemistry and field 2
		// rating.
		this.team1Name = this.team1.Split (':') [0];
		this.team2Name = this.team2.Split (':') [0];

		this.t1Text.text = this.team1Name;
		this.t2Text.text = this.team2Name;

		// Team 1 is read from the saved-squads database, team 2 from the preset-squads database.
		this.loadPlayersT1 = this.loadSquad (team1Name);
		this.loadPlayersT2 = this.loadSquad (team2Name, true);

		this.sortPlayerList ();

		this.team1Chem = this.team1.Split (':') [1];
		this.team2Chem = this.team2.Split (':') [1];

		this.team1Rat = this.team1.Split (':') [2];
		this.team2Rat = this.team2.Split (':') [2];

		// Example: "A:90:80" gives an overall of 170. Against an overall of 164, the gap of 6
		// gives team 1 a 75 percent attack share and a goal bonus of 3.
		this.team1Overall = int.Parse (this.team1Chem) + int.Parse (this.team1Rat);
		this.team2Overall = int.Parse (this.team2Chem) + int.Parse (this.team2Rat);

		this.chanceToWin = this.getChances ();
		this.getGoalChances ();

		// Restores the saved tactic here, because sliderChangeManual only updates the slider and
		// its label.
		this.t1Tactic = PlayerPrefs.GetInt ("t1Tactic");
		this.sliderChangeManual (t1Tactic);

		// The first tick starts on the next Update.
		this.nextUpdate = Time.time;

	}

	/// <summary>
	/// Starts at most one tick per second, and none while an entry sequence is running or after
	/// full time. Ticks are skipped rather than queued, so a long attack sequence delays the clock
	/// instead of letting minutes pile up.
	/// </summary>
	private void Update () {

		if (Time.time >= this.nextUpdate && !matchOver && !insertingText) {
			this.nextUpdate = Time.time + 1;
			StartCoroutine (UpdateEverySecond ());
		}
	}

	/// <summary>
	/// Pairs each child of the formation prefab, from index 1 on, with the squad entry at the same
	/// index. Each entry goes into position lists by the text before the first '-' in the child's
	/// name. Child 0 and squad entry 0 are skipped, since entry 0 is the formation name itself. A
	/// position matching none of the checks goes into no list, and GK goes into the defense list.
	/// </summary>
	private void sortPlayerList(){

		GameObject loadFormation = Resources.Load ("Formations/" + loadPlayersT1[0], typeof(GameObject)) as GameObject;

		// Runs i from 1 to childCount - 1, so a formation with 12 children reads squad entries 1
		// to 11.
		for (int i = 1; i <= loadFormation.transform.childCount - 1; i++) {

			string playerPosition = loadFormation.transform.GetChild (i).name.Split ('-') [0];

			if (playerPosition == "GK" || playerPosition == "RB" || playerPosition == "CB" || playerPosition == "LB") {
				this.T1Defense.Add (loadPlayersT1 [i]);
			}

			if (playerPosition == "CDM" || playerPosition == "CM" || playerPosition == "CAM") {
				this.T1Middle.Add (loadPlayersT1 [i]);
			}
				
			if (playerPosition == "RM" || playerPosition == "LM" || playerPosition == "RWB" || playerPosition == "LWB" || playerPosition == "RW" || playerPosition == "LW") {
				this.T1Wings.Add (loadPlayersT1 [i]);
			}

			// RW, LW and CAM also match an earlier check, so those players land in two lists.
			if (playerPosition == "CF" || playerPosition == "ST" || playerPosition == "RW" || playerPosition == "LW" || playerPosition == "RF" || playerPosition == "LF" || playerPosition == "CAM") {
				this.T1Attack.Add (loadPlayersT1 [i]);
			}

		}

		//T2

		GameObject loadFormation2 = Resources.Load ("Formations/" + loadPlayersT2[0], typeof(GameObject)) as GameObject;

		// Same mapping for team 2, using its own formation prefab.
		for (int i = 1; i <= loadFormation2.transform.childCount - 1; i++) {

			string playerPosition = loadFormation2.transform.GetChild (i).name.Split ('-') [0];

			if (playerPosition == "GK" || playerPosition == "RB" || playerPosition == "CB" || playerPosition == "LB") {
				this.T2Defense.Add (loadPlayersT2 [i]);
			}

			if (playerPosition == "CDM" || playerPosition == "CM" || playerPosition == "CAM") {
				this.T2Middle.Add (loadPlayersT2 [i]);
			}

			if (playerPosition == "RM" || playerPosition == "LM" || playerPosition == "RWB" || playerPosition == "LWB" || playerPosition == "RW" || playerPosition == "LW") {
				this.T2Wings.Add (loadPlayersT2 [i]);
			}

			if (playerPosition == "CF" || playerPosition == "ST" || playerPosition == "RW" || playerPosition == "LW" || playerPosition == "RF" || playerPosition == "LF" || playerPosition == "CAM") {
				this.T2Attack.Add (loadPlayersT2 [i]);
			}

		}

	}

	/// <summary>
	/// Opens a database through the dbAccess component, selects the row whose squadName matches and
	/// returns columns 1 to 12 of the first row: the formation name followed by the players. Single
	/// quotes in the name are doubled so it stays inside the SQL string literal, and a null name
	/// becomes an empty string. Saved squads open with OpenStaticDB, presets with OpenDB.
	/// </summary>
	private List<string> loadSquad(string squadName, bool isPreset = false){

		List<string> returnList = new List<string> ();

		dbAccess db = GetComponent<dbAccess>();

		string safeSquadName = squadName == null ? "" : squadName.Replace ("'", "''");

		if (!isPreset) {
			db.OpenStaticDB ("savedSquads18.db");
			this.result = db.SingleSelectWhere ("savedSquads", "*", "squadName", "= '", safeSquadName + "'");
			for (int p = 1; p <= 12; p++) {
				returnList.Add (((string[])result [0]) [p]);
			}
			this.result.Clear ();
		} else {
			db.OpenDB ("preSavedSquads18.db");
			this.result = db.SingleSelectWhere ("preSavedSquads", "*", "squadName", "= '", safeSquadName + "'");
			// A preset name with no matching row returns an empty list.
			if (result.Count > 0) {
				for (int p = 1; p <= 12; p++) {
					returnList.Add (((string[])result [0]) [p]);
				}
				this.result.Clear ();
			}
		}

		// Closed on both paths before returning.
		db.CloseDB ();

		return returnList;

	}
 
	/// <summary>
	/// Plays one match minute. It reads the minute back from the timer label and posts fixed
	/// entries at minutes 1 and 45. In any other minute it may roll an attack. The tick after
	/// minute 90 posts the full-time entry instead.
	/// </summary>
	IEnumerator UpdateEverySecond(){

		string currentTime = this.timer.text;
		// The label ends in an apostrophe, which is cut off before parsing: "44'" gives 44, and
		// adding one gives 45.
		int time = int.Parse (currentTime.Substring (0, currentTime.Length - 1)) + 1;
		if (time <= 90) {
			this.timer.text = time.ToString () + "'";
			if (time == 1) {
				// insertingText is set before the entry and cleared 0.2 seconds later, so Update
				// cannot start an overlapping tick in between.
				insertingText = true;
				StartCoroutine(this.matchInsert(this.matchNeutral, matchStartText()));
				yield return new WaitForSeconds (0.2f);
				insertingText = false;
			} else if (time == 45) {
				insertingText = true;
				// Unlike minute 1, insertingText is not cleared here, so the clock stays paused
				// after the halftime entry with its RESUME button.
				StartCoroutine(this.matchInsert(this.matchButton, matchHalftimeText(), "RESUME"));
				yield return new WaitForSeconds (0.2f);
				// The interstitial is shown only when the ad object exists and reports it as
				// loaded.
				if (this.UnityAdManager) {
					if (this.UnityAdManager.GetComponent<unityAdManager> ().interstitial.IsLoaded ()) {
						this.UnityAdManager.GetComponent<unityAdManager> ().interstitial.Show ();
					}
				} 
			} else if (UnityEngine.Random.Range(1, 200) - this.t1Tactic <= 25) {
				bool willScore = false;
				// Rolls 1 to 100 against chanceToWin: with chanceToWin 75, rolls 1 to 75 give team
				// 1 the attack.
				if (UnityEngine.Random.Range (1, 101) <= this.chanceToWin) {
					this.currentAttackObject = this.matchTeam1;
					this.currentAttackGoalObject = this.matchTeam1Goal;
					this.currentAttackTeam = this.team1Name;
				} else {
					this.currentAttackObject = this.matchTeam2;
					this.currentAttackGoalObject = this.matchTeam2Goal;
					this.currentAttackTeam = this.team2Name;
				}
				// The goal roll is 1 to 50 and subtracts t1Tactic whichever side attacks. Example:
				// team 1 attacking with goal bonus 3 and tactic 0 scores on rolls up to 14, which
				// is 14 in 50, or 28 percent.
				if (this.currentAttackTeam == this.team1Name) {
					if (UnityEngine.Random.Range (1, 51) - this.t1Tactic <= 11 + this.t1GoalChance) {
						willScore = true;
					}
				} else {
					if (UnityEngine.Random.Range (1, 51) - this.t1Tactic <= 11 + this.t2GoalChance) {
						willScore = true;
					}
				}

				// A roll of 1 to 105 picks the narration: 1-15 dribble, 16-30 long shot, 31-45
				// wing, 46-52 counter, 53-65 build-up from defense, 66-80 one-two and 81-105
				// regular, so regular comes up 25 times in 105.
				int chooseAttackText = UnityEngine.Random.Range (1, 106);
				List <string> texts = new List<string> ();
				if (chooseAttackText <= 15) {
					texts = this.dribbleAttack (willScore);
				} else if (chooseAttackText <= 30) {
					texts = this.longShot (willScore);
				} else if (chooseAttackText <= 45) {
					texts = this.wingAttack (willScore);
				} else if (chooseAttackText <= 52) {
					texts = this.counterAttack (willScore);
				} else if (chooseAttackText <= 65) {
					texts = this.notCounterAttack (willScore);
				} else if (chooseAttackText <= 80) {
					texts = this.oneTwoAttack (willScore);
				} else {
					texts = this.regularAttack (willScore);
				}

				// Keeps Update from starting the next minute while the lines below post with
				// pauses.
				insertingText = true;

				for (i = 0; i <= texts.Count - 1; i++) {
					// A line ending in /o/ goes in the other team's box, with the three-character
					// marker cut off.
					if (texts [i].EndsWith ("/o/")) {
						StartCoroutine (this.matchInsert (this.opositeTeamObject (), texts [i].Substring(0, texts [i].Length - 3)));
					} else {
						// Only the last line can be the goal line. After it, 1.5 seconds pass
						// before the score changes, then a goal entry shows the scorer from
						// currentAttackPlayerName and currentAttackPlayer. Every scoring path in
						// the narration methods ends with a selection from the attacking side, so
						// these fields hold the scorer.
						if (i == texts.Count - 1 && willScore) {
							StartCoroutine (this.matchInsert (this.currentAttackObject, texts [i]));
							yield return new WaitForSeconds (1.5f);
							this.addGoal ();
							StartCoroutine (this.matchInsert (this.currentAttackGoalObject, this.currentAttackPlayerName, "", this.currentAttackPlayer));
							yield return new WaitForSeconds (0.7f);

						} else {
							StartCoroutine (this.matchInsert (this.currentAttackObject, texts [i]));
						}
					}

					// 2.2 seconds pass between lines; a goal line adds its own 2.2 seconds on top
					// of this.
					yield return new WaitForSeconds (2.2f);

				}
					

				insertingText = false;

			}
		} else {

			// At full time, saves "team1:score1:team2:score2" for the next scene, posts the
			// CONTINUE entry and sets matchOver so Update stops.
			PlayerPrefs.SetString ("endGame", this.team1Name + ":" + this.t1Score.text + ":" + this.team2Name + ":" + this.t2Score.text);

			StartCoroutine (this.matchInsert (this.matchButton, this.matchOverText(), "CONTINUE"));
			yield return new WaitForSeconds (0.2f);
			this.matchOver = true;

		}
		yield return false;
	}

	/// <summary>
	/// Builds the full-time text from the scores and the rating gap. A gap above 2 marks a
	/// favorite, so a win by the other side counts as unexpected; within 2, the winner is just the
	/// better team. Example: overalls 170 and 166 with a 0-1 score give an unexpected win for team
	/// 2.
	/// </summary>
	private string matchOverText(){

		string matchOverText = "Match ends!";
		int t1S = int.Parse (this.t1Score.text);
		int t2S = int.Parse (this.t2Score.text);

		if (this.team1Overall > this.team2Overall && this.team1Overall - this.team2Overall > 2) {
			if (t1S > t2S) {
				matchOverText += "\n<color=#ffff00ff>" + this.team1Name + "</color> won this one!";
			} else if (t2S > t1S) {
				matchOverText += "\nUnexpected win by <color=#ffff00ff>" + this.team2Name + "</color>!";
			} else {
				matchOverText += "\nThere is no winner today!";
			}
		} else if (this.team2Overall > this.team1Overall && this.team2Overall - this.team1Overall > 2) {
			if (t1S < t2S) {
				matchOverText += "\n<color=#ffff00ff>" + this.team2Name + "</color> won this one!";
			} else if (t2S < t1S) {
				matchOverText += "\nUnexpected win by <color=#ffff00ff>" + this.team1Name + "</color>!";
			} else {
				matchOverText += "\nThere is no winner today!";
			}
		} else {
			if (t1S > t2S) {
				matchOverText += "\n<color=#ffff00ff>" + this.team1Name + "</color> was better team this game!";
			} else if (t2S > t1S) {
				matchOverText += "\n<color=#ffff00ff>" + this.team2Name + "</color> was better team this game!";
			} else {
				matchOverText += "\nThere is no winner today!";
			}
		}
			
		return matchOverText;

	}

	/// <summary>
	/// Uses the same gap rule as matchOverText at halftime: a trailing favorite gets a rebound
	/// question, a leading one is doing as expected, and a level score leaves any outcome possible.
	/// </summary>
	private string matchHalftimeText(){

		string halftimeText = "Halftime!";
		int t1S = int.Parse (this.t1Score.text);
		int t2S = int.Parse (this.t2Score.text);

		if (this.team1Overall > this.team2Overall && this.team1Overall - this.team2Overall > 2) {
			if (t1S > t2S) {
				halftimeText += "\n<color=#ffff00ff>" + this.team1Name + "</color> doing as expected!";
			} else if (t2S > t1S) {
				halftimeText += "\nWill <color=#ffff00ff>" + this.team1Name + "</color> be able to rebound?";
			} else {
				halftimeText += "\nAny outcome is still possible!";
			}
		} else if (this.team2Overall > this.team1Overall && this.team2Overall - this.team1Overall > 2) {
			if (t1S < t2S) {
				halftimeText += "\n<color=#ffff00ff>" + this.team2Name + "</color> doing as expected!";
			} else if (t2S < t1S) {
				halftimeText += "\nWill <color=#ffff00ff>" + this.team2Name + "</color> be able to rebound?";
			} else {
				halftimeText += "\nAny outcome is still possible!";
			}
		} else {
			if (t1S > t2S) {
				halftimeText += "\n<color=#ffff00ff>" + this.team1Name + "</color> currently has the lead!";
			} else if (t2S > t1S) {
				halftimeText += "\n<color=#ffff00ff>" + this.team2Name + "</color> currently has the lead!";
			} else {
				halftimeText += "\nAny outcome is still possible!";
			}
		}

		return halftimeText;

	}

	/// <summary>
	/// Uses only the rating gap, not the score: a gap of 3 to 5 makes a slight favorite, 6 to 16 a
	/// clear favorite and 17 or more an easy win. A gap of 2 or less counts as even.
	/// </summary>
	private string matchStartText(){

		string startText = "Welcome to todays match!";

		if (this.team1Overall > this.team2Overall && this.team1Overall - this.team2Overall > 2) {
			if (this.team1Overall - this.team2Overall < 6) {
				startText += "\n<color=#ffff00ff>" + this.team1Name + "</color> is slight favorite, however anything is possible!";
			} else if (this.team1Overall - this.team2Overall < 17) {
				startText += "\n<color=#ffff00ff>" + this.team1Name + "</color> is definitely favorite, but <color=#ffff00ff>" + this.team2Name + "</color> could surprise us!";
			} else {
				startText += "\nThis should be easy win for <color=#ffff00ff>" + this.team1Name + "</color>!";
			}
		} else if (this.team2Overall > this.team1Overall && this.team2Overall - this.team1Overall > 2) {
			if (this.team2Overall - this.team1Overall < 6) {
				startText += "\n<color=#ffff00ff>" + this.team2Name + "</color> is slight favorite, however anything is possible!";
			} else if (this.team2Overall - this.team1Overall < 17) {
				startText += "\n<color=#ffff00ff>" + this.team2Name + "</color> is definitely favorite, but <color=#ffff00ff>" + this.team1Name + "</color> could surprise us!";
			} else {
				startText += "\nThis should be easy win for <color=#ffff00ff>" + this.team2Name + "</color>!";
			}
		} else {
			startText += "\nBoth teams are evenly matched, there is no way predicting who'll win!";
		}




		return startText;

	}

/// <summary>
/// Narrates a dribble by an attacker. When the attack fails, a coin flip may end it after one more
/// line, either a tackle by an opposing defender or a lost ball. Otherwise the player gets through,
/// and the last line is a miss, a keeper save or the goal.
/// </summary>
private List<string> dribbleAttack(bool willScore){

		List<string> dribbleTexts = new List<string> ();

		this.selectTeamPlayer ("att");

		// Range(1, 3) returns 1 or 2, so each of these decisions is a coin flip.
		int decision = UnityEngine.Random.Range (1, 3);

		if (decision == 1) {
			dribbleTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> is trying to dribble past his opponents");
		} else {
			dribbleTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> trying to get past defense");
		}

		int decision2 = UnityEngine.Random.Range (1, 3);

		if (decision2 == 1 && !willScore) {

			int decision3 = UnityEngine.Random.Range (1, 3);
			if (decision3 == 1) {
				// Selecting the opposing defender overwrites currentAttackPlayerName, so this line
				// names the tackler, not the dribbler.
				this.selectTeamPlayer ("def", this.opositeTeam ());
				dribbleTexts.Add ("But <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> easily takes the ball!/o/");
			} else {
				dribbleTexts.Add ("Unfortunately <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> lost control of the ball, throw-in for opponents");
			}

			return dribbleTexts;
		}

		int decisionM = UnityEngine.Random.Range (1, 3);

		if (decisionM == 1) {
			dribbleTexts.Add ("Incredible skill, <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> left defense behind him, but can he score?!");
		} else {
			dribbleTexts.Add ("He did it, now there is just goalkeeper to beat!");
		}

		if (!willScore) {

			int decision4 = UnityEngine.Random.Range (1, 3);
			if (decision4 == 1) {
				dribbleTexts.Add ("Wasted chance by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, it wasn't a very good shot!");
			} else {
				// Picks the opposing keeper for the save line.
				this.selectTeamPlayer ("gk", this.opositeTeam ());
				dribbleTexts.Add ("Brilliant save by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, he just did impossible!/o/");
			}
		} else {
			

			int decision5 = UnityEngine.Random.Range (1, 3);
			if (decision5 == 1) {
				dribbleTexts.Add ("GOAL!!! \n<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> with professional finish, pure class!");
			} else {
				dribbleTexts.Add ("GOAL!!! \nGoalkeeper didn't stand a chance against <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>'s powerful shot");
			}


		}
		return dribbleTexts;
	}

	/// <summary>
	/// Narrates a long shot by a wide player, or by a midfielder when the side has no wingers. It
	/// always yields four lines, and a goal line states a distance of 25 to 31 metres.
	/// </summary>
	private List<string> longShot(bool willScore){

		List<string> attackTexts = new List<string> ();
		this.selectTeamPlayer ("wings");

		int decision = UnityEngine.Random.Range (1, 3);

		if (decision == 1) {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> has a lot of free space with the ball");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> is all alone with the ball");
		}


		int decision1 = UnityEngine.Random.Range (1, 3);

		if (decision1 == 1) {
			attackTexts.Add ("It seems that <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> is setting up for a shot!");
		} else {
			attackTexts.Add ("Could <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> surprise goalkeeper with shot from this far away?");
		}


		attackTexts.Add ("And he shoots!");

		if (!willScore) {
			int decision2 = UnityEngine.Random.Range (1, 3);
			if (decision2 == 1) {
				attackTexts.Add ("But it's not anywhere near the goal, however it's a nice try!");
			} else {

				this.selectTeamPlayer ("gk", this.opositeTeam ());

				attackTexts.Add ("He's shot was an easy catch for <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>./o/");
			}
		} else {

			int meters = UnityEngine.Random.Range (25, 32);
			int decision3 = UnityEngine.Random.Range (1, 3);

			if (decision3 == 1) {
				attackTexts.Add ("GOAL!!! \n<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> scores with shot " + meters + "m away from goal!");
			} else {
				attackTexts.Add ("GOAL!!! \nUnexpected shot from " + meters + "m by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> ended up inside a goal!");
			}
		}

		return attackTexts;
	}

/// <summary>
/// Narrates a run down the wing that ends in a cross. A failed attack may stop after the run, with
/// a tackle or a blocked long shot. Otherwise a failed cross is caught by the keeper or headed
/// clear by a defender, and a goal selects a new attacker as the finisher.
/// </summary>
private List<string> wingAttack(bool willScore){

		List<string> attackTexts = new List<string> ();

		this.selectTeamPlayer ("wings");
		int decision = UnityEngine.Random.Range (1, 3);

		if (decision == 1) {
			attackTexts.Add ("Long ball finds <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> who is now sprinting along the wing!");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> after a nice dribble starts to run along the wing");
		}


		int decision2 = UnityEngine.Random.Range (1, 3);

		if (decision2 == 1 && !willScore) {

			int decision3 = UnityEngine.Random.Range (1, 3);

			if (decision3 == 1) {
				this.selectTeamPlayer ("def", this.opositeTeam ());
				attackTexts.Add ("Seemed like a nice chance until <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> took the ball!/o/");
			} else {
				attackTexts.Add ("He tries a long shot!");
				attackTexts.Add ("But shot is blocked, didn't even got near the goal.");
			}

			return attackTexts;
		}

		int decision4 = UnityEngine.Random.Range (1, 3);

		if (decision4 == 1) {
			attackTexts.Add ("He is in a position to cross!");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> is looking to cross the ball!");
		}


		if (!willScore) {

			int decision5 = UnityEngine.Random.Range (1, 3);

			if (decision5 == 1) {
				this.selectTeamPlayer ("gk", this.opositeTeam ());
				attackTexts.Add ("Poor cross, <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> catches the ball!/o/");
			} else {
				this.selectTeamPlayer ("def", this.opositeTeam ());
				// currentAttackTeam still names the attacking side, because selectTeamPlayer with
				// a team argument changes only the player fields.
				attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> heads it clear before anyone from <color=#ffff00ff>" + this.currentAttackTeam + "</color> could get to it!/o/");
			}

		} else {

			this.selectTeamPlayer ("att");
			int decision6 = UnityEngine.Random.Range (1, 3);

			if (decision6 == 1) {
				attackTexts.Add ("GOAL!!!\nCross finds <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> who scores with great header!");
			} else {
				attackTexts.Add ("GOAL!!!\nOverhead kick by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> puts ball inside a goal!");
			}

		}

		return attackTexts;

	}

/// <summary>
/// Opens with an opposing defender's pass, posted in the other side's box, which a midfielder of
/// the attacking side intercepts and carries forward. A miss has three endings, each 1 in 3: wide
/// right, wide left or the keeper winning the ball.
/// </summary>
private List<string> counterAttack(bool willScore){

		List<string> attackTexts = new List<string> ();

		this.selectTeamPlayer ("def", this.opositeTeam ());

		int decision = UnityEngine.Random.Range (1, 3);

		if (decision == 1) {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> looking for players in the middle to make pass/o/");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> setting up for a long pass/o/");
		}

		// The attacking side's midfielder is chosen after the defender, and every later line names
		// this midfielder unless the keeper is selected.
		this.selectTeamPlayer ("mid");

		int decision1 = UnityEngine.Random.Range (1, 3);

		if (decision1 == 1) {
			attackTexts.Add ("Amazing <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> intercepted the pass!");
			attackTexts.Add ("Here comes counter-attack for <color=#ffff00ff>" + this.currentAttackTeam +"</color>.");
		} else {
			attackTexts.Add ("What an interception by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>!");
			attackTexts.Add ("Here comes counter-attack for <color=#ffff00ff>" + this.currentAttackTeam +"</color>.");
		}


		int decision2 = UnityEngine.Random.Range (1, 3);

		if (decision2 == 1 && !willScore) {

			int decision3 = UnityEngine.Random.Range (1, 3);

			if (decision3 == 1) {
				attackTexts.Add ("He dribbles one player!");
				attackTexts.Add ("But unfortunately loses a control of a ball...");
				attackTexts.Add ("What a shame, ball for <color=#ffff00ff>" + this.opositeTeam() + "</color>.");
			} else {
				attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> uses his pace to get closer to opponents goal!");
				attackTexts.Add ("But in the moment of confusion he gave ball back to <color=#ffff00ff>" + this.opositeTeam() + "</color>'s defense!");
			}

			return attackTexts;
		}

		int decision4 = UnityEngine.Random.Range (1, 3);

		if (decision4 == 1) {
			attackTexts.Add ("He dribbles one player");
			attackTexts.Add ("And than another one");
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> is alone with the keeper");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> uses his pace to get closer to opponents goal!");
			attackTexts.Add ("And he made it!");
			attackTexts.Add ("Just a keeper to beat, will he do it?!");
		}


		if (!willScore) {

			int decision5 = UnityEngine.Random.Range (1, 4);

			if (decision5 == 1) {
				attackTexts.Add ("Nice shot, but ball went past right post!");
				attackTexts.Add ("How did <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> managed to miss this?");
			} else if (decision5 == 2) {
				attackTexts.Add ("Nice shot, but ball went past left post!");
				attackTexts.Add ("How did <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> managed to miss this?");
			} else {
				this.selectTeamPlayer ("gk", this.opositeTeam ());
				attackTexts.Add ("But before he could shoot, <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> took the ball right in front of him!/o/");
			}

		} else {


			int decision6 = UnityEngine.Random.Range (1, 3);

			if (decision6 == 1) {
				attackTexts.Add ("GOAL!!! \nThis was too easy for <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>!");
			} else {
				attackTexts.Add ("GOAL!!! \nWhat a professional finish by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>!");
			}



		}

		return attackTexts;
	}

/// <summary>
/// Narrates build-up from the attacking side's own defender to an attacker. A failed attack always
/// ends with an opposing defender stopping it, while a goal adds two lines before the goal line.
/// </summary>
private List<string> notCounterAttack(bool willScore){

		List<string> attackTexts = new List<string> ();

		this.selectTeamPlayer ("def");

		int decision = UnityEngine.Random.Range (1, 3);

		if (decision == 1) {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> looking for players in the middle to make pass");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> setting up for a long pass");
		}

		this.selectTeamPlayer ("att");
		int decision5 = UnityEngine.Random.Range (1, 3);

		if (decision5 == 1) {
			attackTexts.Add ("He actually did it, <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> got the ball!");
		} else {
			attackTexts.Add ("It's a successful pass, <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> with the ball!");
		}



		if (!willScore) {

			int decision2 = UnityEngine.Random.Range (1, 3);
			this.selectTeamPlayer ("def", this.opositeTeam ());
			if (decision2 == 1) {
				attackTexts.Add ("But there is no way in getting past <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> today!/o/");
			} else {
				attackTexts.Add ("Good reaction by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> saves <color=#ffff00ff>" + this.opositeTeam () + "</color> from this attack!/o/");
			}
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> uses his amazing skill to lose opponent defense!");
			attackTexts.Add ("Can he put this one inside a goal?");
			int decision6 = UnityEngine.Random.Range (1, 3);

			if (decision6 == 1) {
				attackTexts.Add ("GOAL!!! \n<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> shows his class with great shot!");
			} else {
				attackTexts.Add ("GOAL!!! \nThis seemed even a bit to easy for <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, goalkeeper didn't stood a chance!");
			}
		}

		return attackTexts;
	}

	/// <summary>
	/// Narrates two midfielders passing to each other. The first is saved in currentPlayer before
	/// the second is selected, and selectTeamPlayer retries to avoid picking the same name twice.
	/// If the move goes on, either the second midfielder plays a through ball to a newly selected
	/// attacker, or he shoots himself.
	/// </summary>
	private List<string> oneTwoAttack(bool willScore){

		List<string> attackTexts = new List<string> ();

		this.selectTeamPlayer ("mid");

		string currentPlayer = this.currentAttackPlayerName;

		this.selectTeamPlayer ("mid");

		int decision = UnityEngine.Random.Range (1, 3);

		if (decision == 1) {
			attackTexts.Add ("<color=#ffff00ff>" + currentPlayer + "</color> has a lot of free space with the ball");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + currentPlayer + "</color> is all alone with the ball");
		}


		int decision1 = UnityEngine.Random.Range (1, 3);

		if (decision1 == 1) {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> and <color=#ffff00ff>" + currentPlayer + "</color> with their amazing one-two passing!");
		} else {
			attackTexts.Add ("What an incredible one-two passing from <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> and <color=#ffff00ff>" + currentPlayer + "</color>!");
		}


		int decision2 = UnityEngine.Random.Range (1, 3);

		if (decision2 == 1 && !willScore) {

			int decision3 = UnityEngine.Random.Range (1, 3);

			if (decision3 == 1) {
				this.selectTeamPlayer ("def", this.opositeTeam ());
				attackTexts.Add ("However, that cheap tricks can't fool <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> who takes the ball and stops their attack!/o/");

			} else {
				// This early ending names no defender, so no selection happens.
				attackTexts.Add ("They tried it again, but <color=#ffff00ff>" + this.opositeTeam() + "</color> defense was ready for it!");
			}

			return attackTexts;
		}


		int decision4 = UnityEngine.Random.Range (1, 3);

		if (decision4 == 1) {

			// currentPlayer now holds the passer, so the new attacker can be named as the
			// receiver.
			currentPlayer = this.currentAttackPlayerName;
			this.selectTeamPlayer ("att");

			attackTexts.Add ("What an through ball by <color=#ffff00ff>" + currentPlayer + "</color>!");
			attackTexts.Add ("It went over <color=#ffff00ff>" + this.opositeTeam() + "</color> defense and got to the <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>");
			attackTexts.Add ("He shoots...");

		} else {

			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> noticed space between <color=#ffff00ff>" + this.opositeTeam() + "</color> defenders!");
			attackTexts.Add ("He shoots...");

		}


		if (!willScore) {

			int decision5 = UnityEngine.Random.Range (1, 3);

			if (decision5 == 1) {
				attackTexts.Add ("Poor shoot by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, it goes way over the bar!");
			} else {
				this.selectTeamPlayer ("gk", this.opositeTeam ());
				attackTexts.Add ("Last second save by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> even when everyone saw it inside a goal!/o/");
			}
		} else {

			int decision6 = UnityEngine.Random.Range (1, 3);

			if (decision6 == 1) {
				attackTexts.Add ("GOAL!!! \n<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> finds the net!");
			} else {
				attackTexts.Add ("GOAL!!! \nAmazing shot by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, goalkeeper didn't stood a chance!");
			}


		}

		return attackTexts;
	}

	/// <summary>
	/// Narrates a midfielder's pass, then, unless the attack is stopped early, a shot by an
	/// attacker. Only the sliding-tackle ending goes in the other side's box; the miss lines,
	/// including the keeper save, stay in the attacking box.
	/// </summary>
	private List<string> regularAttack(bool willScore){

		List<string> attackTexts = new List<string> ();

		this.selectTeamPlayer ("mid");

		int decision = UnityEngine.Random.Range (1, 3);

		if (decision == 1) {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> passing the ball");
		} else {
			attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> looking for a pass");
		}


		int decision1 = UnityEngine.Random.Range (1, 3);

		if (decision1 == 1 && !willScore) {

			int decision2 = UnityEngine.Random.Range (1, 3);
			if (decision2 == 1) {
				this.selectTeamPlayer ("def", this.opositeTeam ());
				attackTexts.Add ("<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> takes the ball with amazing sliding tackle!/o/");
			} else {
				attackTexts.Add ("Bad pass, <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> gave the ball straight to oposition");
			}

			return attackTexts;
		}

		int decision4 = UnityEngine.Random.Range (1, 3);
		// The attacker is chosen before either pass line, since both lines name him.
		this.selectTeamPlayer ("att");
		if (decision4 == 1) {
			attackTexts.Add ("Amazing pass, <color=#ffff00ff>" + this.currentAttackPlayerName + "</color> got the ball!");
		} else {
			attackTexts.Add ("Ball made it to the <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, what will he do with it?");
		}

		attackTexts.Add ("He shoots...");

		if (!willScore) {

			int decision5 = UnityEngine.Random.Range (1, 3);

			if (decision5 == 1) {
				attackTexts.Add ("Poor shoot by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, it goes way over the bar!");
			} else {
				attackTexts.Add ("Unlucky, great shot by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, but opponent goalkeeper saved it");
			}
		} else {

			int decision6 = UnityEngine.Random.Range (1, 3);

			if (decision6 == 1) {
				attackTexts.Add ("GOAL!!! \n<color=#ffff00ff>" + this.currentAttackPlayerName + "</color> finds the net!");
			} else {
				attackTexts.Add ("GOAL!!! \nAmazing shot by <color=#ffff00ff>" + this.currentAttackPlayerName + "</color>, goalkeeper didn't stood a chance!");
			}


		}

		return attackTexts;
	}

	/// <summary>
	/// Sets the goal-roll bonus for the stronger side from the gap in overall: a gap up to 2 gives
	/// 1, up to 5 gives 2, up to 10 gives 3, up to 15 gives 4, up to 20 gives 5 and anything larger
	/// gives 6. The weaker side gets 0, and equal overalls give both sides 0.
	/// </summary>
	private void getGoalChances(){

		if (this.team1Overall > this.team2Overall) {

			int diff = this.team1Overall - this.team2Overall;

			if (diff <= 2) {
				this.t1GoalChance = 1;
				this.t2GoalChance = 0;
			} else if (diff <= 5) {
				this.t1GoalChance = 2;
				this.t2GoalChance = 0;
			} else if (diff <= 10) {
				this.t1GoalChance = 3;
				this.t2GoalChance = 0;
			} else if (diff <= 15) {
				this.t1GoalChance = 4;
				this.t2GoalChance = 0;
			} else if (diff <= 20) {
				this.t1GoalChance = 5;
				this.t2GoalChance = 0;
			} else {
				this.t1GoalChance = 6;
				this.t2GoalChance = 0;
			}

		} else if (this.team1Overall < this.team2Overall) {

			int diff = this.team2Overall - this.team1Overall;

			if (diff <= 2) {
				this.t1GoalChance = 0;
				this.t2GoalChance = 1;
			} else if (diff <= 5) {
				this.t1GoalChance = 0;
				this.t2GoalChance = 2;
			} else if (diff <= 10) {
				this.t1GoalChance = 0;
				this.t2GoalChance = 3;
			} else if (diff <= 15) {
				this.t1GoalChance = 0;
				this.t2GoalChance = 4;
			} else if (diff <= 20) {
				this.t1GoalChance = 0;
				this.t2GoalChance = 5;
			} else {
				this.t1GoalChance = 0;
				this.t2GoalChance = 6;
			}

		} else {

			this.t1GoalChance = 0;
			this.t2GoalChance = 0;

		}

	}

	/// <summary>
	/// Maps the same gap bands to team 1's attack share in percent: 55, 65, 75, 85, 90 and 99 when
	/// team 1 is stronger, 45, 35, 25, 15, 10 and 1 when it is weaker, and 50 when they are equal.
	/// Example: a gap of 12 in team 2's favor returns 15.
	/// </summary>
	private int getChances(){

		if (this.team1Overall > this.team2Overall) {

			int diff = this.team1Overall - this.team2Overall;

			if (diff <= 2) {
				return 55;
			} else if (diff <= 5) {
				return 65;
			} else if (diff <= 10) {
				return 75;
			} else if (diff <= 15) {
				return 85;
			} else if (diff <= 20) {
				return 90;
			} else {
				return 99;
			}

		} else if (this.team1Overall < this.team2Overall) {

			int diff = this.team2Overall - this.team1Overall;

			if (diff <= 2) {
				return 45;
			} else if (diff <= 5) {
				return 35;
			} else if (diff <= 10) {
				return 25;
			} else if (diff <= 15) {
				return 15;
			} else if (diff <= 20) {
				return 10;
			} else {
				return 1;
			}

		} else {

			return 50;

		}

	}

	/// <summary>
	/// Increments the attacking side's score label by parsing its text, so the labels must hold
	/// plain integers; matchOverText and matchHalftimeText parse them the same way.
	/// </summary>
	private void addGoal(){

		if (this.currentAttackTeam == this.team1Name) {
			this.t1Score.text = (int.Parse (this.t1Score.text) + 1).ToString ();
		} else {
			this.t2Score.text = (int.Parse (this.t2Score.text) + 1).ToString ();
		}

	}

	/// <summary>
	/// Feed prefab of the side not attacking, used for /o/ lines.
	/// </summary>
	private GameObject opositeTeamObject(){

		if (this.currentAttackTeam == this.team1Name) {
			return this.matchTeam2;
		} else {
			return this.matchTeam1;
		}

	}

	/// <summary>
	/// Name of the side not attacking; any currentAttackTeam other than team1Name is treated as
	/// team 2.
	/// </summary>
	private string opositeTeam(){

		if (this.currentAttackTeam == this.team1Name) {
			return this.team2Name;
		} else {
			return this.team1Name;
		}

	}

	/// <summary>
	/// Picks a player from the position list of the given team, or of the attacking team when team
	/// is empty, and writes both player fields. For the attacking side it redraws until the name
	/// differs from the previous one, for at most 8 tries; with an explicit team it draws once. The
	/// gk position takes the last defense entry and def any defense entry but that last one. The
	/// mid, wings and att positions draw from their own lists, and wings falls back to midfield
	/// when there are no wingers.
	/// </summary>
	private void selectTeamPlayer(string position, string team = ""){

		// Keeps the previous name for the loop to compare against; null before the first pick
		// becomes empty so the comparison still works.
		string prevPlayer = this.currentAttackPlayerName;
		if (prevPlayer == null) {
			prevPlayer = "";
		}
	
		// Clearing both fields makes the loop run at least once; an unknown position leaves them
		// empty.
		this.currentAttackPlayer = "";
		this.currentAttackPlayerName = "";

		string setTeam;

		if (team != "") {
			setTeam = team;
		} else {
			setTeam = currentAttackTeam;
		}

		int tries = 0;

		// Example: with two midfielders and the last pick being one of them, each pass has a 1 in
		// 2 chance of drawing the other. After 8 tries the last draw is kept even if it repeats.
		while (prevPlayer == this.currentAttackPlayerName || this.currentAttackPlayerName == "") {

			if (setTeam == this.team1Name) {

				if (position == "gk") {
					this.currentAttackPlayer = this.T1Defense [this.T1Defense.Count - 1];
					// Substring(3) drops the class letter and the two rating digits from the
					// entry.
					this.currentAttackPlayerName = this.T1Defense [this.T1Defense.Count - 1].Substring (3);
				} else if (position == "def") {
					// The int overload of Random.Range excludes the maximum, so Count - 1 leaves
					// out the last defense entry, the one gk picks.
					int chooseMan = UnityEngine.Random.Range (0, this.T1Defense.Count - 1);
					this.currentAttackPlayer = this.T1Defense [chooseMan];
					this.currentAttackPlayerName = this.T1Defense [chooseMan].Substring (3);
				} else if (position == "mid") {
					int chooseMan = UnityEngine.Random.Range (0, this.T1Middle.Count);
					this.currentAttackPlayer = this.T1Middle [chooseMan];
					this.currentAttackPlayerName = this.T1Middle [chooseMan].Substring (3);
				} else if (position == "wings") {
					if (this.T1Wings.Count > 0) {
						int chooseMan = UnityEngine.Random.Range (0, this.T1Wings.Count);
						this.currentAttackPlayer = this.T1Wings [chooseMan];
						this.currentAttackPlayerName = this.T1Wings [chooseMan].Substring (3);
					} else {
						int chooseMan = UnityEngine.Random.Range (0, this.T1Middle.Count);
						this.currentAttackPlayer = this.T1Middle [chooseMan];
						this.currentAttackPlayerName = this.T1Middle [chooseMan].Substring (3);
					}
				} else if (position == "att") {
					int chooseMan = UnityEngine.Random.Range (0, this.T1Attack.Count);
					this.currentAttackPlayer = this.T1Attack [chooseMan];
					this.currentAttackPlayerName = this.T1Attack [chooseMan].Substring (3);
				}

			} else {
				if (position == "gk") {
					this.currentAttackPlayer = this.T2Defense [this.T2Defense.Count - 1];
					this.currentAttackPlayerName = this.T2Defense [this.T2Defense.Count - 1].Substring (3);
				} else if (position == "def") {
					int chooseMan = UnityEngine.Random.Range (0, this.T2Defense.Count - 1);
					this.currentAttackPlayer = this.T2Defense [chooseMan];
					this.currentAttackPlayerName = this.T2Defense [chooseMan].Substring (3);
				} else if (position == "mid") {
					int chooseMan = UnityEngine.Random.Range (0, this.T2Middle.Count);
					this.currentAttackPlayer = this.T2Middle [chooseMan];
					this.currentAttackPlayerName = this.T2Middle [chooseMan].Substring (3);
				} else if (position == "wings") {
					if (this.T2Wings.Count > 0) {
						int chooseMan = UnityEngine.Random.Range (0, this.T2Wings.Count);
						this.currentAttackPlayer = this.T2Wings [chooseMan];
						this.currentAttackPlayerName = this.T2Wings [chooseMan].Substring (3);
					} else {
						int chooseMan = UnityEngine.Random.Range (0, this.T2Middle.Count);
						this.currentAttackPlayer = this.T2Middle [chooseMan];
						this.currentAttackPlayerName = this.T2Middle [chooseMan].Substring (3);
					}
				} else if (position == "att") {
					int chooseMan = UnityEngine.Random.Range (0, this.T2Attack.Count);
					this.currentAttackPlayer = this.T2Attack [chooseMan];
					this.currentAttackPlayerName = this.T2Attack [chooseMan].Substring (3);
				}
			}

			tries++;
			// An explicit team stops after the first draw; otherwise the loop ends after the
			// eighth try.
			if (team != "" || tries > 7) {
				break;
			}
		}
	}

	/// <summary>
	/// Adds one feed entry: instantiates the prefab under gridParent, writes the text into child 0,
	/// and writes the current minute into child 1 when that child has a Text. A button text goes to
	/// child 1's first child, and a player entry starts an image lookup for child 2. All the work
	/// happens before the first yield, so StartCoroutine posts the entry at once.
	/// </summary>
	IEnumerator matchInsert (GameObject prefab, string matchText, string buttonText = "", string playerObjSetter = "") {

		this.newPrefab = Instantiate (prefab, new Vector3 (0,0,0), Quaternion.identity);
		// worldPositionStays false lets the layout under gridParent place the entry instead of
		// keeping the instantiation position.
		this.newPrefab.transform.SetParent (gridParent.transform, false);
		this.newPrefab.transform.GetChild (0).GetComponent<Text> ().text = matchText;
		if (newPrefab.transform.childCount > 1 && this.newPrefab.transform.GetChild (1).GetComponent<Text> () != null) {
			this.newPrefab.transform.GetChild (1).GetComponent<Text> ().text = this.timer.text;

		}
		if (buttonText != "") {
			this.newPrefab.transform.GetChild (1).GetChild(0).GetComponent<Text> ().text = buttonText;
		} 

		if (playerObjSetter != "") {
			
			// Splits the entry into one class character, two rating characters and then the name.
			string playerClass = playerObjSetter.Substring (0, 1);
			string playerOvr = playerObjSetter.Substring (1, 2);
			string playerName = playerObjSetter.Substring (3, playerObjSetter.Length - 3);

			// playerController maps the class letter to the table to search.
			string playerDbTable = GetComponent<playerController> ().getClassList (playerClass);

			string playerImageUrl = "";
			dbAccess db = GetComponent<dbAccess>();
			db.OpenDB ("players18.db");
			// Double quotes in the name are doubled so it stays inside the quoted literal, and the
			// rating is appended as a second condition.
			ArrayList playerRows = db.SingleSelectWhere (playerDbTable, "*", "name", "=", "\"" + playerName.Replace ("\"", "\"\"") + "\" AND RATING=" + playerOvr);

			if (playerRows.Count > 0) {
				// Column 12 of the player row holds the image id. If no row matches, Face keeps
				// the value from an earlier goal, or stays null before the first.
				this.Face = ((string[])playerRows [0]) [12]; 
			}

			// The first letter of the image id chooses between two image paths.
			if(Face != null && Face.Substring(0,1) == "p"){
				playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/playerheads/html5/single/134x134/" + this.Face + ".png";
			}
			else{
				playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/players/html5/134x134/" + this.Face + ".png";
			}


			db.CloseDB ();

			// The download runs in its own coroutine, so the entry appears before its image.
			StartCoroutine(LoadPlayerImage(this.newPrefab.transform.GetChild (2).gameObject, playerImageUrl));
		
		}

		// Once there are more than three entries, the layout is refreshed and the ScrollRect found
		// from gridParent upward is moved. Its position is set to 200 divided by the height of the
		// nearest RectTransform from gridParent upward, and an upward velocity is added. Example:
		// a height of 1000 gives 0.2.
		if (this.gridParent.transform.childCount > 3) {
			
			Canvas.ForceUpdateCanvases ();
			this.gridParent.GetComponentInParent<ScrollRect> ().verticalNormalizedPosition = 200 / this.gridParent.GetComponentInParent<RectTransform> ().rect.height;
			this.gridParent.GetComponentInParent<ScrollRect> ().velocity = new Vector2(0, 1000);
			Canvas.ForceUpdateCanvases ();
		}

		yield return false;

	}

	/// <summary>
	/// Loads the squad builder scene by name; Unity requires that scene to be in the build
	/// settings.
	/// </summary>
	public void endGame(){
		SceneManager.LoadScene("SquadBuilderMain");
	}

	/// <summary>
	/// Downloads the image and, on success, builds a sprite over the whole texture with a centred
	/// pivot and assigns it to the Image on the given object. On error the image is left as it was.
	/// </summary>
	IEnumerator LoadPlayerImage (GameObject toSetImage, string playerImageUrl) {

		WWW imgLink = new WWW(playerImageUrl);
		yield return imgLink;

		if (string.IsNullOrEmpty(imgLink.error)) {
			Sprite newSprite = Sprite.Create(imgLink.texture, new Rect(0.0f, 0.0f, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
			toSetImage.GetComponent<Image>().sprite = newSprite;
		}
	}

	/// <summary>
	/// Sets the slider and label from a value without touching t1Tactic. The bands are: -5 or less
	/// is park the bus, -4 to -2 defensive, -1 to 1 neutral, 2 to 4 attacking, and 5 and up all out
	/// attack.
	/// </summary>
	public void sliderChangeManual(int sliderValue){
			
		this.strategySlide.value = sliderValue;
		if (sliderValue <= -5) {
			this.strategyText.text = "<color=#ff0000>PARK THE BUS</color>";
		} else if (sliderValue <= -2) {
			this.strategyText.text = "<color=#ff5050>DEFENSIVE</color>";
		} else if (sliderValue <= 1) {
			this.strategyText.text = "<color=orange>NEUTRAL</color>";
		} else if (sliderValue <= 4) {
			this.strategyText.text = "<color=#99ff66>ATTACKING</color>";
		} else {
			this.strategyText.text = "<color=#00ff00>ALL OUT ATTACK</color>";
		}
	}

	/// <summary>
	/// Reads the slider, truncated to an int, into t1Tactic so the next rolls in UpdateEverySecond
	/// use it, then sets the label with the same bands as sliderChangeManual.
	/// </summary>
	public void sliderChange(){
		
			int sliderValue = (int) this.strategySlide.value;
			this.t1Tactic = sliderValue;
			if (sliderValue <= -5) {
				this.strategyText.text = "<color=#ff0000>PARK THE BUS</color>";
			} else if (sliderValue <= -2) {
				this.strategyText.text = "<color=#ff5050>DEFENSIVE</color>";
			} else if (sliderValue <= 1) {
				this.strategyText.text = "<color=orange>NEUTRAL</color>";
			} else if (sliderValue <= 4) {
				this.strategyText.text = "<color=#99ff66>ATTACKING</color>";
			} else {
				this.strategyText.text = "<color=#00ff00>ALL OUT ATTACK</color>";
			} 
	}

}
