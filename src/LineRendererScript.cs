/*
 * Draws a straight line between each pair of objects set in the inspector and colors it every
 * frame by how the two linked players match. Start gathers the twenty-three arrays into lines, and
 * getCurrentLength makes one child LineRenderer per non-empty array, in the same order. Update
 * walks lineRenderers and lines together. For each line it reads club, nation and league from each
 * end's squadPlayerLoader, picks green, orange or red, and moves the line's ends onto the objects'
 * current positions.
 */
using Boo.Lang;
using UnityEngine;

public class LineRendererScript : MonoBehaviour
{
    /// <summary>
    /// Each array is one link. A non-empty array needs at least two objects, each with a
    /// squadPlayerLoader, and only its first two become the line's ends. An empty array makes no
    /// line.
    /// </summary>
    public GameObject[] line1;
    public GameObject[] line2;
    public GameObject[] line3;
    public GameObject[] line4;
    public GameObject[] line5;
    public GameObject[] line6;
    public GameObject[] line7;
    public GameObject[] line8;
    public GameObject[] line9;
    public GameObject[] line10;
    public GameObject[] line11;
    public GameObject[] line12;
    public GameObject[] line13;
    public GameObject[] line14;
    public GameObject[] line15;
    public GameObject[] line16;
    public GameObject[] line17;
    public GameObject[] line18;
    public GameObject[] line19;
    public GameObject[] line20;
    public GameObject[] line21;
    public GameObject[] line22;
    public GameObject[] line23;
    public List<GameObject[]> lines;
    public List<LineRenderer> lineRenderers;
    /// <summary>
    /// Holds only the renderer most recently made in getCurrentLength; the full set lives in
    /// lineRenderers.
    /// </summary>
    private LineRenderer line;
    /// <summary>
    /// Shade used for a partial match, between full green and red.
    /// </summary>
    private Color orange = new Color(1.0f, 0.6f, 0.0f);


    // Use this for initialization
    void Start()
    {
        // The order of these adds matters: Update pairs each renderer with the next non-empty entry
        // of lines, so it must match the order renderers are made in getCurrentLength.
        lines = new List<GameObject[]>();
        lines.Add(line1);
        lines.Add(line2);
        lines.Add(line3);
        lines.Add(line4);
        lines.Add(line5);
        lines.Add(line6);
        lines.Add(line7);
        lines.Add(line8);
        lines.Add(line9);
        lines.Add(line10);
        lines.Add(line11);
        lines.Add(line12);
        lines.Add(line13);
        lines.Add(line14);
        lines.Add(line15);
        lines.Add(line16);
        lines.Add(line17);
        lines.Add(line18);
        lines.Add(line19);
        lines.Add(line20);
        lines.Add(line21);
        lines.Add(line22);
        lines.Add(line23);
        lineRenderers = new List<LineRenderer>();
        getCurrentLength();

    }

    // Update is called once per frame
    void Update()
    {
        // Empty arrays got no renderer, so they are skipped here to keep i in step with lines.
        int i = 0;
        foreach (LineRenderer lR in lineRenderers)
        {
            while (lines[i].Length == 0) i++;
            string club1 = lines[i][0].GetComponent<squadPlayerLoader>().Club;
            string nation1 = lines[i][0].GetComponent<squadPlayerLoader>().Nation;
            string league1 = lines[i][0].GetComponent<squadPlayerLoader>().League;
            string club2 = lines[i][1].GetComponent<squadPlayerLoader>().Club;
            string nation2 = lines[i][1].GetComponent<squadPlayerLoader>().Nation;
            string league2 = lines[i][1].GetComponent<squadPlayerLoader>().League;
            // A shared non-empty club is the strongest match and gives green at once; empty
            // strings never count as a match anywhere below.
            if (club1 != string.Empty && club2 != string.Empty && club1 == club2)
            {
                lR.material.color = Color.green;
            } else {
                bool colorSet = false;
                if (club1 != string.Empty && club2 != string.Empty)
                {
                    // When both clubs are set and either is the string 112658, a shared nation
                    // alone gives green. For example, clubs 5 and 112658 with nations 14 and 14
                    // end green here instead of orange below.
                    if(club1 == "112658" || club2 == "112658")
                    {
                        if(nation1 != string.Empty && nation2 != string.Empty && nation1 == nation2)
                        {
                            lR.material.color = Color.green;
                            colorSet = true;
                        }
                    }
                }
                if (!colorSet)
                {
                    // A shared league and a shared nation together give green; either one alone
                    // gives orange.
                    if (league1 != string.Empty && league2 != string.Empty && league1 == league2 && nation1 != string.Empty && nation2 != string.Empty && nation1 == nation2)
                    {
                        lR.material.color = Color.green;
                    }
                    else if (league1 != string.Empty && league2 != string.Empty && league1 == league2 || nation1 != string.Empty && nation2 != string.Empty && nation1 == nation2)
                    {
                        lR.material.color = orange;
                    }
                    else
                    {
                        // With nothing shared, the 112658 club still lifts the line from red to
                        // orange, but only when both clubs are set.
                        if (club1 != string.Empty && club2 != string.Empty)
                        {
                            if (club1 == "112658" || club2 == "112658")
                            {
                                lR.material.color = orange;
                                colorSet = true;
                            }
                        }
                        if (!colorSet)
                        {
                            lR.material.color = Color.red;
                        }
                    }
                }
            }

            // Positions are set again every frame, so the line follows its ends when they move.
            lR.SetPosition(0, lines[i][0].transform.position);
            lR.SetPosition(1, lines[i][1].transform.position);
            i++;
        }
    }

    /// <summary>
    /// Makes and sets up one renderer per non-empty array, names each by a running count and
    /// returns twice the number made. With only arrays 1 and 3 non-empty, the lines are named 0 and
    /// 2 and the result is 4.
    /// </summary>
    int getCurrentLength()
    {
        int j = 0;
        foreach (GameObject[] gO in lines)
        {
            if (gO.GetLength(0) > 0)
            {
                line = new GameObject().AddComponent<LineRenderer>();
                // lineObjectHolder records which two objects this line joins.
                line.gameObject.AddComponent<lineObjectHolder>();
                line.GetComponent<lineObjectHolder>().object1 = gO[0];
                line.GetComponent<lineObjectHolder>().object2 = gO[1];
                line.startWidth = 0.05f;
                line.endWidth = 0.05f;
                line.positionCount = 2;
                // The negative sorting order draws the line behind sprites with higher sorting
                // orders.
                line.sortingOrder = -49;
                line.material = new Material(Shader.Find("Sprites/Default"));
                line.material.color = Color.red;
                // Parenting under this object groups the lines, and they are destroyed along with
                // it.
                line.transform.SetParent(gameObject.transform);
                line.transform.name = j.ToString();
                lineRenderers.Add(line);
                j += 2;
            }
        }
        return j;
    }
}
