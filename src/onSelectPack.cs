/*
 * Runs the pack-selection screen. The user steps through five packs with arrow buttons or
 * horizontal swipes; tapping a pack stores its number in PlayerPrefs under "mySelectedPack" and
 * animates into the "PackOpener" scene. The current pack number is the last character of this
 * object's sprite name, held in packname, and setPack, checkArrows and onPackTouch all read it.
 * Pack "5" is limited through the PlayerPrefs keys PackDay, PackNumOpen and PackYear, and it plays
 * a rewarded video ad first. While the ad is loading, the panel object is visible, and that blocks
 * further swipes and taps. Start must run before any input so that sh and packname are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;

public class onSelectPack : MonoBehaviour {

    //GameObjects
    public GameObject pack;
    public GameObject canvas;
    public GameObject arrowLeft;
    public GameObject arrowRight;
    public GameObject panel;
    public GameObject par1;
    public GameObject par2;

    public Text t1;
    public Text t2;
    public Text t3;
    /// <summary>
    /// Sprites for packs 1 to 5. setPack picks one from the pack number reached after a step.
    /// </summary>
    public Sprite firstPack,secondPack,thirdPack,fourthPack,fifthPack;

    //vars
    int maxPack=5;
    /// <summary>
    /// Gates arrow steps and pack taps. OpenSelectedPack sets it false so that a second tap cannot
    /// restart the transition. It is public, so its initial value is serialized with the scene.
    /// </summary>
    public bool enabledClick;
    /// <summary>
    /// The current pack as a one-character string from "1" to "5". setPack and checkArrows call
    /// int.Parse on it, so the sprite name must end in a digit.
    /// </summary>
    string packname;

    //vars for swipe
    float fingerStartTime = 0.0f;
    Vector2 fingerStartPos = Vector2.zero;
    bool isSwipe= false;
    float timer;
    /// <summary>
    /// A touch counts as a swipe only if it ends within maxSwipeTime (0.5 s) and travels more than
    /// minSwipeDist (50 pixels). For example, a 30-pixel drag is handled as a tap.
    /// </summary>
    float minSwipeDist = 50.0f;
    float maxSwipeTime = 0.5f;

    windowShow sh;
    /// <summary>
    /// Holds the collider found under the finger at TouchPhase.Began. It is kept across frames so
    /// that the Ended phase and onPackTouch can check that the gesture started on an object tagged
    /// "Pack".
    /// </summary>
    RaycastHit2D hit;

    void Start()
    {
        // sh shows the toast messages, so a windowShow component must sit on this same GameObject.
        sh = GetComponent<windowShow>();

        // For a sprite whose name ends in 3, packname becomes "3".
        packname=GetComponent<SpriteRenderer>().sprite.name.Substring(GetComponent<SpriteRenderer>().sprite.name.Length-1);

        // Sets the arrows and the first-child indicator for the starting pack.
        checkArrows();

        // The announcement is shown once, because the flag is stored right after the first toast.
        if (PlayerPrefs.GetInt("NewPacksAnnounced3",0) == 0)
        {
            sh.showToastOnUiThread("TOTS players added, good luck collecting them all!!!");
            PlayerPrefs.SetInt("NewPacksAnnounced3", 1);
        }

    }
	
	void Update ()
    {
        //swipe 
        timer += Time.deltaTime;
        // Only single-finger input is handled; two or more simultaneous touches are ignored
        // completely.
        if (Input.touchCount > 0 && Input.touchCount < 2)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;
                        // A raycast with a zero direction returns whichever 2D collider lies at
                        // that world point, if any.
                        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);

                        break;
                    case TouchPhase.Canceled:
                        isSwipe = false;
                        break;

                    case TouchPhase.Ended:
                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        // A swipe requires all of these at once: the touch started on a Pack, no
                        // panel is showing, and the gesture was quick and long enough. Any other
                        // ending touch falls through to onPackTouch, which repeats the hit and
                        // panel checks on its own.
                        if(isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist && hit.collider && hit.collider.tag == "Pack" && !panel.activeInHierarchy)
                        {
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;


                            // Only mostly horizontal movement sets swipeType. For example, a
                            // direction of (80, 20) gives (1, 0), while (20, 80) leaves it at zero
                            // and is treated as a tap.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                // the swipe is horizontal:
                                swipeType = Vector2.right * Mathf.Sign(direction.x);

                            }

                            if (swipeType.x != 0.0f)
                            {
                                // A finger moving right, giving positive x, calls
                                // arrowLeftFunction and steps to the previous pack.
                                if (swipeType.x > 0.0f)
                                {
                                    // swipe left
                                    arrowLeftFunction();
                                }
                                else
                                {
                                    // swipe right
                                    arrowRightFunction();
                                }
                            }
                            else
                            {
                                onPackTouch();
                            }

                        }
                        else
                        {
                            onPackTouch();
                        }
                        break;
                }

            }
        }//swipe end

    }

    /// <summary>
    /// Handles a tap on the pack. Packs 1 to 4 open immediately. Pack 5 first checks its daily
    /// limit and then goes through the ad, whose result callback opens the pack.
    /// </summary>
    public void onPackTouch()
    {

        if (enabledClick && hit.collider && hit.collider.tag == "Pack" && !panel.activeInHierarchy)
        {
            if (packname == "5")
            {
                // When the current year is later than the stored PackYear, the counter is reset,
                // so day-of-year values left over from the previous year cannot block. Otherwise
                // the tap is refused when today is not past PackDay and PackNumOpen is above 2;
                // for example, a count of 3 on the same day is refused.
                if (System.DateTime.Now.Year > PlayerPrefs.GetInt("PackYear", 0))
                {
                    PlayerPrefs.SetInt("PackNumOpen", 0);
                    Debug.Log("New Year!");
                }
                else if (System.DateTime.Now.DayOfYear<=PlayerPrefs.GetInt("PackDay",0) && PlayerPrefs.GetInt("PackNumOpen",0)>2)
                {
                    sh.showToastOnUiThread("This Pack is available three times per day!\nYou will be able to open it tommorow.");
                    return;
                }
            }
            if (packname == "5")
            {
                // On any day later than PackDay, the counter starts over before the ad is shown.
                if (System.DateTime.Now.DayOfYear > PlayerPrefs.GetInt("PackDay", 0))
                {
                    PlayerPrefs.SetInt("PackNumOpen", 0);
                }

                ShowRewardAd();
            }
            else
            {
                OpenSelectedPack();
            }
        }
    }

    private void ShowRewardAd()
    {
        // HandleShowResult runs when the ad closes, and it decides whether the pack opens.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        // The panel stays visible while waiting and blocks swipes and taps, through the checks in
        // Update and onPackTouch.
        // The coroutine and HandleShowResult both hide it again.
        panel.SetActive(true);
        StartCoroutine(WaitUntilAdIsLoaded(options));
    }

    /// <summary>
    /// Polls for the "rewardedVideo" placement for up to 11 seconds, ignoring the first 2 seconds.
    /// Once it is ready, the ad is shown a single time and the loop exits. If the time runs out
    /// first, a failure toast appears instead. In both cases the panel is hidden when the coroutine
    /// ends, one frame after Show is called on success.
    /// </summary>
    IEnumerator WaitUntilAdIsLoaded(ShowOptions options)
    {
        float timeout = 11f;
        float time = 0f;
        bool isShown=false;

        while (time < timeout)
        {
            if (time > 2f)
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    isShown = true;
                    Advertisement.Show("rewardedVideo", options);
                    yield return null;
                }
                if(isShown)
                {
                    break;
                }
            }
            yield return null;
            time += Time.deltaTime % 60;
        }

        if (!isShown)
        {
            sh.showToastOnUiThread("Loading of ad failed!!!\nCheck your internet connection or try opening this pack a bit later.");
            yield return null;
        }

        panel.SetActive(false);
    }

    /// <summary>
    /// Finished and Skipped both open the pack, while Failed only shows a toast. Every result hides
    /// the panel.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            OpenSelectedPack();
        }
        else if (result == ShowResult.Skipped)
        {
            OpenSelectedPack();
        }
        else if (result == ShowResult.Failed)
        {
            sh.showToastOnUiThread("Video failed to show, make sure you have stabile internet network!");
        }

        panel.SetActive(false);
    }

    /// <summary>
    /// Starts the move into the opening scene. It blocks further taps and the canvas's scene
    /// switching, and it stores packname for the next scene to read. ScaleGameObjectAnim performs
    /// the actual scene load once the pack has grown.
    /// </summary>
    public void OpenSelectedPack()
    { 
            //scale and load scene
            enabledClick = false;
            canvas.GetComponent<loadStartScene>().canSwitch = false;
            PlayerPrefs.SetString("mySelectedPack", packname);

            //animate 
            StartCoroutine(CenterGameObjectAnim(pack, 0.2f));
            StartCoroutine(ScaleGameObjectAnim(pack, 0.2f));
            // With an offset of zero, each fade starts at once. FadeTo destroys the three texts
            // and both arrows when it finishes.
            StartCoroutine(FadeTo(null, t1,0f, 0f));
            StartCoroutine(FadeTo(null, t2, 0f, 0f));
            StartCoroutine(FadeTo(null, t3, 0f, 0f));

            StartCoroutine(FadeTo(arrowLeft,null,0f, 0f));
            StartCoroutine(FadeTo(arrowRight, null, 0f, 0f));
    }

    /// <summary>
    /// Steps to the previous pack and plays a click on the object tagged "music", if one exists.
    /// Swipes reach this method even when the left arrow is hidden; on pack 1, setPack receives a
    /// sum of 0 and shows pack 5.
    /// </summary>
    public void arrowLeftFunction()
    {
        if (enabledClick)
        {
            //play sound
            GameObject music = GameObject.FindGameObjectWithTag("music");
            if (music)
            {
                music.GetComponent<music>().buttonClick();
            }
            //change packname
            setPack(-1);
            checkArrows();
        }
    }

    public void arrowRightFunction()
    {
        if (enabledClick)
        {

            //play sound
            GameObject music = GameObject.FindGameObjectWithTag("music");
            if (music)
            {
                music.GetComponent<music>().buttonClick();
            }

            //changeSprite
            setPack(1);
            checkArrows();
        }
    }

    /// <summary>
    /// Shows the title, description and sprite for pack packname + modification. Any sum outside 1
    /// to 4, including 0 or 6, takes the pack 5 branch; for example, packname "2" with -1 shows
    /// pack 1. Afterwards packname is re-read from this GameObject's sprite, so pack must be the
    /// object carrying this script for the number to change.
    /// </summary>
    public void setPack(int modification)
    {
        // Hides the pack-2 extras first, so that only the pack 2 branch can show them again.
        if(par1.activeInHierarchy==true)
        {
            par1.SetActive(false);
            par2.SetActive(false);
        }

        if (int.Parse(packname)+ modification == 1)
        {
            t1.GetComponent<Text>().text ="Regular pack";
            t2.GetComponent<Text>().text = "Default odds for all player versions!";
            pack.GetComponent<SpriteRenderer>().sprite = firstPack;
        }
        else if (int.Parse(packname) + modification == 2)
        {
            par1.SetActive(true);
            par2.SetActive(true);
            t1.GetComponent<Text>().text = "TOTS Pack";
            t2.GetComponent<Text>().text = "Best chances for getting TOTS player!";
            pack.GetComponent<SpriteRenderer>().sprite = secondPack;
        }
        else if (int.Parse(packname) + modification == 3)
        {
            t1.GetComponent<Text>().text = "TOTW Pack";
            t2.GetComponent<Text>().text = "Better odds for Inform players!\nWorse odds for Icon players!";
            pack.GetComponent<SpriteRenderer>().sprite = thirdPack;
        }
        else if (int.Parse(packname) + modification == 4)
        {
            t1.GetComponent<Text>().text = "ICON Pack";
            t2.GetComponent<Text>().text = "Better odds for Icon players!\nWorse odds for Inform players!";
            pack.GetComponent<SpriteRenderer>().sprite = fourthPack;
        }
        else
        {
            t1.GetComponent<Text>().text = "RALNEZA Pack";
            t2.GetComponent<Text>().text = "Better odds for ALL special players!\nAvailable 3 times per day after watching video ad!";
            pack.GetComponent<SpriteRenderer>().sprite = fifthPack;
        }

        packname = GetComponent<SpriteRenderer>().sprite.name.Substring(GetComponent<SpriteRenderer>().sprite.name.Length - 1);
        
    }

    /// <summary>
    /// Hides the right arrow at maxPack (5) and the left arrow at 1, and shows both otherwise. The
    /// first child of this object is shown only for pack 5 when today's limit is used up, using the
    /// same test as onPackTouch. Every other case hides it.
    /// </summary>
    public void checkArrows()
    {
        if (int.Parse(packname) != maxPack)
        {
            arrowRight.SetActive(true);
        }
        else
        {
            arrowRight.SetActive(false);
        }

        if (int.Parse(packname) != 1)
        {
            arrowLeft.SetActive(true);
        }
        else
        {
            arrowLeft.SetActive(false);
        }



        if (packname == "5")
        {
            if (System.DateTime.Now.DayOfYear <= PlayerPrefs.GetInt("PackDay", 0) && PlayerPrefs.GetInt("PackNumOpen", 0) > 2)
            {
                transform.GetChild(0).gameObject.SetActive(true);
                return;
            }
        }

        if (packname == "5")
        {
            if (System.DateTime.Now.Year > PlayerPrefs.GetInt("PackYear", 0))
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Fades a SpriteRenderer object (or an Image when no SpriteRenderer exists), or else a Text,
    /// from alpha 1 to 0 over about one second of frame time, then destroys it. The object case
    /// waits about another second after fading before it destroys. A positive offset delays the
    /// start by offset/2 + 0.2 seconds.
    /// </summary>
    IEnumerator FadeTo(GameObject myObj, Text myText, float aTime, float offset)
    {
        if (offset > 0)
            yield return new WaitForSeconds(offset / 2 + 0.2f);
        if (myObj)
        {
            for (float t = 1; t > 0; t -= Time.deltaTime)
            {
                if (myObj.GetComponent<SpriteRenderer>())
                {
                    myObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, t);
                }
                else
                {
                    myObj.GetComponent<Image>().color = new Color(1, 1, 1, t);
                }

                yield return 0;
            }
            for (float t = 1; t > 0; t -= Time.deltaTime)
            {
                yield return 0;
            }
            Destroy(myObj.gameObject);
        }
        else if (myText)
        {
            for (float t = 1; t > 0; t -= Time.deltaTime)
            {
                Color temp = myText.GetComponent<Text>().color;
                temp.a = t;
                myText.GetComponent<Text>().color = temp;
                yield return 0;
            }
            Destroy(myText.gameObject);
        }


    }

    /// <summary>
    /// While the world y scale is below 0.8, grows x and y by t/100 each frame; it then waits 0.1 s
    /// and loads PackOpener. Because t is divided by 1.12 each step and then increased by
    /// deltaTime, it settles near 0.14 at 60 fps, adding about 0.0014 per frame. The loop condition
    /// t &lt; 0.8 therefore stays true, and the scene load is what ends the animation.
    /// </summary>
    IEnumerator ScaleGameObjectAnim(GameObject myObj, float offset)
    {
        if (offset > 0)
            yield return new WaitForSeconds(offset / 2 + 0.1f);
        for (float t = 0.7f; t < 0.8; t += Time.deltaTime)
        {
            t = t / 1.12f;
            if (myObj.transform.lossyScale.y < 0.8)
            {
                if (myObj.transform.lossyScale.y < 0.8)
                {

                    myObj.transform.localScale += new Vector3(t / 100, t / 100, 0);

                    yield return 0;
                    continue;
                }
            }
            yield return new WaitForSeconds(0.1f);
            SceneManager.LoadScene("PackOpener");
        }

    }

    /// <summary>
    /// Moves the object to x = 0, z = 0 and toward y = -0.7, at 2 units per second, from above or
    /// from below. An offset of 0.2 delays the start by 0.3 s. The last frame leaves y just short
    /// of -0.7.
    /// </summary>
    IEnumerator CenterGameObjectAnim(GameObject myObj, float offset)
    {
        if (offset > 0)
            yield return new WaitForSeconds(offset / 2 + 0.2f);

        if (myObj.transform.position.y > -0.7)
        {
            for (float t = myObj.transform.position.y; t > -0.7f; t -= Time.deltaTime * 2)
            {
                if (myObj.transform.position.x > -0.7)
                {
                    Vector3 temp = new Vector3(0f, t, 0f);
                    myObj.transform.position = temp;
                    yield return 0;
                }
                else
                {
                    yield return 0;
                    break;
                }
            }
        }
        else
        {
            for (float t = myObj.transform.position.y; t < -0.7f; t += Time.deltaTime * 2)
            {
                if (myObj.transform.position.y < -0.7)
                {
                    Vector3 temp = new Vector3(0f, t, 0f);
                    myObj.transform.position = temp;
                    yield return 0;
                }
                else
                {
                    yield return 0;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Tests the z component of myObj's rotation quaternion, which is not an angle, and steps it
    /// toward zero by deltaTime/12 per frame. Each step applies t * 100 degrees as the Euler z of
    /// this GameObject's own transform.
    /// </summary>
    IEnumerator RotateGameObjectAnim(GameObject myObj, float offset)
    {
        if (offset > 0)
            yield return new WaitForSeconds(offset / 2 + 0.2f);
        else
            yield return new WaitForSeconds(0.2f);

        //first rotate
        if (myObj.transform.rotation.z > 0)
        {
            for (float t = myObj.transform.rotation.z; t > 0f; t -= Time.deltaTime / 12)
            {
                if (myObj.transform.rotation.z > 0)
                {
                    Vector3 tempRot = new Vector3();

                    tempRot.z = t * 100;

                    transform.rotation = Quaternion.Euler(tempRot);

                    yield return 0;
                }
                else
                {
                    yield return 0;
                    break;
                }
            }
        }
        else
        {
            for (float t = myObj.transform.rotation.z; t < 0f; t += Time.deltaTime / 12)
            {
                if (myObj.transform.rotation.z < 0)
                {
                    Vector3 tempRot = new Vector3();

                    tempRot.z = t * 100;

                    transform.rotation = Quaternion.Euler(tempRot);

                    yield return 0;
                }
                else
                {
                    yield return 0;
                    break;
                }
            }
        }
    }

}
