/*
 * Runs the player list scene. Escape or goBack plays the click sound and returns to MyPlayers,
 * while UpdateNewLocation raises PlayerPrefs maxPack by 10 and reloads ShowMyPlayers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class showMyPlayerController : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            var theMusic = GameObject.FindGameObjectWithTag("music");
            if (theMusic != null)
            {
                theMusic.GetComponent<music>().buttonClick();
            }

            SceneManager.LoadScene("MyPlayers");
        }
    }

    public void UpdateNewLocation()
    {
        int maxPack = PlayerPrefs.GetInt("maxPack");
        // A missing key reads as 0, so without ShowOrDelete.onClick having set it, the first press
        // stores 10.
        PlayerPrefs.SetInt("maxPack", maxPack + 10);
        SceneManager.LoadScene("ShowMyPlayers");
    }

    public void goBack()
    {
        var theMusic = GameObject.FindGameObjectWithTag("music");
        if (theMusic != null)
        {
            theMusic.GetComponent<music>().buttonClick();
        }

        SceneManager.LoadScene("MyPlayers");
    }
}
