/*
 * Registers what the scenes need before any is built: a blank sprite per card look and a builder
 * per formation go into Resources under their paths. The other prefabs are built once through
 * Engine.prefab and kept in static fields that the scene builders hand to the scripts. Formations
 * come from two tables: slots names the eleven cards and links the pairs joined by lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs the scripts instantiate, kept out of the scene, and the resources they load: the
/// two formations under Formations/ and a blank sprite for each card look under CardLooks/.
/// </summary>
static class Prefabs
{
    /// <summary>
    /// Null until register runs.
    /// </summary>
    public static GameObject savedEntry, squadCard, chooserLoadMore, listLoadMore;
    public static GameObject matchNeutral, matchTeam1, matchTeam2, matchTeam1Goal, matchTeam2Goal, matchButton;

    /// <summary>
    /// In both formations GK-1 is the eleventh name, index 10, which makeFormation moves to its own
    /// spot.
    /// </summary>
    static readonly Dictionary<string, string[]> slots = new Dictionary<string, string[]> {
        { "4-4-2", new[] { "ST-1", "ST-2", "LM-1", "CM-1", "CM-2", "RM-1", "LB-1", "CB-1", "CB-2", "RB-1", "GK-1" } },
        { "4-3-3", new[] { "LW-1", "ST-1", "RW-1", "CM-1", "CM-2", "CM-3", "LB-1", "CB-1", "CB-2", "RB-1", "GK-1" } },
    };

    /// <summary>
    /// Comma-separated pairs of slot names; the i-th pair fills field line(i+1), so 4-4-2 fills
    /// line1 to line17 and 4-3-3 line1 to line18.
    /// </summary>
    static readonly Dictionary<string, string> links = new Dictionary<string, string> {
        { "4-4-2", "ST-1 ST-2,ST-1 LM-1,ST-2 RM-1,ST-1 CM-1,ST-2 CM-2,LM-1 CM-1,CM-1 CM-2,CM-2 RM-1,LM-1 LB-1,RM-1 RB-1,CM-1 CB-1,CM-2 CB-2,LB-1 CB-1,CB-1 CB-2,CB-2 RB-1,CB-1 GK-1,CB-2 GK-1" },
        { "4-3-3", "LW-1 ST-1,ST-1 RW-1,LW-1 CM-1,ST-1 CM-2,RW-1 CM-3,CM-1 CM-2,CM-2 CM-3,LW-1 LB-1,RW-1 RB-1,CM-1 LB-1,CM-2 CB-1,CM-2 CB-2,CM-3 RB-1,LB-1 CB-1,CB-1 CB-2,CB-2 RB-1,CB-1 GK-1,CB-2 GK-1" },
    };

    public static void register()
    {
        foreach (string look in new[] { "goldRare", "legendCard", "informCard", "ptgCard", "otwCard", "Scream", "totgs", "futmas", "toty", "tots", "goldNonRare" })
            Resources.register("CardLooks/" + look, Build.sprite(look));
        foreach (string formation in slots.Keys)
            Resources.register("Formations/" + formation, Engine.prefab(() => makeFormation(formation)));

        savedEntry = Engine.prefab(() => {
            GameObject entry = Build.button("SavedEntry", null, null).gameObject;
            ShowOrDelete showOrDelete = entry.AddComponent<ShowOrDelete>();
            // The listener is added here, after ShowOrDelete exists, since Build.button was given
            // no action.
            entry.GetComponent<Button>().onClick.AddListener(showOrDelete.showPanel);
            Build.text("Name", entry.transform);
            return entry;
        });
        squadCard = Engine.prefab(() => Build.squadCard("Card", null, 0, 0, 1));
        // This load-more is a tagged collider that is tapped; listLoadMore is a button that is
        // clicked.
        chooserLoadMore = Engine.prefab(() => {
            GameObject more = Build.make("LoadMore");
            more.tag = "LoadMore";
            Build.collider(more, 1, 1);
            Build.text("Label", more.transform, "LOAD MORE");
            return more;
        });
        listLoadMore = Engine.prefab(() => {
            GameObject more = Build.button("LoadMore", null, null).gameObject;
            Build.text("Label", more.transform, "LOAD MORE");
            return more;
        });
        matchNeutral = Engine.prefab(() => commentary("Neutral", false));
        matchTeam1 = Engine.prefab(() => commentary("Team1", false));
        matchTeam2 = Engine.prefab(() => commentary("Team2", false));
        matchTeam1Goal = Engine.prefab(() => commentary("Team1Goal", true));
        matchTeam2Goal = Engine.prefab(() => commentary("Team2Goal", true));
        matchButton = Engine.prefab(() => {
            GameObject card = Build.make("ButtonCard");
            Build.text("Comment", card.transform);
            matchMiniScript mini = card.AddComponent<matchMiniScript>();
            // The button calls resumeGame on the matchMiniScript of its own card.
            Button b = Build.button("MatchButton", card.transform, mini.resumeGame);
            Build.text("Label", b.transform);
            return card;
        });
    }

    /// <summary>A commentary card: child 0 the text, child 1 the minute, child 2 the scorer's picture.</summary>
    static GameObject commentary(string name, bool goal)
    {
        GameObject card = Build.make(name);
        Build.text("Comment", card.transform);
        Build.text("Minute", card.transform);
        if (goal) Build.make("Portrait", card.transform).AddComponent<Image>();
        return card;
    }

    /// <summary>Child 0 Lines, linking neighbouring slots, then the eleven slots in squad order.</summary>
    static GameObject makeFormation(string formation)
    {
        GameObject root = Build.make(formation);
        GameObject lines = Build.make("Lines", root.transform);
        LineRendererScript script = lines.AddComponent<LineRendererScript>();
        Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
        string[] names = slots[formation];
        for (int i = 0; i < names.Length; i++)
        {
            // Rows of four, 120 apart from x -180 and 200 apart from y 300: i = 5 gives x -60, y
            // 100.
            float x = (i % 4) * 120 - 180, y = 300 - (i / 4) * 200;
            if (names[i] == "GK-1") { x = 0; y = -300; }
            byName[names[i]] = Build.squadCard(names[i], root.transform, x, y, 100);
        }
        string[] pairs = links[formation].Split(',');
        for (int i = 0; i < pairs.Length; i++)
        {
            string[] pair = pairs[i].Split(' ');
            // Each name must be a public field of LineRendererScript, or GetField returns null.
            typeof(LineRendererScript).GetField("line" + (i + 1)).SetValue(script, new[] { byName[pair[0]], byName[pair[1]] });
        }
        return root;
    }
}
