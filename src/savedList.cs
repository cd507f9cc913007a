using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the saved packs or the saved squads: one entry per row of the player's database, each an
/// instance of the entry prefab whose first Text shows the name and whose ShowOrDelete opens the
/// scene's panel for that name. noSaved, when given, shows exactly when there are none.
/// </summary>
public class savedList : MonoBehaviour {

    public string dbName;       // "savedPacks18.db" or "savedSquads18.db"
    public string tableName;    // "savedPacks" or "savedSquads"
    public string nameColumn;   // "packName " or "squadName "
    public GameObject entryPrefab;
    public GameObject listParent;
    public GameObject panel;
    public GameObject toHide;
    public GameObject canvas;
    public GameObject noSaved;

    void Start () {
        dbAccess db = GetComponent<dbAccess>();
        db.OpenStaticDB(dbName);
        ArrayList names = db.MultipleSelectWhere(tableName, "*", nameColumn, "NOT ", "NULL", 0);
        db.CloseDB();

        for (int i = 0; i < names.Count; i++) {
            GameObject entry = Instantiate(entryPrefab, new Vector3(0, -i, 0), Quaternion.identity);
            entry.transform.SetParent(listParent.transform, false);
            entry.name = (string)names[i];
            entry.GetComponentInChildren<Text>().text = (string)names[i];
            ShowOrDelete showOrDelete = entry.GetComponent<ShowOrDelete>();
            showOrDelete.myGameObject = panel;
            showOrDelete.toHide = toHide;
            showOrDelete.Canvas = canvas;
        }

        if (noSaved) {
            noSaved.SetActive(names.Count == 0);
        }
    }
}
