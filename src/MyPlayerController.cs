/*
 * Shows how much of each of eleven player classes the player has collected, as a rounded
 * percentage. Start takes each class maximum from playerController.getClassMax, keyed by the
 * single letters shown. It takes the owned counts from savedPlayers18.db through
 * dbAccess.getPlayerCounts. It then writes count divided by maximum into the second child Text of
 * the matching panel. The values are computed once, in Start. Escape and goBackDialog both play a
 * click when a music object exists and load the MyClub scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyPlayerController : MonoBehaviour
{
    public GameObject Rare;
    public GameObject Common;
    public GameObject Informs;
    public GameObject Legends;
    public GameObject OnesToWatch;
    public GameObject Scream;
    public GameObject PTG;
    public GameObject TOTGS;
    public GameObject FUTMAS;
    public GameObject TOTY;
    public GameObject TOTS;
    private int countR;
    private int countN;
    private int countI;
    private int countL;
    private int countO;
    private int countS;
    private int countP;
    private int countT;
    private int countY;
    private int countF;
    private int countX;
    private int maxCountR;
    private int maxCountN;
    private int maxCountI;
    private int maxCountL;
    private int maxCountO;
    private int maxCountS;
    private int maxCountP;
    private int maxCountT;
    private int maxCountY;
    private int maxCountF;
    private int maxCountX;

    /// <summary>
    /// Start replaces this array with the result of getPlayerCounts. It reads indexes 1 to 11, so
    /// the returned array needs at least 12 entries, and index 0 is never read.
    /// </summary>
    private int[] counts=new int [3];

  void Start()
  {
    // Each letter key is passed to getClassMax as it stands, and the same letter names the
    // matching count and maxCount fields.
    maxCountR = GetComponent<playerController>().getClassMax("r");
    maxCountN = GetComponent<playerController>().getClassMax("n");
    maxCountI = GetComponent<playerController>().getClassMax("i");
    maxCountL = GetComponent<playerController>().getClassMax("l");
    maxCountO = GetComponent<playerController>().getClassMax("o");
    maxCountS = GetComponent<playerController>().getClassMax("s");
    maxCountP = GetComponent<playerController>().getClassMax("p");
    maxCountT = GetComponent<playerController>().getClassMax("t");
    maxCountF = GetComponent<playerController>().getClassMax("f");
    maxCountY = GetComponent<playerController>().getClassMax("y");
    maxCountX = GetComponent<playerController>().getClassMax("x");

    dbAccess db = GetComponent<dbAccess>();
    db.OpenStaticDB("savedPlayers18.db");
    counts = db.getPlayerCounts();
    db.CloseDB();

    // Indexes feed the fields in their own order, not the field order: 4 feeds countO, 6 countL, 8
    // countF and 9 countT.
    countR=counts[1];
    countN=counts[2];
    countI=counts[3];
    countO=counts[4];
    countS=counts[5];
    countL=counts[6];
    countP=counts[7];
    countF=counts[8];
    countT=counts[9];
    countY=counts[10];
    countX=counts[11];

    // The cast to float prevents integer division. With countR 7 and maxCountR 20, 7/20 is 0.35
    // and times 100 gives 35, shown as "35%"; integer division would give 0%. GetChild(1) must be
    // a Text on every panel.
    Rare.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countR / maxCountR*100)).ToString()+"%";

    Common.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countN / maxCountN*100)).ToString()+"%";

    Informs.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countI / maxCountI*100)).ToString()+"%";

    Legends.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countL / maxCountL*100)).ToString()+"%";

    OnesToWatch.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countO / maxCountO*100)).ToString()+"%";

    Scream.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countS / maxCountS*100)).ToString()+"%";

    PTG.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countP / maxCountP*100)).ToString()+"%";

    TOTGS.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countT / maxCountT*100)).ToString()+"%";

    FUTMAS.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countF / maxCountF*100)).ToString()+"%";

    TOTY.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countY / maxCountY*100)).ToString()+"%";

    TOTS.transform.GetChild(1).GetComponent<Text>().text = (Mathf.Round((float) countX / maxCountX*100)).ToString()+"%";



  }

  void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape)) {
      GameObject music = GameObject.FindGameObjectWithTag("music");
      if (music) {
        music.GetComponent<music>().buttonClick();
      }

      SceneManager.LoadScene("MyClub");
    }
  }



  /// <summary>
  /// Returns to MyClub the same way the Escape key does in Update.
  /// </summary>
  public void goBackDialog()
  {
    GameObject music = GameObject.FindGameObjectWithTag("music");
    if (music) {
      music.GetComponent<music>().buttonClick();
    }

    SceneManager.LoadScene("MyClub");
  }
}
