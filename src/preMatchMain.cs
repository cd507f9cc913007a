/*
 * Prepares a match between the saved squad named in PlayerPrefs team1 and the preset squad named
 * in team2, showing one side at a time. Each showing runs loadSquad to read the formation and
 * eleven player entries, then loadFormation to build the formation prefab under mySquad. It then
 * starts the setValues coroutine, which fills the slots, starts setChemistry and calls setRating.
 * setChemistry later writes the shown side's PlayerPrefs entry as name, chemistry and rating
 * joined by colons. Showing the opponent relabels the play button to PLAY, and pressing PLAY loads
 * the Match scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class preMatchMain : MonoBehaviour
{
    public GameObject mySquad;
    public Slider strategySlide;
    public Text strategyText;
    public Text chemistry;
    public Text rating;
    public Text t1Text;
    public Text t2Text;
    /// <summary>
    /// Rows from the last squad query, each a string array: index 1 holds the formation prefab name
    /// and indexes 2 to 12 hold the eleven player entries.
    /// </summary>
    private ArrayList result;
    /// <summary>
    /// Squad names as read in Start. PlayerPrefs team1 and team2 are later overwritten with these
    /// names plus chemistry and rating, and each write is rebuilt from the field, so repeated
    /// writes in this scene never stack suffixes.
    /// </summary>
    private string team1;
    private string team2;
    /// <summary>
    /// Prefab name under Resources/Formations, set by loadSquad and read by loadFormation.
    /// </summary>
    private string formation;
    public Button buttonSq1;
    public Button buttonSq2;
    public Button playButton;
    /// <summary>
    /// Opponent's tactic, drawn once in Start and only ever shown read-only.
    /// </summary>
    private int t2Tactic;
    private int t1Tactic;
    /// <summary>
    /// Set after the first play press, so further presses before the button reads PLAY do nothing.
    /// </summary>
    private bool shouldPlay;
    /// <summary>
    /// Rounded rating text from setRating, appended by setChemistry to the saved team entry.
    /// </summary>
    private string publicRating;
    /// <summary>
    /// Line colour that earns the middle bonus in setChemistry; a line must match this or
    /// Color.green to add any bonus.
    /// </summary>
    Color orange = new Color(1f, 0.6f, 0f, 1.0f);

    /// <summary>
    /// Eleven player entries in slot order; an empty entry leaves its slot unfilled.
    /// </summary>
    private List<string> loadPlayers = new List<string>();

    // Start is called before the first frame update
    void Start()
    {
        team1 = PlayerPrefs.GetString("team1");
        team2 = PlayerPrefs.GetString("team2");
        t1Text.text = team1;
        t2Text.text = team2;
        // The int overload excludes its upper bound, so the opponent gets -3 to 2: DEFENSIVE for
        // -3 and -2, NEUTRAL for -1 to 1, ATTACKING for 2.
        t2Tactic = UnityEngine.Random.Range(-3, 3);
        t1Tactic = 0;
        // Order matters: loadSquad sets formation and loadPlayers, which loadFormation and
        // setValues then use.
        loadSquad(team1);
        loadFormation();
        StartCoroutine(setValues(false));
    }

    // Update is called once per frame
    void Update()
    {
        // Escape leaves for SquadBuilderMain without writing any PlayerPrefs, the same as
        // backButton.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            GameObject mahMusic = GameObject.FindWithTag("music");
            if (mahMusic != null)
            {
                mahMusic.GetComponent<music>().buttonClick();
            }

            SceneManager.LoadScene("SquadBuilderMain");
        }
    }

    public void loadFormation()
    {
        // formation must name a GameObject prefab under Resources/Formations.
        UnityEngine.Object formationPrefab = Resources.Load("Formations/" + formation, typeof(GameObject)) as GameObject;
        GameObject newFormation = Instantiate(formationPrefab, new Vector3(-185f, 531f, 20), Quaternion.identity) as GameObject;
        if (mySquad.transform.childCount != 0)
        {
            // Destroy only removes the old formation at the end of the frame, so until then it is
            // still child 0 and the new instance sits after it.
            foreach (Transform child in mySquad.transform)
            {
                Destroy(child.gameObject);
            }
        }
        // With worldPositionStays false, the coordinates given to Instantiate become the new
        // formation's local position inside mySquad.
        newFormation.transform.SetParent(mySquad.transform, false);
        // Naming the instance after the prefab drops the (Clone) suffix that Instantiate adds.
        newFormation.transform.name = formation;
        setDefaultPositions(newFormation.transform);
    }

    void setDefaultPositions(Transform obj)
    {
        // Only direct children that have children of their own are labelled. Each needs a Text at
        // child index 1, which gets the name up to the first hyphen: a holder named GK-1 shows GK,
        // and a name with no hyphen shows in full.
        foreach (Transform child in obj)
        {
            if (child.transform.childCount > 0)
            {
                child.transform.GetChild(1).GetComponent<Text>().text = child.gameObject.name.Split('-')[0];
            }
        }
    }

    public void backButton()
    {
        // Same exit as Escape in Update.
        GameObject mahMusic = GameObject.FindGameObjectWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        SceneManager.LoadScene("SquadBuilderMain");
    }

    private void loadSquad(string squadName, bool isPreset = false)
    {
        dbAccess db = GetComponent<dbAccess>();
        // Doubling single quotes keeps a name such as Kid's Team inside the quoted SQL literal, as
        // Kid''s Team.
        string safeName = (squadName ?? string.Empty).Replace("'", "''");
        if (isPreset == false)
        {
            db.OpenStaticDB("savedSquads18.db");
            // A matching saved squad is required, because the first row is read without a count
            // check.
            result = db.SingleSelectWhere("savedSquads", "*", "squadName", "= '", safeName + "'");

            formation = ((string[])result[0])[1];

            loadPlayers.Clear();
            // Columns 2 to 12 give the eleven slots in the order setValues assigns them.
            for (int i = 2; i <= 12; i++)
            {
                loadPlayers.Add(((string[])result[0])[i]);
            }
        }
        else
        {
            db.OpenDB("preSavedSquads18.db");
            result = db.SingleSelectWhere("preSavedSquads", "*", "squadName", "= '", safeName + "'");

            // When no preset row matches, formation and loadPlayers keep the values from the
            // previous load, so the same squad is shown again.
            if (result.Count > 0)
            {
                formation = ((string[])result[0])[1];

                loadPlayers.Clear();
                for (int i = 2; i <= 12; i++)
                {
                    loadPlayers.Add(((string[])result[0])[i]);
                }
            }
        }
        db.CloseDB();
    }

    IEnumerator setValues(bool isPlay)
    {
        // After this wait the deferred Destroy from loadFormation has run, so GetChild(0) is the
        // formation built by the latest loadFormation.
        yield return new WaitForSeconds(0.2f);
        if (loadPlayers.Count > 0)
        {
            int slot = 0;
            // slot counts only holders tagged Player, in sibling order, so the formation must have
            // at most eleven of them. An empty entry skips setPlayer but still uses up its slot.
            foreach (Transform positionHolder in mySquad.transform.GetChild(0))
            {
                if (positionHolder.gameObject.tag == "Player")
                {
                    if (loadPlayers[slot] != String.Empty)
                    {
                        positionHolder.GetComponent<squadPlayerLoader>().setPlayer(loadPlayers[slot]);
                    }
                    slot++;
                }
            }
        }

        // setChemistry runs its reset loop at once and then yields, so setRating below sets
        // publicRating before the chemistry result is saved together with it.
        StartCoroutine(setChemistry(isPlay));
        setRating();
    }

    IEnumerator setChemistry(bool isPlay)
    {
        // GameObject.Find returns only an active object named Lines. Each child line needs a
        // LineRenderer and a lineObjectHolder whose two objects carry squadPlayerLoader.
        GameObject mahLines = GameObject.Find("Lines");

        // Both ends of every line start from zero, because the loop below only ever raises
        // playerMaxChem and only ever sets hasRed.
        foreach (Transform line in mahLines.transform)
        {
            lineObjectHolder whereToAdd = line.GetComponent<lineObjectHolder>();
            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = 0;
            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = 0;
            whereToAdd.object1.GetComponent<squadPlayerLoader>().hasRed = 0;
            whereToAdd.object2.GetComponent<squadPlayerLoader>().hasRed = 0;
        }

        // This second 0.2 second wait means the PLAY label and the saved entry appear about 0.4
        // seconds after setValues starts.
        yield return new WaitForSeconds(0.2f);

        if (mahLines != null)
        {
            foreach (Transform line in mahLines.transform)
            {
                var theLine = line.GetComponent<LineRenderer>();
                lineObjectHolder whereToAdd = line.GetComponent<lineObjectHolder>();

                // Each end's playerMaxChem becomes the highest value any of its lines gives:
                // playerChem plus a bonus for a green or orange line, or playerChem alone for any
                // other colour. The green and orange bonuses are 7 and 7 for playerChem 3, 7 and 6
                // for 2, 6 and 5 for 1, and 3 and 2 for any other value. For example, playerChem 2
                // with one green and one orange line ends at 9.
                if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem == 3)
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 7)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 7;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 7)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 7;
                        }
                    }
                    else
                    {
                        // For any other colour, the maximum is lifted to playerChem if it is
                        // lower; otherwise, once it has reached 6, hasRed becomes 3. The child
                        // order under Lines therefore matters: for playerChem 2, a green line
                        // before another-coloured line gives 9 with hasRed 3, while the reverse
                        // order gives 9 with hasRed 0.
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem == 2)
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 7)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 7;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 6)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 6;
                        }
                    }
                    else
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem == 1)
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 6)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 6;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 5)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 5;
                        }
                    }
                    else
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 3)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 3;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 2)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem + 2;
                        }
                    }
                    else
                    {
                        if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object1.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }

                // object2 follows the same rules as object1, so a player joined by several lines
                // is judged by all of them.
                if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem == 3)
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 7)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 7;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 7)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 7;
                        }
                    }
                    else
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem == 2)
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 7)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 7;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 6)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 6;
                        }
                    }
                    else
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem == 1)
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 6)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 6;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 5)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 5;
                        }
                    }
                    else
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else
                {
                    if (theLine.material.color == Color.green)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 3)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 3;
                        }
                    }
                    else if (theLine.material.color == orange)
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 2)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem + 2;
                        }
                    }
                    else
                    {
                        if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem < whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem = whereToAdd.object2.GetComponent<squadPlayerLoader>().playerChem;
                        }
                        else if (whereToAdd.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            whereToAdd.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
            }
        }

        // Summed over the Player-tagged holders of the shown formation, each adding playerMaxChem
        // minus hasRed.
        int overallChem = 0;

        foreach (Transform positionHolder in mySquad.transform.GetChild(0))
        {
            if (positionHolder.gameObject.tag == "Player")
            {
                overallChem += positionHolder.GetComponent<squadPlayerLoader>().playerMaxChem;
                if (positionHolder.GetComponent<squadPlayerLoader>().hasRed > 0)
                {
                    overallChem -= positionHolder.GetComponent<squadPlayerLoader>().hasRed;
                }
            }
        }

        string colorTouse;
        // Above 80 is green and capped at 100, 51 to 80 is orange, and 50 or below is red; eleven
        // players at 10 sum to 110 and show 100.
        if (overallChem > 80)
        {
            if (overallChem > 100)
            {
                overallChem = 100;
            }
            colorTouse = "green";
        }
        else if (overallChem > 50)
        {
            colorTouse = "orange";
        }
        else
        {
            colorTouse = "red";
        }

        chemistry.text = "CHEMISTRY: <color=" + colorTouse + ">" + overallChem.ToString() + "</color>";
        // isPlay marks the opponent view, so the result goes to team2 and the button becomes PLAY;
        // otherwise it goes to team1. The entry is the name followed by chemistry and rating, such
        // as a name then :95:82.
        if (isPlay == true)
        {
            playButton.GetComponentInChildren<Text>().text = "PLAY";
            PlayerPrefs.SetString("team2", team2 + ":" + overallChem + ":" + publicRating);
        }
        else
        {
            PlayerPrefs.SetString("team1", team1 + ":" + overallChem + ":" + publicRating);
        }
    }

    public void setRating()
    {
        // Non-empty ratings must be integer text or Convert.ToInt32 throws; empty ratings are
        // skipped.
        int ratingSum = 0;
        foreach (Transform positionHolder in mySquad.transform.GetChild(0))
        {
            if (positionHolder.gameObject.tag == "Player")
            {
                string actRating = positionHolder.GetComponent<squadPlayerLoader>().Rating;
                if (actRating != String.Empty)
                {
                    ratingSum += Convert.ToInt32(actRating);
                }
            }
        }
        // The divisor is always 11, so empty slots pull the average down.
        float average = ratingSum / 11f;
        float moreToAdd = 0;
        foreach (Transform positionHolder in mySquad.transform.GetChild(0))
        {
            if (positionHolder.gameObject.tag == "Player")
            {
                string actRating = positionHolder.GetComponent<squadPlayerLoader>().Rating;
                if (actRating != String.Empty)
                {
                    if (Convert.ToInt32(actRating) > average)
                    {
                        // Each rating above the average adds its excess, lifting the result toward
                        // the stronger players.
                        moreToAdd += (Convert.ToInt32(actRating) - average);
                    }
                }
            }
        }
        // Example: ten ratings of 80 and one of 91 sum to 891 with an average of 81 and an excess
        // of 10, so 901 / 11 = 81.9, which rounds to 82 and shows green.
        int finalRating = Convert.ToInt32(Mathf.Round(Mathf.Round(ratingSum + moreToAdd) / 11f));

        string colorTouse;
        if (finalRating > 80)
        {
            colorTouse = "green";
        }
        else if (finalRating > 50)
        {
            colorTouse = "orange";
        }
        else
        {
            colorTouse = "red";
        }

        // Same value as finalRating, kept as text for the label and for the entry that
        // setChemistry saves.
        publicRating = Mathf.Round(Mathf.Round(ratingSum + moreToAdd) / 11f).ToString();

        rating.text = "RATING: <color=" + colorTouse + ">" + publicRating + "</color>";
    }

    public void squadOneClick()
    {
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        // sliderChange checks the outline on buttonSq1 to decide whether slider moves update
        // t1Tactic, so the outline is switched before the slider is set.
        buttonSq2.GetComponent<Outline>().enabled = false;
        buttonSq1.GetComponent<Outline>().enabled = true;
        // Reads the saved squad again and rebuilds the formation, replacing whichever side was
        // shown.
        loadSquad(team1);
        loadFormation();
        StartCoroutine(setValues(false));
        sliderChangeManual(t1Tactic);
        // The player's own tactic is editable only while their squad is shown.
        strategySlide.interactable = true;
    }

    public void squadTwoClick()
    {
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        buttonSq1.GetComponent<Outline>().enabled = false;
        // Switching outlines before sliderChangeManual keeps the opponent's value out of t1Tactic
        // if setting the slider fires sliderChange.
        buttonSq2.GetComponent<Outline>().enabled = true;
        // Showing the opponent relabels the button to PLAY, which starts the match, so the tactic
        // is saved here.
        PlayerPrefs.SetInt("t1Tactic", t1Tactic);
        // The opponent comes from the preset database; setValues(true) later relabels the play
        // button and writes team2.
        loadSquad(team2, true);
        loadFormation();
        StartCoroutine(setValues(true));
        sliderChangeManual(t2Tactic);
        strategySlide.interactable = false;
    }

    public void playButtonFunction()
    {
        // The first press shows the opponent, but the label turns PLAY only after the setValues
        // and setChemistry waits, and shouldPlay stops presses in between from running
        // squadTwoClick again. Once the label reads PLAY, reached through this press or through
        // the squad two button, a press loads Match.
        if (playButton.GetComponentInChildren<Text>().text != "PLAY" && shouldPlay == false)
        {
            GameObject mahMusic = GameObject.FindWithTag("music");
            if (mahMusic != null)
            {
                mahMusic.GetComponent<music>().buttonClick();
            }
            squadTwoClick();
            shouldPlay = true;
            // squadTwoClick saves the tactic, so the match takes the one set before the opponent
            // was last shown. The slider stays locked until squad one is shown again.
            PlayerPrefs.SetInt("t1Tactic", t1Tactic);
        }
        else if (playButton.GetComponentInChildren<Text>().text == "PLAY")
        {
            GameObject mahMusic = GameObject.FindWithTag("music");
            if (mahMusic != null)
            {
                mahMusic.GetComponent<music>().buttonClick();
            }
            SceneManager.LoadScene("Match");
        }
    }

    public void sliderChange()
    {
        // The cast truncates toward zero, so -2.5 counts as -2.
        int tacticValue = (int)strategySlide.value;
        if (buttonSq1.GetComponent<Outline>().enabled == true)
        {
            t1Tactic = tacticValue;
        }
        // Bands: -5 and below PARK THE BUS, -4 to -2 DEFENSIVE, -1 to 1 NEUTRAL, 2 to 4 ATTACKING,
        // 5 and up ALL OUT ATTACK.
        if (tacticValue <= -5)
        {
            strategyText.text = "<color=#ff0000>PARK THE BUS</color>";
        }
        else if (tacticValue <= -2)
        {
            strategyText.text = "<color=#ff5050>DEFENSIVE</color>";
        }
        else if (tacticValue <= 1)
        {
            strategyText.text = "<color=orange>NEUTRAL</color>";
        }
        else if (tacticValue <= 4)
        {
            strategyText.text = "<color=#99ff66>ATTACKING</color>";
        }
        else
        {
            strategyText.text = "<color=#00ff00>ALL OUT ATTACK</color>";
        }
    }

    public void sliderChangeManual(int tacticValue)
    {
        // Moves the handle to the given value; the labels below repeat sliderChange's bands, but
        // t1Tactic is left untouched here.
        strategySlide.value = tacticValue;
        if (tacticValue <= -5)
        {
            strategyText.text = "<color=#ff0000>PARK THE BUS</color>";
        }
        else if (tacticValue <= -2)
        {
            strategyText.text = "<color=#ff5050>DEFENSIVE</color>";
        }
        else if (tacticValue <= 1)
        {
            strategyText.text = "<color=orange>NEUTRAL</color>";
        }
        else if (tacticValue <= 4)
        {
            strategyText.text = "<color=#99ff66>ATTACKING</color>";
        }
        else
        {
            strategyText.text = "<color=#00ff00>ALL OUT ATTACK</color>";
        }
    }
}
