using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's own cards of the class stored in "mySelectedPlayers", ten from
/// "maxPack" - 10 on, best first, and a load-more entry while more remain.
/// </summary>
public class myPlayersList : MonoBehaviour {

    public GameObject cardPrefab;
    public GameObject loadMorePrefab;
    public GameObject listParent;
    public Text percentText;

    void Start () {
        percentText.text = PlayerPrefs.GetString("mySelectedPercent");

        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB("savedPlayers18.db");
        ArrayList players = db.SelectMyPlayersSort("savedPlayers", "*", "playerName ", "NOT ", "NULL", PlayerPrefs.GetString("mySelectedPlayers"),
            "ANY", "ANY", "ANY", "ANY", "ANY", PlayerPrefs.GetInt("maxPack", 10).ToString());
        db.CloseDB();

        for (int i = 0; i < players.Count && i < 10; i++) {
            GameObject card = Instantiate(cardPrefab, new Vector3(i * 1.5f, 0, 0), Quaternion.identity);
            card.transform.SetParent(listParent.transform, false);
            card.name = (string)players[i];
            card.GetComponent<squadPlayerLoader>().setPlayer((string)players[i]);
        }

        if (players.Count > 10) {
            GameObject loadMore = Instantiate(loadMorePrefab, new Vector3(10 * 1.5f, 0, 0), Quaternion.identity);
            loadMore.transform.SetParent(listParent.transform, false);
            loadMore.name = "LoadMore";
            loadMore.GetComponent<Button>().onClick.AddListener(GetComponent<showMyPlayerController>().UpdateNewLocation);
        }
    }
}
