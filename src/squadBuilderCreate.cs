/*
 * Drives a squad-building screen. A squad name handed over through PlayerPrefs is loaded from
 * savedSquads18.db, the chosen formation prefab is built under mySquad, and the filter dropdowns
 * are filled from info18.db. Tapping a position slot opens a player chooser, and tapping a player
 * in the chooser's grid puts that player in the slot through squadPlayerLoader, then recomputes
 * rating and chemistry. Order matters in Start: loadSquad sets the formation text before
 * loadFormation reads it, and setValues waits 0.2 seconds before filling slots from loadPlayers.
 * saveSquad writes the name, the formation and eleven holdingPlayer values back, reading Player
 * slots in the same order setValues fills them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class squadBuilderCreate : MonoBehaviour {

    public Text dropdownTextFormation;
    public GameObject mySquad;
    public GameObject playerChooser;
    public GameObject dropdownQuality;
    public GameObject dropdownPosition;
    public GameObject dropdownRating;
    public GameObject dropdownNations;
    public GameObject dropdownLeague;
    public GameObject dropdownClub;
    public GameObject clearButton;
    /// <summary>
    /// Screen position where the current single touch began. CheckTap subtracts it from the end
    /// position to get the gesture distance.
    /// </summary>
    Vector2 fingerStartPos = Vector2.zero;
    public GameObject saveSquadPanel;
    public Sprite NoneImage;
    public Text squadNameSelected;

    /// <summary>
    /// Time.time at touch start, used to measure how long the gesture lasted.
    /// </summary>
    float fingerStartTime;
    /// <summary>
    /// Reset to false when a touch begins and set to true on any Moved phase. On its own it does
    /// not decide tap versus swipe; see the test in CheckTap.
    /// </summary>
    bool isSwipe;

    /// <summary>
    /// Slot that receives setPlayer when a player is picked in the chooser. It is set, along with
    /// lastSelectedPosition, when the chooser opens.
    /// </summary>
    GameObject selectedPosition;

    public Text rating;
    public Text chemistry;

    /// <summary>
    /// Swipe thresholds: 50 screen pixels and 0.05 seconds. A touch that moved counts as a tap if
    /// it was shorter than either one.
    /// </summary>
    float minSwipeDist = 50;
    float minSwipeTime = 0.05f;

    /// <summary>
    /// Player ids from the saved row, in slot order (columns 2 through 12). An empty entry leaves
    /// that slot untouched in setValues.
    /// </summary>
    List<string> loadPlayers = new List<string>();
    /// <summary>
    /// Rows from the last loadSquad query. Row 0 column 1 holds the formation name.
    /// </summary>
    ArrayList result;

    /// <summary>
    /// Slot that ClearPlayer works on. It is assigned only when a slot tap opens the chooser.
    /// </summary>
    GameObject lastSelectedPosition;

    /// <summary>
    /// Compared by exact Color equality with each line's material colour in setChemistry. A line of
    /// any other colour falls into the no-bonus branch.
    /// </summary>
    Color orange = new Color(1.0f, 0.6f, 0.0f, 1.0f);
    /// <summary>
    /// Gates slot and chooser taps in CheckTap. saveSquad sets it to false whenever it shows a
    /// toast.
    /// </summary>
    public bool shouldRay;

    string selectedSquadToLoad;
    /// <summary>
    /// The PlayerPrefs key is cleared right after it is read, so a handed-over squad loads once and
    /// a later visit starts empty. addClubs runs here with the league at index 0, so the club list
    /// starts as just ANY.
    /// </summary>
    void Start()
    {
        shouldRay = true;
        if (PlayerPrefs.GetString("choosenSquad") != string.Empty)
        {
            selectedSquadToLoad = PlayerPrefs.GetString("choosenSquad");
            squadNameSelected.text = selectedSquadToLoad;
            squadNameSelected.transform.parent.GetComponent<InputField>().text = selectedSquadToLoad;

            PlayerPrefs.SetString("choosenSquad", string.Empty);
            loadSquad(selectedSquadToLoad);
        }
        // Reads dropdownTextFormation.text, which loadSquad may have just replaced with the saved
        // formation.
        loadFormation();
        addRatings();
        addNations();
        addLeagues();
        addClubs();
        // Runs after loadFormation, so setValues walks the newly built formation rather than
        // whatever mySquad held before.
        StartCoroutine(setValues());
    }

    void Update()
    {
        // Polled every frame; all touch handling for slots and the chooser grid happens there.
        CheckTap();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            var musicObj = GameObject.FindWithTag("music");
            if (musicObj)
                musicObj.GetComponent<music>().buttonClick();
            // Escape closes the save panel or the chooser. With neither open, it leaves the scene.
            if (saveSquadPanel.activeSelf)
            {
                saveSquadPanel.SetActive(false);
            }
            else if (playerChooser.activeSelf)
            {
                playerChooser.SetActive(false);
            }
            else
            {
                SceneManager.LoadScene("SquadBuilderMain");
            }
        }
    }

    /// <summary>
    /// Doubles single quotes in the name so it stays inside the quoted SQL literal. If no row
    /// matches, neither the formation text nor loadPlayers changes.
    /// </summary>
    void loadSquad(string squadName){
		
        var dba = GetComponent<dbAccess> ();
        dba.OpenStaticDB ("savedSquads18.db");
		
        result = dba.SingleSelectWhere ("savedSquads", "*", "squadName", "= '", squadName.Replace("'", "''") + "'");

        if (result.Count > 0) {
            // Only the first matching row is used. Column 1 is the formation name, which later
            // picks the prefab in loadFormation.
            dropdownTextFormation.text = ((string[])result [0])[1];
            // Columns 2 through 12 inclusive give eleven entries, one per Player slot in hierarchy
            // order.
            for (int i = 2; i <= 12; i++) {
                loadPlayers.Add(((string[])result [0])[i]);
            }
        }
		
        dba.CloseDB ();

    }

    /// <summary>
    /// Selects the position filter option whose text equals myPos exactly. If several match, the
    /// last one wins; with no match the dropdown keeps its current value.
    /// </summary>
    void setPositionDefault(string myPos)
    {
        var options = dropdownPosition.GetComponent<Dropdown>().options;
        for (int i = 0;i < options.Count;i++)
        {
            if (options[i].text == myPos)
            {
                dropdownPosition.GetComponent<Dropdown>().value = i;
                dropdownPosition.GetComponent<Dropdown>().RefreshShownValue();
            }
        }
    }

    /// <summary>
    /// Appends to whatever options the dropdown already has: ANY at index 0, then 75 through 99.
    /// Index 1 is 75 and index 25 is 99, so there are 26 options added.
    /// </summary>
    void addRatings()
    {
        dropdownRating.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("ANY"));

        for (int i = 75; i <= 99; i++)
        {
            dropdownRating.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(i.ToString()));
        }
        dropdownRating.GetComponent<Dropdown>().value = 0;
        dropdownRating.GetComponent<Dropdown>().RefreshShownValue();
    }

    /// <summary>
    /// Adds ANY first, then every string returned from NATIONS rows whose ID is not NONE, and
    /// resets the selection to ANY.
    /// </summary>
    void addNations(){
        dropdownNations.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("ANY"));
        dbAccess dba = GetComponent<dbAccess>();
        dba.OpenDB("info18.db");
        ArrayList list = dba.MultipleSelectWhere ("NATIONS", "*", "ID"," != '","NONE'",1);
        if(list.Count > 0){
            for (int i = 0; i < list.Count; i++){
                dropdownNations.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string)list[i]));
            }
        }
        dba.CloseDB();
        dropdownNations.GetComponent<Dropdown>().value = 0;
        dropdownNations.GetComponent<Dropdown>().RefreshShownValue();
    }
    
    /// <summary>
    /// Same pattern as addNations, but for the LEAGUES table and the league dropdown.
    /// </summary>
    void addLeagues(){
        dropdownLeague.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("ANY"));
        dbAccess dba = GetComponent<dbAccess>();
        dba.OpenDB("info18.db");
        ArrayList list = dba.MultipleSelectWhere ("LEAGUES", "*", "ID"," != '","NONE'",1);
        if(list.Count > 0){
            for (int i = 0; i < list.Count; i++){
                dropdownLeague.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string)list[i]));
            }
        }
        dba.CloseDB();
        dropdownLeague.GetComponent<Dropdown>().value = 0;
        dropdownLeague.GetComponent<Dropdown>().RefreshShownValue();
    }

    // ondropdown league click
    public void addClubs()
    {
        // get selected league
        if (dropdownLeague.GetComponent<Dropdown>().value != 0)
        {
            var selectedLeague = dropdownLeague.GetComponent<Dropdown>().options;
            // The league's display text is used to look up its row by NAME. Column 0 of that row
            // is then taken as the ID for the CLUBS query.
            string myLeague = selectedLeague[dropdownLeague.GetComponent<Dropdown>().value].text;
            dbAccess dba = GetComponent<dbAccess>();
            dba.OpenDB("info18.db");
            ArrayList leagueID = dba.SingleSelectWhere("LEAGUES", "*", "NAME", " = '", myLeague.Replace("'", "''") + "'");
            string theLeagueID = ((string[])leagueID[0])[0];
            ArrayList list = dba.MultipleSelectWhere("CLUBS", "*", "LEAGUEID", " = '", theLeagueID.Replace("'", "''") + "'", 2);
            // If the league has no clubs, the previous club options stay and only the selection is
            // reset to index 0.
            if (list.Count > 0)
            {
                dropdownClub.GetComponent<Dropdown>().options.Clear();
                dropdownClub.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("ANY"));
                for (int i = 0; i < list.Count; i++)
                {
                    dropdownClub.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string)list[i]));
                }
            }
            dba.CloseDB();
            dropdownClub.GetComponent<Dropdown>().value = 0;
            dropdownClub.GetComponent<Dropdown>().RefreshShownValue();
        }
        else
        {
            dropdownClub.GetComponent<Dropdown>().options.Clear();
            dropdownClub.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("ANY"));
            dropdownClub.GetComponent<Dropdown>().value = 0;
            dropdownClub.GetComponent<Dropdown>().RefreshShownValue();
        }
    }
    // ondropdown click
    public void onClubClick()
    {
        if (dropdownLeague.GetComponent<Dropdown>().value == 0)
        {
            dropdownClub.GetComponent<Dropdown>().Hide();
            windowShow w = GetComponent<windowShow>();
            w.showToastOnUiThread("Choose league first!", null);
        }
    }

    public void backButton()
    {
        // sound
        GameObject musicObj = GameObject.FindGameObjectWithTag("music");
        if (musicObj)
            musicObj.GetComponent<music>().buttonClick();
        SceneManager.LoadScene("SquadBuilderMain");
    }

    public void cancelButton()
    {
        // sound
        GameObject musicObj = GameObject.FindGameObjectWithTag("music");
        if (musicObj)
            musicObj.GetComponent<music>().buttonClick();
        playerChooser.SetActive(false);
    }

    /// <summary>
    /// Empties the slot last tapped to open the chooser, provided it holds a player. Otherwise it
    /// only shows a toast.
    /// </summary>
    public void ClearPlayer()
    {
        if (lastSelectedPosition.GetComponent<LoadMyPlayerImages>().holdingPlayer != string.Empty)
        {
            // sound
            GameObject musicObj = GameObject.FindGameObjectWithTag("music");
            if (musicObj)
                musicObj.GetComponent<music>().buttonClick();
            lastSelectedPosition.transform.GetComponent<SpriteRenderer>().sprite = NoneImage;
            // Blanks every sprite and text under child 0 of the slot. Children with neither
            // component are left as they are.
            foreach (Transform ta in lastSelectedPosition.transform.GetChild(0))
            {
                if (ta.GetComponent<SpriteRenderer>() != null)
                    ta.GetComponent<SpriteRenderer>().sprite = null;
                else if (ta.GetComponent<Text>() != null)
                    ta.GetComponent<Text>().text = string.Empty;
            }
            lastSelectedPosition.transform.GetComponent<squadPlayerLoader>().resetPlayer();
            // Child 1 is the object whose Text setDefaultPositions fills with the position name,
            // so the empty slot shows its position label again.
            lastSelectedPosition.transform.GetChild(1).transform.gameObject.SetActive(true);
            setRating();
            // Chemistry runs as a coroutine and closes the chooser when it finishes, 0.2 seconds
            // later.
            StartCoroutine(setChemistry());
        }
        else
        {
            windowShow w = GetComponent<windowShow>();
            w.showToastOnUiThread("Selected postion is already clear!", null);
        }
    }

    /// <summary>
    /// Handles only single-finger input and acts only when the touch ends. With the chooser closed,
    /// a slot tap opens it; with it open, a tap on a grid item picks a player or loads more.
    /// </summary>
    void CheckTap()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                fingerStartTime = Time.time;
                fingerStartPos = Input.GetTouch(0).position;
                isSwipe = false;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // Any movement marks the touch as a swipe. The test below still takes it as a tap
                // when it was short in time or distance.
                isSwipe = true;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit2D rayIntersect = Physics2D.GetRayIntersection(ray);

                if (rayIntersect.collider){
                    if(rayIntersect.collider.tag == "Player" || rayIntersect.collider.tag == "LoadMore"){
                        // Taps are ignored while shouldRay is false, while the save panel is open,
                        // or while the formation text's parent has exactly three children.
                        if (shouldRay && !saveSquadPanel.activeSelf && dropdownTextFormation.transform.parent.childCount != 3)
                        {
                            // SHOW CHOOSER
                            if (!playerChooser.activeSelf)
                            {
                                if (rayIntersect.transform.GetComponent<LoadMyPlayerImages>().holdingPlayer == string.Empty)
                                {
                                    // The clear button is dimmed to half alpha when the tapped
                                    // slot holds no player, and set to full alpha otherwise.
                                    clearButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                                    clearButton.transform.GetChild(0).GetComponent<Text>().color = new Color(1f, 1f, 1f, 0.5f);
                                }
                                else
                                {
                                    clearButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                                    clearButton.transform.GetChild(0).GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
                                }
                                lastSelectedPosition = rayIntersect.transform.gameObject;
                                // The slot name up to the first '-' sets the position filter; for
                                // example, a slot named CB-2 selects the option CB.
                                setPositionDefault(rayIntersect.transform.name.Split('-')[0]);
                                playerChooser.SetActive(true);
                                GetComponent<FillSquadPlayerScroll>().clearCurrentResults();
                                selectedPosition = rayIntersect.transform.gameObject;
                                // Returning here keeps the same touch that opened the chooser from
                                // also counting as a pick.
                                return;
                            }

                            Ray ray2 = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                            RaycastHit2D rayIntersect2 = Physics2D.GetRayIntersection(ray2);
                            if (rayIntersect2.collider)
                            {
                                if (rayIntersect2.collider.tag == "Player" || rayIntersect2.collider.tag == "LoadMore")
                                {
                                    // SCROLL POSITION
                                    if (rayIntersect2.transform.parent.name == "gridWithElements")
                                    {
                                        // MAKE CHOICE
                                        float gesTime = Time.time - fingerStartTime;
                                        float gesDist = (Input.GetTouch(0).position - fingerStartPos).magnitude;

                                        // Example: a touch moved 30 px over 0.3 s, so isSwipe is
                                        // true and gesTime passes, but gesDist < 50 makes it a
                                        // tap. Moving 120 px over 0.3 s fails all three checks and
                                        // is treated as scrolling.
                                        if (!isSwipe || gesTime < minSwipeTime || gesDist < minSwipeDist)
                                        {
                                            if (rayIntersect2.collider.tag == "Player")
                                            {
                                                // The picked item's holdingPlayer goes into
                                                // selectedPosition, the slot stored when the chooser
                                                // opened.
                                                selectedPosition.GetComponent<squadPlayerLoader>().setPlayer(rayIntersect2.transform.GetComponent<LoadMyPlayerImages>().holdingPlayer);
                                                playerChooser.SetActive(false);
                                                setRating();
                                                StartCoroutine(setChemistry());
                                            }
                                            else if (rayIntersect2.collider.tag == "LoadMore")
                                            {
                                                // Unlike a player pick, the LoadMore item leaves the
                                                // chooser open.
                                                GetComponent<FillSquadPlayerScroll>().UpdateNewLocation();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The 0.2-second wait runs before any slot is filled. The slot index counts only Player-tagged
    /// children, so loadPlayers[k] goes to the k-th Player child, the same order saveSquad reads
    /// them in.
    /// </summary>
    IEnumerator setValues(){
        yield return new WaitForSeconds(0.2f);
        if (loadPlayers.Count > 0)
        {
            int slot = 0;
            foreach (Transform x in mySquad.transform.GetChild(0))
            {
                if (x.tag == "Player")
                {
                    if (loadPlayers[slot] != string.Empty)
                        x.GetComponent<squadPlayerLoader>().setPlayer(loadPlayers[slot]);
                    slot++;
                }
            }
        }
        // Chemistry is always recomputed here, even when no saved squad was loaded.
        StartCoroutine(setChemistry());
        setRating();
    }

    /// <summary>
    /// Phase one zeroes playerMaxChem and hasRed for both ends of every line. After 0.2 seconds,
    /// phase two gives each end the largest playerChem plus a bonus set by the line colour. With
    /// playerChem 3, green and orange both add 7; with 2, green adds 7 and orange 6; with 1, green
    /// adds 6 and orange 5; with any other value, green adds 3 and orange 2.
    /// </summary>
    IEnumerator setChemistry()
    {

        // Every child of the object named Lines is expected to carry a lineObjectHolder whose two
        // ends have squadPlayerLoader.
        var lines = GameObject.Find("Lines");
        foreach (Transform x in lines.transform)
        {
            lineObjectHolder holder = x.GetComponent<lineObjectHolder>();
            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = 0;
            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = 0;
            holder.object1.GetComponent<squadPlayerLoader>().hasRed = 0;
            holder.object2.GetComponent<squadPlayerLoader>().hasRed = 0;
        }
        // Everything after this runs 0.2 seconds later, so the chemistry text lags each change by
        // that delay.
        yield return new WaitForSeconds(0.2f);

        foreach (Transform x in lines.transform)
        {
            lineObjectHolder holder = x.GetComponent<lineObjectHolder>();
                if (holder.object1.GetComponent<squadPlayerLoader>().playerChem == 3)
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 7))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 7);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 7))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 7);
                        }
                    }
                    else
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (holder.object1.GetComponent<squadPlayerLoader>().playerChem == 2)
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 7))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 7);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 6))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 6);
                        }
                    }
                    else
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (holder.object1.GetComponent<squadPlayerLoader>().playerChem == 1)
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 6))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 6);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 5))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 5);
                        }
                    }
                    else
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 3))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 3);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 2))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem + 2);
                        }
                    }
                    else
                    {
                        if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object1.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object1.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object1.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object1.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                // Same table as for object1, applied to the line's other end.
                if (holder.object2.GetComponent<squadPlayerLoader>().playerChem == 3)
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 7))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 7);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 7))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 7);
                        }
                    }
                    else
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (holder.object2.GetComponent<squadPlayerLoader>().playerChem == 2)
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 7))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 7);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 6))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 6);
                        }
                    }
                    else
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else if (holder.object2.GetComponent<squadPlayerLoader>().playerChem == 1)
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 6))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 6);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 5))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 5);
                        }
                    }
                    else
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
                else
                {
                    if (x.GetComponent<LineRenderer>().material.color == Color.green)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 3))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 3);
                        }
                    }
                    else if (x.GetComponent<LineRenderer>().material.color == orange)
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 2))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem + 2);
                        }
                    }
                    else
                    {
                        if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem < (holder.object2.GetComponent<squadPlayerLoader>().playerChem))
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem = (holder.object2.GetComponent<squadPlayerLoader>().playerChem);
                        }
                        else if (holder.object2.GetComponent<squadPlayerLoader>().playerMaxChem >= 6)
                        {
                            holder.object2.GetComponent<squadPlayerLoader>().hasRed = 3;
                        }
                    }
                }
        }
        
        // Sums playerMaxChem over Player slots and takes away hasRed where it is set. For example,
        // a slot with max 9 and hasRed 3 adds 6.
        int overallChem = 0;
        foreach(Transform x in mySquad.transform.GetChild(0))
        {
            if (x.tag == "Player")
            {
                overallChem += x.GetComponent<squadPlayerLoader>().playerMaxChem;
                if (x.GetComponent<squadPlayerLoader>().hasRed > 0)
                    overallChem -= x.GetComponent<squadPlayerLoader>().hasRed;
            }
        }
        string mahColor;
        // Above 80 is green and capped at 100, so 112 shows as 100. Values from 51 to 80 are
        // orange, and 50 or less is red.
        if (overallChem > 80)
        {
            if (overallChem > 100)
                overallChem = 100;
            mahColor = "green";
        }
        else if (overallChem > 50)
        {
            mahColor = "orange";
        }
        else
        {
            mahColor = "red";
        }
        chemistry.text = "CHEMISTRY: <color="+mahColor+">"+overallChem+"</color>";
        // Closes the chooser after every recompute, including the one Start triggers through
        // setValues.
        playerChooser.SetActive(false);
    }

    /// <summary>
    /// Averages ratings with a bonus for players above the mean; empty slots add nothing but still
    /// count in the divide by 11. Example: ten at 80 and one at 91 give total 891 and mean 81. Only
    /// 91 is above the mean, so additional is 10, and round(901)/11 = 81.9 rounds to 82, shown
    /// green.
    /// </summary>
    public void setRating()
    {
        int total = 0;
        foreach (Transform x in mySquad.transform.GetChild(0))
        {
            if (x.tag == "Player")
            {
                string current = x.GetComponent<squadPlayerLoader>().Rating;
                if (current != string.Empty)
                {
                    // Convert.ToInt32 throws on a non-numeric Rating, so every non-empty Rating
                    // must be a whole number.
                    total += System.Convert.ToInt32(current);
                }
            }
        }
        float mean = total / 11f;
        float additional = 0f;
        foreach (Transform x in mySquad.transform.GetChild(0))
        {
            if (x.tag == "Player")
            {
                string current = x.GetComponent<squadPlayerLoader>().Rating;
                if (current != string.Empty && System.Convert.ToInt32(current) > mean)
                {
                    additional += (System.Convert.ToInt32(current) - mean);
                }
            }
        }
        // Mathf.Round sends exact halves to the even integer, so 80.5 becomes 80. This value only
        // picks the colour; the text below recomputes the same expression.
        int result = System.Convert.ToInt32(Mathf.Round(Mathf.Round(total + additional) / 11));
        string colorCode;
        if(result > 80)
        {
            colorCode = "green";
        }
        else if(result > 50)
        {
            colorCode = "orange";
        }
        else
        {
            colorCode = "red";
        }
        rating.text = "RATING: "+"<color="+colorCode+">"+Mathf.Round(Mathf.Round(total+additional)/11)+"</color>";
    }

    /// <summary>
    /// Loads the prefab at Formations/ plus the formation text and replaces whatever mySquad held
    /// with it. The dropdown text must match a prefab name under Resources.
    /// </summary>
    public void loadFormation()
    {
        Object formationPrefab = Resources.Load("Formations/"+dropdownTextFormation.text, typeof(GameObject)) as GameObject;
        // The fixed position becomes a local offset, because SetParent is called with
        // worldPositionStays false.
        GameObject newFormation = Instantiate(formationPrefab, new Vector3(-185, 531, 20), Quaternion.identity) as GameObject;

        // destruct children
        if (mySquad.transform.childCount != 0)
        {
            foreach (Transform child in mySquad.transform)
            {
                // Destroy takes effect at the end of the frame, so mySquad.GetChild(0) read in
                // this same frame would still return the old formation.
                GameObject.Destroy(child.gameObject);
            }
        }

        newFormation.transform.SetParent(mySquad.transform, false);
        // Renaming the clone to the formation text drops the (Clone) suffix Instantiate adds.
        newFormation.transform.name = dropdownTextFormation.text;

        setDefaultPositions(newFormation.transform);
    }

    /// <summary>
    /// Each child that has children gets the part of its name before '-' written to the Text on
    /// child 1. That is the label ClearPlayer shows again.
    /// </summary>
    private void setDefaultPositions(Transform obj)
    {
        foreach(Transform child in obj)
        {
            if (child.transform.childCount > 0)
            {
                child.transform.GetChild(1).GetComponent<Text>().text = child.name.Split('-')[0];
            }
        }
    }

    /// <summary>
    /// Returns true for an empty string and for strings made only of ' ' characters. Tabs and other
    /// whitespace count as content.
    /// </summary>
    bool ConsistsOfWhiteSpace(string s)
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
    /// Reads holdingPlayer from Player slots in hierarchy order, matching how setValues and
    /// loadSquad map columns 2 through 12 back to slots. The database is opened before the name
    /// check and closed after either branch.
    /// </summary>
    public void saveSquad()
    {
        List<string> saveThis = new List<string>();

        foreach(Transform x in mySquad.transform.GetChild(0))
        {
            if (x.tag == "Player")
            {
                saveThis.Add(x.GetComponent<LoadMyPlayerImages>().holdingPlayer);
            }
        }

        dbAccess dba = GetComponent<dbAccess>();
        dba.OpenStaticDB("savedSquads18.db");

        windowShow w = GetComponent<windowShow>();

        // For a blank or space-only name, shouldRay is set to false and only a toast is shown;
        // nothing is written.
        if (squadNameSelected.text == string.Empty || ConsistsOfWhiteSpace(squadNameSelected.text))
        {
            shouldRay = false;
            w.showToastOnUiThread("FAILED: Invalid name!", this.gameObject);
        }
        else
        {
            // Indexes 0 through 10, so the formation must have at least eleven Player-tagged
            // slots. Empty slots are saved as empty holdingPlayer values.
            int res = dba.InsertIntoSquadSave(squadNameSelected.text, dropdownTextFormation.text, saveThis[0], saveThis[1], saveThis[2],
            saveThis[3], saveThis[4], saveThis[5], saveThis[6], saveThis[7], saveThis[8], saveThis[9], saveThis[10]);
            // Only a return value of 1 closes the panel and confirms. Any other result leaves the
            // panel open with no message.
            if (res == 1)
            {
                saveSquadPanel.SetActive(false);
                shouldRay = false;
                w.showToastOnUiThread("Squad saved!", this.gameObject);
            }
        }
        dba.CloseDB();
    }

    /// <summary>
    /// While this panel is open, CheckTap ignores slot taps and Escape closes the panel first.
    /// </summary>
    public void saveSquadPre()
    {
        saveSquadPanel.SetActive(true);
    }

    public void saveSquadCancel()
    {
        saveSquadPanel.SetActive(false);
    }
}
