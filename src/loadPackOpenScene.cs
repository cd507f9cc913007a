/*
 * Handles the main menu. Each public method is a button action that plays a click sound when a
 * music-tagged object exists, then loads a scene named by a field or a fixed name. Saved packs
 * open only when the savedPacks query returns rows; otherwise a toast is shown. The timesPlayed
 * preference is reset to 0 both before the first scene loads and whenever this menu starts, and a
 * banner ad is requested if one is not already loaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


public class loadPackOpenScene : MonoBehaviour
{
    public string packOpenScene;
    public string showPackScene;
    public string myClub;
    public GameObject UnityAdManager;
    

    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("timesPlayed", 0);
        // The ad object is found by tag and may be absent, so its use is guarded.
        UnityAdManager = GameObject.FindGameObjectWithTag("adObject");
        if (UnityAdManager)
        {
            if(!UnityAdManager.GetComponent<unityAdManager>().adLoaded)
                UnityAdManager.GetComponent<unityAdManager>().RequestBanner();
        }
    }

    /// <summary>
    /// Runs once at startup, before the first scene loads, and needs no instance of this class.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void OnBeforeSceneLoadRuntimeMethod()
    {
        Debug.Log("Before scene loaded");
        PlayerPrefs.SetInt("timesPlayed", 0);
        
    }

    public void StartOpening(){
        GameObject musicObj = GameObject.FindGameObjectWithTag("music");
        if (musicObj){
            musicObj.GetComponent<music>().buttonClick();
        }
        SceneManager.LoadScene(packOpenScene);
    }

    public void SquadBuilder(){
        GameObject musicObj = GameObject.FindGameObjectWithTag("music");
        if (musicObj){
            musicObj.GetComponent<music>().buttonClick();
        }
        SceneManager.LoadScene("SquadBuilderMain");
    }

    public void ShowSavedPacks(){
        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB("savedPacks18.db");
        System.Collections.ArrayList results = db.MultipleSelectWhere("savedPacks", "*", "packName ", "NOT ", "NULL", 0);
        // The database is closed before any scene change; only the row count is used afterwards.
        db.CloseDB();
        GameObject musicObj = GameObject.FindGameObjectWithTag("music");
        if (musicObj){
            musicObj.GetComponent<music>().buttonClick();
        }
        if (results.Count > 0)
            SceneManager.LoadScene(showPackScene);
        else
        {
            windowShow ws = GetComponent<windowShow>();
            ws.showToastOnUiThread("No saved packs!", null);
        }
    }

    public void MyClub(){
        GameObject musicObj = GameObject.FindGameObjectWithTag("music");
        if (musicObj){
            musicObj.GetComponent<music>().buttonClick();
        }
        SceneManager.LoadScene(myClub);
    }
}
