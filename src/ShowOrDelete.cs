/*
 * Handles the buttons of a list of saved packs and squads. An item's showPanel opens a
 * confirmation panel and copies the item's label into the Canvas's instance of this component. The
 * load and delete actions on that instance then read the label from selectedPackObject. Loading
 * stores the label in PlayerPrefs for the next scene, while deleting removes the row from its
 * local database and picks the next scene by whether any rows remain. Every action first plays the
 * click sound when an object tagged music exists.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class ShowOrDelete : MonoBehaviour
{
    public string packOpenScene;
    public string homeScene;
    public GameObject myGameObject;
    public GameObject toHide;
    public GameObject Canvas;
    /// <summary>
    /// Label of the chosen list item; showPanel fills it on the Canvas's instance, so the actions
    /// below see it only when they run on that same instance.
    /// </summary>
    public string selectedPackObject;

    public void showPanel()
    {
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        myGameObject.SetActive(true);
        if (toHide != null)
        {
            toHide.SetActive(false);
        }
        // The label comes from the first Text found on this object or its active children, so the
        // item's name text must come before any other Text in its hierarchy.
        Canvas.GetComponent<ShowOrDelete>().selectedPackObject = GetComponentInChildren<Text>().text;
    }

    public void showPack()
    {

        windowShow showToast = GetComponent<windowShow>();
        PlayerPrefs.SetString("choosenPack", selectedPackObject);
        showToast.showToastOnUiThread("Pack Loaded!", null);

        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        SceneManager.LoadScene("LoadSavedPack");
    }

    public void showSquad()
    {
        PlayerPrefs.SetString("choosenSquad", selectedPackObject);
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        SceneManager.LoadScene("CreateSquad");
    }

    public void deletePack()
    {
        windowShow showToast = GetComponent<windowShow>();
        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB("savedPacks18.db");
        db.DeleteRowSavedPack(selectedPackObject);
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        // Rows still present after the delete; zero sends the player to StartScene instead of back
        // to the list.
        System.Collections.ArrayList result = db.MultipleSelectWhere("savedPacks", "*", "packName ", "NOT ", "NULL", 0);
        db.CloseDB();
        if (result.Count == 0)
        {
            // LoadScene only takes effect in the next frame, so the toasts after it still run.
            SceneManager.LoadScene("StartScene");
            showToast.showToastOnUiThread("No more saved packs found!", null);
        }
        else
        {
            SceneManager.LoadScene("ShowPacks");
        }
        showToast.showToastOnUiThread("Pack Deleted!", null);
    }

    public void deleteSquad()
    {
        windowShow showToast = GetComponent<windowShow>();
        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB("savedSquads18.db");
        db.DeleteRowSavedSquad(selectedPackObject);
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        System.Collections.ArrayList result = db.MultipleSelectWhere("savedSquads", "*", "squadName ", "NOT ", "NULL", 0);
        db.CloseDB();
        // Both branches load the same scene; only the extra toast differs.
        if (result.Count == 0)
        {
            showToast.showToastOnUiThread("No more saved squads found!", null);
            SceneManager.LoadScene("SquadBuilderMain");
        }
        else
        {
            SceneManager.LoadScene("SquadBuilderMain");
        }
        showToast.showToastOnUiThread("Squad Deleted!", null);
    }

    public void closePanel()
    {
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        if (myGameObject != null)
        {
            myGameObject.SetActive(false);
        }
        if (toHide != null)
        {
            toHide.SetActive(true);
        }
    }

    public void backButton()
    {
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        // Unlike Escape in Update, this loads homeScene without checking that it is empty.
        SceneManager.LoadScene(homeScene);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // An empty homeScene turns Escape off for this instance.
            if (homeScene != string.Empty)
            {
                GameObject mahMusic = GameObject.FindWithTag("music");
                if (mahMusic != null)
                {
                    mahMusic.GetComponent<music>().buttonClick();
                }
                SceneManager.LoadScene(homeScene);
            }
        }
    }

    public void onClick()
    {
        PlayerPrefs.SetString("mySelectedPlayers", this.name);
        // The second child must carry a Text; its text is stored as mySelectedPercent.
        PlayerPrefs.SetString("mySelectedPercent", this.transform.GetChild(1).GetComponent<Text>().text);
        // maxPack restarts at 10 on every entry; showMyPlayerController.UpdateNewLocation adds 10
        // per press, giving 20, then 30.
        PlayerPrefs.SetInt("maxPack", 10);
        GameObject mahMusic = GameObject.FindWithTag("music");
        if (mahMusic != null)
        {
            mahMusic.GetComponent<music>().buttonClick();
        }
        SceneManager.LoadScene("ShowMyPlayers");
    }
}
