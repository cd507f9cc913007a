/*
 * Runs the pack-opening scene. Start picks the pack sprite from the "mySelectedPack" PlayerPrefs
 * value. One click plays sounds, adds confetti for a high-rated best player, animates the pack
 * away with iTween and fades in the card under selectedBestPlayer. The card's children fade in by
 * fixed child indices, with load1 to load3 mirroring three of them. Once the fade ends, the card's
 * collider is re-enabled and this pack object destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class packScript : MonoBehaviour {
    public GameObject selectedBestPlayer, buttonBack,niceLook;
    public GameObject canvas;
    private bool enabledClick;

    string packNum;

    public Sprite pack1,pack2,pack3,pack4,pack5;

    //confetti objects
    public GameObject confetti1;
    public GameObject confetti2;
    public GameObject confettiTOTY;

    public GameObject load1;
    public GameObject load2;
    public GameObject load3;

    GameObject music;

    // Use this for initialization
    void Start () {
        


        // Values "1" to "4" pick their own sprite; any other value shows pack5.
        packNum = PlayerPrefs.GetString("mySelectedPack");
        if (packNum == "1")
        {
            GetComponent<SpriteRenderer>().sprite = pack1;
        }
        else if (packNum=="2")
        {
            GetComponent<SpriteRenderer>().sprite = pack2;
        }
        else if (packNum == "3")
        {
            GetComponent<SpriteRenderer>().sprite = pack3;
        }
        else if (packNum == "4")
        {
            GetComponent<SpriteRenderer>().sprite = pack4;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = pack5;
        }

        enabledClick = true;
    }

    /// <summary>
    /// Needs a Collider on this object to receive clicks. Clearing enabledClick makes the opening
    /// run only once.
    /// </summary>
    void OnMouseDown () {
        //scale and load scene
        if(enabledClick)
        {
            music = GameObject.FindWithTag("music");
            if(music)
            {
                music.GetComponent<music>().packOpening();
            }
            enabledClick = false;
            canvas.GetComponent<loadStartScene>().canSwitch = false;
            

            // A rating of 87 or more adds confetti and the good-player sound, and a quality of "y"
            // or "x" adds the extra confetti. For example, a rating of 86 gets none of these.
            if (PlayerPrefs.GetInt("bestPlayerRating") >= 87)
            {
                confetti1.SetActive(true);
                confetti2.SetActive(true);

                if (PlayerPrefs.GetString("bestPlayerQ") == "y" || PlayerPrefs.GetString("bestPlayerQ") == "x")
                {
                    confettiTOTY.SetActive(true);
                }
                if (music)
                {
                    music.GetComponent<music>().goodPlayer();
                }
            }

            StartCoroutine(Hit());
            StartCoroutine(FadeTo(1f,0.0f));
        }

    }

    /// <summary>
    /// Disables the card's Collider during the reveal; FadeTo re-enables its BoxCollider at the
    /// end. After one second, once FadePack's 0.7-second animations are done, it hides this sprite.
    /// </summary>
    IEnumerator Hit()
    {
        selectedBestPlayer.GetComponent<Collider>().enabled = false;
        buttonBack.SetActive(false);
        niceLook.SetActive(true);
        StartCoroutine(FadePack(1f,0.0f));
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// After 0.2 s, fades in stages of about one second each. The order is the card sprite, then
    /// child 3 of its first child together with load1, then child 4's Text copied into load2, then
    /// child 5 together with load3. The final stage fades every child past index 5, where each
    /// needs a SpriteRenderer, a Text, or the "particle" tag.
    /// </summary>
    IEnumerator FadeTo(float aTime, float offset)
    {
        if (offset > 0)
            yield return new WaitForSeconds(offset / 2 + 0.2f);
        else
            yield return new WaitForSeconds(0.2f);

            for (float t = 0; t < 1f; t += Time.deltaTime)
            {
                selectedBestPlayer.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, t);
                yield return 0;
            }
        selectedBestPlayer.transform.GetChild(0).gameObject.SetActive(true);
            for (float t = 0; t < 1f; t += Time.deltaTime)
            {
                selectedBestPlayer.transform.GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, t);
                load1.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, t);
                yield return 0;
            }
            for (float t = 0; t < 1f; t += Time.deltaTime)
            {
                // The text is copied every frame so that load2 keeps matching the card during the
                // fade.
                load2.GetComponent<Text>().text = selectedBestPlayer.transform.GetChild(0).GetChild(4).GetComponent<Text>().text;
                Color temp = selectedBestPlayer.transform.GetChild(0).GetChild(4).GetComponent<Text>().color;
                temp.a = t;
                selectedBestPlayer.transform.GetChild(0).GetChild(4).GetComponent<Text>().color = temp;
                load2.GetComponent<Text>().color = temp;
                yield return 0;
            }
            for (float t = 0; t < 1f; t += Time.deltaTime)
            {
                selectedBestPlayer.transform.GetChild(0).GetChild(5).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, t);
                load3.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, t);
                yield return 0;
            }
            for (float t = 0; t < 1f; t += Time.deltaTime)
            {
                foreach(Transform child in selectedBestPlayer.transform.GetChild(0))
                {
                    if(child.transform.GetSiblingIndex() > 5)
                    {
                        if (child.GetComponent<SpriteRenderer>())
                        {
                            child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, t);
                        }
                        else if (child.tag != "particle")
                        {
                            Color temp = child.GetComponent<Text>().color;
                            temp.a = t;
                            child.GetComponent<Text>().color = temp;
                        }
                    }

                }
            yield return 0;
            }

         selectedBestPlayer.GetComponent<BoxCollider>().enabled = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// Random.Range(0, 11) yields 0 to 10, and 6 of those 11 values are at least 5. That gives
    /// roughly a 30% chance of a y RotateBy of 0.25, a 25% chance of an x RotateBy, and a 45%
    /// chance of a ScaleTo of 1. Each of these runs alongside a 0.7-second fade to alpha 0.
    /// </summary>
    IEnumerator FadePack(float aTime, float offset)
    {
        if (Random.Range(0, 11) >= 5)
        {
            if (Random.Range(0, 11) >= 5)
            {
                iTween.RotateBy(gameObject, iTween.Hash("y", 0.25f, "time", 0.7f));
            }
            else
            {
                iTween.RotateBy(gameObject, iTween.Hash("x", 0.25f, "time", 0.7f));
            }
        }
        else
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.7f));
        }

        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0f, "time", 0.7f));
        yield return 1f;
    }
}
