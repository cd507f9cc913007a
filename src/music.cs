/*
 * Keeps one audio object alive across scenes and plays its four AudioSources by index: 0
 * background music, 1 a cue delayed 1.5 seconds, 2 button click, 3 pack opening. musicOff and
 * soundOff mean off when nonzero and default to on.
 */
using UnityEngine;

public class music : MonoBehaviour
{
  private AudioSource[] sources;

  private void Awake()
  {
    GameObject[] objects = GameObject.FindGameObjectsWithTag("music");

    // A copy loaded with a later scene also finds the kept object, so it destroys itself before
    // caching sources.
    if (objects.Length>1) {
      Destroy(this.gameObject);
      return;
    }

    DontDestroyOnLoad(this.gameObject);

    sources = this.GetComponents<AudioSource>();


    if (sources[0].isActiveAndEnabled) {
        if (PlayerPrefs.GetInt("musicOff",0)!=0) {
            sources[0].Stop();
        }else {
          sources[0].Play();
        }
    }
  }

  public void backgroundMusic() {
      if (PlayerPrefs.GetInt("musicOff",0)!=0) {
          sources[0].Stop();
      }else {
        sources[0].Play();
      }
  }

  public void goodPlayer() {

      if (PlayerPrefs.GetInt("soundOff",0)==0) {
        sources[1].PlayDelayed(1.5f);
      }
  }

  public void buttonClick() {

      if (PlayerPrefs.GetInt("soundOff",0)==0) {
        sources[2].Play();
      }
  }

  public void packOpening() {
      if (PlayerPrefs.GetInt("soundOff",0)==0) {
        sources[3].Play();
      }
  }

}
