/*
 * Drives the home screen. On start it restores the sound and music icons from PlayerPrefs, shows
 * the best pack number and the club name, and begins cycling the pack image with a fade. It also
 * opens either the club-name dialog on first launch or the rate panel at most once per calendar
 * day. The club-name dialog fills a league and a club dropdown from info18.db; confirming it
 * stores the name and the chosen club's id, then downloads that club's badge. Other handlers
 * toggle sound and music flags, close whichever panel is open, and open outside pages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Mono.Data.SqliteClient;
using UnityEngine.Advertisements;

public class homeButtons : MonoBehaviour
{
    public GameObject soundButton;
    public GameObject musicButton;
    
    public Sprite musicOn;
    public Sprite musicOff;
    public Sprite soundOn;
    public Sprite soundOff;


    /// <summary>
    /// Club name last read from the club dropdown in changeDialog.
    /// </summary>
    private string  valueClub;
    
    public GameObject settingsPanel;
    public GameObject ratePanel;

    public GameObject clubName;
    public GameObject clubName2;
    public GameObject playerClubObject;
    
    public GameObject dropdownLeague;
    public GameObject dropdownClub;
    public Text clubNameInput;
    
    public GameObject NamePanel;

    public Text bestPackText;
    
    /// <summary>
    /// The last character of every pack sprite's name must be a digit, because packname is read
    /// from it and parsed with int.Parse.
    /// </summary>
    public Sprite firstPack;
    public Sprite secondPack;
    public Sprite thirdPack;
    public Sprite fourthPack;
    public Sprite fifthPack;
    public GameObject pack;
    /// <summary>
    /// Highest pack number; in setPack any larger sum wraps back to firstPack.
    /// </summary>
    private int maxPack = 5;

    /// <summary>
    /// Last character of the current pack sprite's name, such as "3"; setPack adds its modification
    /// to this number.
    /// </summary>
    public string packname;
    

    void Start() {

        // Takes the number from the sprite already assigned in the scene, before the cycling
        // coroutine first calls setPack.
        packname = pack.GetComponent<Image>().sprite.name.Substring(pack.GetComponent<Image>().sprite.name.Length - 1);
        StartCoroutine(packChanger());

        
        // A missing key counts as 0, which means sound is on.
        if (PlayerPrefs.GetInt("soundOff", 0) != 0) {
            soundButton.GetComponent<Image>().sprite = soundOff;
        }
        else {
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        
        if (PlayerPrefs.GetInt("musicOff", 0) != 0) {
            musicButton.GetComponent<Image>().sprite = musicOff;
        }
        else {
            musicButton.GetComponent<Image>().sprite = musicOn;
        }
        
        bestPack();
        
        clubName.GetComponent<Text>().text = PlayerPrefs.GetString("clubName","My Club FC");
        clubName2.GetComponent<Text>().text = PlayerPrefs.GetString("clubName","My Club FC");

        // Only the weekday name is kept, such as "Monday".
        var todayDate = DateTime.Now.DayOfWeek.ToString();

        // First launch with the default name forces the name dialog and sets newClub so it is not
        // forced again. Otherwise the rate panel opens when the stored weekday differs from
        // today's, and never on the same start as the name dialog.
        if (PlayerPrefs.GetInt("newClub",0) == 0 && PlayerPrefs.GetString("clubName","My Club FC") == "My Club FC") {
            showChangeNameDialog();
            PlayerPrefs.SetInt("newClub",1);
        }
        else if (PlayerPrefs.GetString("PromoStuff") != todayDate) {
            ratePanel.SetActive(true);
            PlayerPrefs.SetString("PromoStuff",todayDate);
        }

        // Downloads the badge for the stored ClubImg id, which defaults to 1.
        StartCoroutine(LoadClubImage());
    }

    /// <summary>
    /// Picks the sprite for packname plus modification: 1 or anything above maxPack gives the
    /// first, 2 to 4 give the matching sprite, and 5 or any sum of zero or less gives the fifth.
    /// For example, "5" plus 1 is 6, which wraps to the first; packname is then re-read from the
    /// new sprite.
    /// </summary>
    public void setPack(int modification) {
        if(int.Parse(packname) + modification == 1 || int.Parse(packname) + modification > maxPack)
            pack.GetComponent<Image>().sprite = firstPack;
        else if (int.Parse(packname) + modification == 2)
            pack.GetComponent<Image>().sprite = secondPack;
        else if (int.Parse(packname) + modification == 3)
            pack.GetComponent<Image>().sprite = thirdPack;
        else if (int.Parse(packname) + modification == 4)
            pack.GetComponent<Image>().sprite = fourthPack;
        else
            pack.GetComponent<Image>().sprite = fifthPack;
        
        
        packname = pack.GetComponent<Image>().sprite.name.Substring(pack.GetComponent<Image>().sprite.name.Length - 1);
    }
    
    /// <summary>
    /// t adds up frame time; each time it reaches 3 seconds a fade starts and t restarts from 0.
    /// The loop ends only if a single frame pushes t from below 3 to 3.5 or more.
    /// </summary>
    private IEnumerator packChanger() {
        for (float t = 0f; t < 3.5f;) {
            if (t >= 3f) {
               StartCoroutine(faderPack());
               t = 0f;
            }   
            
            yield return null;
            t += Time.deltaTime%60;
        }
    }
    
    /// <summary>
    /// Fades the pack's alpha from 1 to 0, switches to the next pack with setPack(1), then fades
    /// back to 1. At 1.3 alpha per second each half takes about 0.77 s, so a cycle of about 1.5 s
    /// ends before the next three-second mark.
    /// </summary>
    private IEnumerator faderPack() {
        for (float tt = 1f; tt > 0f;) {
            pack.GetComponent<Image>().color = new Color(1,1,1,tt);
            yield return null;
            tt -= Time.deltaTime*1.3f;
        }

        setPack(1);
        for (float tt = 0f; tt < 1f;) {
            pack.GetComponent<Image>().color = new Color(1,1,1,tt);
            yield return null;
            tt += Time.deltaTime*1.3f;
        }
    }

    /// <summary>
    /// Shows the largest number found from the eighth character onward of each saved pack entry, or
    /// 0 when there are none. Every entry needs digits after its first seven characters, since
    /// int.Parse reads that remainder; an entry whose eighth character onward is "42" yields 42.
    /// </summary>
    public void bestPack() {
        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB("savedPacks18.db");
        ArrayList packList = db.MultipleSelectWhere("savedPacks", "*", "packName " ,"NOT ", "NULL", 7);
        int maxPackNumber = 0;
        
        if (packList.Count > 0) {
            for (int i = 0; i < packList.Count; i++) {
                if (int.Parse(((string) packList[i]).Substring(7)) > maxPackNumber)
                    maxPackNumber = int.Parse(((string) packList[i]).Substring(7));
            }
        }

        bestPackText.text = "BEST PACK: " + maxPackNumber;
        db.CloseDB();
    }

    public void updateClubName() {
        var setName = PlayerPrefs.GetString("clubName","My Club FC");
        clubName.GetComponent<Text>().text = setName;
        clubName2.GetComponent<Text>().text = setName;
    }

    /// <summary>
    /// True when every character is a plain space, and also for an empty string; tabs and other
    /// whitespace count as content.
    /// </summary>
    public bool ConsistsOfWhiteSpace(string s) {
        foreach (var c in s) {
            if (c != ' ') return false;
        }
        return true;
    }

    public void rateGame() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.packopener19"); 
    }

    public void changeDialog() {
        // The name is saved only when it is not empty and not all spaces; the club badge below is
        // updated either way.
        if (clubNameInput.text != string.Empty && !ConsistsOfWhiteSpace(clubNameInput.text)) {
            PlayerPrefs.SetString("clubName", clubNameInput.text); 
            updateClubName();
        }

        dbAccess db = GetComponent<dbAccess>();
        db.OpenDB("info18.db");
        List<Dropdown.OptionData> listToClub = dropdownClub.GetComponent<Dropdown>().options;
        valueClub = listToClub[dropdownClub.GetComponent<Dropdown>().value].text;
        // The first column of the first CLUBS row with this name is stored as ClubImg for
        // LoadClubImage; int.Parse needs that column to be numeric.
        if (valueClub != string.Empty) {
            ArrayList clubL = db.SingleSelectWhere("CLUBS", "*", "NAME", " = '", valueClub.Replace("'", "''")+"'");
            string[] titleArrayClub = (string[])clubL[0];
            PlayerPrefs.SetInt("ClubImg",int.Parse(titleArrayClub[0]));        
        }
        
        db.CloseDB();
        
        var musicObject = GameObject.FindWithTag("music");
        if (musicObject) {
            musicObject.GetComponent<music>().buttonClick();
        }
        
        // The panel is hidden before the badge download starts on this component.
        NamePanel.SetActive(false);
        StartCoroutine(LoadClubImage());
    }

    /// <summary>
    /// Restores the club-name labels from PlayerPrefs, then closes only the first open panel in the
    /// order name dialog, settings, rate panel.
    /// </summary>
    public void noDialog() {
        updateClubName();
        var musicObject = GameObject.FindWithTag("music");
        if (musicObject) {
            musicObject.GetComponent<music>().buttonClick();
        }
        if (NamePanel.activeInHierarchy) {
            NamePanel.SetActive(false);
        } else if(settingsPanel.activeInHierarchy) {
            settingsPanel.SetActive(false);
        }else if (ratePanel.activeInHierarchy) {
            ratePanel.SetActive(false);
        }
    }

    public void settingsShow() {
        settingsPanel.SetActive(true);
    }
    
    /// <summary>
    /// Refills both dropdowns; addLeagues resets the league choice to index 0, so addClubs then
    /// lists the clubs of Premier League.
    /// </summary>
    public void showChangeNameDialog() {
        NamePanel.SetActive(true);
        var musicObject = GameObject.FindWithTag("music");
        if (musicObject) {
            musicObject.GetComponent<music>().buttonClick();
        }
        addLeagues();
        addClubs();
    }
    
    /// <summary>
    /// Replaces the league options with LEAGUES rows whose ID is not NONE and selects the first; an
    /// empty result keeps the old options. RefreshShownValue updates the caption after the option
    /// list has been edited directly.
    /// </summary>
    private void addLeagues()
    {
        //info_18 - LEAGUES
        dbAccess db = GetComponent<dbAccess>();
        db.OpenDB("info18.db");
        ArrayList leagueList = db.MultipleSelectWhere("LEAGUES", "*", "ID", " != '", "NONE'", 1);
        if (leagueList.Count > 0)
        {
            dropdownLeague.GetComponent<Dropdown>().options.Clear();
            for (int i = 0; i < leagueList.Count; i++)
            {
                dropdownLeague.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string) leagueList[i]));
            }
        }

        db.CloseDB();

        dropdownLeague.GetComponent<Dropdown>().value = 0;
        dropdownLeague.GetComponent<Dropdown>().RefreshShownValue();
    }
    
    /// <summary>
    /// Lists the clubs of the selected league: its name is looked up to an id, CLUBS rows with that
    /// LEAGUEID fill the club dropdown, and the first club is selected. Index 0 counts as no
    /// choice, and an empty result keeps the previous club options.
    /// </summary>
    public void addClubs()
    {
        if (dropdownLeague.GetComponent<Dropdown>().value != 0) {
            List<Dropdown.OptionData> listToLeague = dropdownLeague.GetComponent<Dropdown>().options;
            string valueLeague = listToLeague[dropdownLeague.GetComponent<Dropdown>().value].text;

            //info_18
            dbAccess db = GetComponent<dbAccess>();
            db.OpenDB("info18.db");
            ArrayList leagueL = db.SingleSelectWhere("LEAGUES", "*", "NAME", " = '", valueLeague.Replace("'", "''")+"'");
            string[] titleArrayLeague = (string[])leagueL[0];
            string leagueId = titleArrayLeague[0];

            ArrayList clubList = db.MultipleSelectWhere("CLUBS", "*", "LEAGUEID", " = '", leagueId+"'", 2);
            if (clubList.Count > 0) {
                dropdownClub.GetComponent<Dropdown>().options.Clear();
                for (int i = 0; i < clubList.Count; i++) {
                    dropdownClub.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string) clubList[i]));
                }
            }

            db.CloseDB();

            dropdownClub.GetComponent<Dropdown>().value = 0;
            dropdownClub.GetComponent<Dropdown>().RefreshShownValue();
            
        }
        else {
            List<Dropdown.OptionData> listToLeague = dropdownLeague.GetComponent<Dropdown>().options;
            string valueLeague = listToLeague[dropdownLeague.GetComponent<Dropdown>().value].text;

            //info_18
            dbAccess db = GetComponent<dbAccess>();
            db.OpenDB("info18.db");
            // Index 0 always resolves to the league named Premier League, whatever text option 0
            // shows.
            ArrayList leagueL = db.SingleSelectWhere("LEAGUES", "*", "NAME", " = '", "Premier League"+"'");
            string[] titleArrayLeague = (string[])leagueL[0];
            string leagueId = titleArrayLeague[0];

            ArrayList clubList = db.MultipleSelectWhere("CLUBS", "*", "LEAGUEID", " = '", leagueId+"'", 2);
            if (clubList.Count > 0) {
                dropdownClub.GetComponent<Dropdown>().options.Clear();
                for (int i = 0; i < clubList.Count; i++) {
                    dropdownClub.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData((string) clubList[i]));
                }
            }

            db.CloseDB();

            dropdownClub.GetComponent<Dropdown>().value = 0;
            dropdownClub.GetComponent<Dropdown>().RefreshShownValue();
        }
    }

    public void privacy() {
        Application.OpenURL("https://www.examplestudio.example/privacy-policy.html");
        
    }

    public void facebook() {
        Application.OpenURL("https://www.facebook.com/ExampleStudioOfficial/");
    }
    
    public void twitter() {
        Application.OpenURL("https://twitter.com/examplestudioofficial");
    }
    
    public void instagram() {
        Application.OpenURL("https://www.instagram.com/example_studio/");
    }

    /// <summary>
    /// Flips the stored soundOff flag between 0 and 1 and swaps the icon to match; nothing is
    /// played or stopped here.
    /// </summary>
    public void soundToggle() {
        if (PlayerPrefs.GetInt("soundOff", 0) != 0) {
            PlayerPrefs.SetInt("soundOff", 0);
            soundButton.GetComponent<Image>().sprite = soundOn;

        }
        else {
            PlayerPrefs.SetInt("soundOff", 1);
            soundButton.GetComponent<Image>().sprite = soundOff;
        }
    }
    
    /// <summary>
    /// The new musicOff value is written before backgroundMusic is called in either branch, so the
    /// flag is already updated when it runs.
    /// </summary>
    public void musicToggle() {
        GameObject musicObject = GameObject.FindGameObjectWithTag("music");
        if (PlayerPrefs.GetInt("musicOff", 0) != 0) {
            PlayerPrefs.SetInt("musicOff", 0);
            musicButton.GetComponent<Image>().sprite = musicOn;
            if (musicObject) {
                musicObject.GetComponent<music>().backgroundMusic();
            }

        }
        else {
            PlayerPrefs.SetInt("musicOff", 1);
            musicButton.GetComponent<Image>().sprite = musicOff;
            if (musicObject) {
                musicObject.GetComponent<music>().backgroundMusic();
            }
        }
    }

    /// <summary>
    /// Downloads the badge for the stored ClubImg id and, only when the request reports no error,
    /// wraps the whole texture in a centre-pivoted sprite; on error the current sprite stays.
    /// </summary>
    IEnumerator LoadClubImage()
    {
        WWW imgLink = new WWW("https://cdn.futbin.com/content/fifa18/img/clubs/" + PlayerPrefs.GetInt("ClubImg",1) + ".png");
        yield return imgLink;
            
        if (string.IsNullOrEmpty(imgLink.error))
        {
            Sprite SpriteImgLink =
                Sprite.Create(imgLink.texture, new Rect(0, 0, imgLink.texture.width, imgLink.texture.height),
                    new Vector2(0.5f, 0.5f));
            playerClubObject.GetComponent<Image>().sprite = SpriteImgLink;              
        }
    }
}
