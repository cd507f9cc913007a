/*
 * Loads the packOpenScene scene from the Escape key or from the StartOpening button handler, with
 * a click sound when a music-tagged object exists, but only while canSwitch is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadStartScene : MonoBehaviour {
    public string packOpenScene; //the scene name to load to start again
    public bool canSwitch;

    void Start()
    {
        // canSwitch starts true each time this component starts.
        canSwitch = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && canSwitch)
        {
            GameObject musicControl = GameObject.FindWithTag("music");
            if (musicControl) { musicControl.GetComponent<music>().buttonClick(); }
            SceneManager.LoadScene(packOpenScene);
        }
    }

    public void StartOpening()
    {
        if (canSwitch)
        {
            GameObject musicControl = GameObject.FindWithTag("music");
            if (musicControl) { musicControl.GetComponent<music>().buttonClick(); }
            SceneManager.LoadScene(packOpenScene);
        }
    }
    
}
