/*
 * Fetches three images, for a player, a nation and a club, from URLs set on the component and
 * shows each on its own sprite object. Each coroutine waits on its own WWW download. Only when the
 * error text is empty does it build a sprite from the whole texture and assign it, so a failed
 * download leaves the old sprite in place. Start runs all three once, and startLoadingForced runs
 * them again after the URLs change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadMyPlayerImages : MonoBehaviour
{
    public GameObject playerImageObject;
    public GameObject playerNationObject;
    public GameObject playerClubObject;
    public string playerImageUrl;
    public string playerNationUrl;
    public string playerClubUrl;
    public string holdingPlayer = "None";
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadPlayerImage());
        StartCoroutine(LoadNationImage());
        StartCoroutine(LoadClubImage());
    }

    /// <summary>
    /// Stops the downloads in flight and restarts all three, so new URLs set after Start take effect
    /// and an older download cannot finish last.
    /// </summary>
    public void startLoadingForced()
    {
        StopAllCoroutines();
        StartCoroutine(LoadPlayerImage());
        StartCoroutine(LoadNationImage());
        StartCoroutine(LoadClubImage());
    }

    IEnumerator LoadPlayerImage()
    {
        // Yielding the WWW suspends the coroutine until the download finishes, so the texture is
        // ready on the next line.
        WWW imgLink = new WWW(playerImageUrl);
        yield return imgLink;
        if (string.IsNullOrEmpty(imgLink.error))
        {
            // The rect covers the full texture, and the pivot 0.5, 0.5 centers the sprite on its
            // object.
            Sprite tempSprite = Sprite.Create(imgLink.texture, new Rect(0.0f, 0.0f, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
            playerImageObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
        }
    }

    IEnumerator LoadNationImage()
    {
        WWW imgLink = new WWW(playerNationUrl);
        yield return imgLink;
        if (string.IsNullOrEmpty(imgLink.error))
        {
            Sprite tempSprite = Sprite.Create(imgLink.texture, new Rect(0.0f, 0.0f, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
            playerNationObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
        }
    }

    IEnumerator LoadClubImage()
    {
        WWW imgLink = new WWW(playerClubUrl);
        yield return imgLink;
        if (string.IsNullOrEmpty(imgLink.error))
        {
            Sprite tempSprite = Sprite.Create(imgLink.texture, new Rect(0.0f, 0.0f, imgLink.texture.width, imgLink.texture.height), new Vector2(0.5f, 0.5f));
            playerClubObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
        }
    }
}
