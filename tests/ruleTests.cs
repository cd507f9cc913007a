/*
 * xunit tests that drive the game's own components and check the numbers and colours they produce.
 * Each test seeds PlayerPrefs or the static arrays of loadPlayerImage, runs the game code, and
 * compares the result with hand-worked values. drawer builds a fresh card drawer and resets the
 * shared static arrays before each use. call reaches private instance methods through reflection
 * so their results can be checked directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on: pack odds and scores, the best card, chemistry and link colours,
/// squad rating, match chances and pack 5's daily count.
/// </summary>
public class ruleTests
{
    /// <summary>
    /// puts dbAccess and playerController on the same object before adding loadPlayerImage;
    /// selectedPlayers and cardScoreArray are static and shared by every loadPlayerImage, so they
    /// are replaced here (9 by 14 and 8) to keep one draw from reading another's cards
    /// </summary>
    static loadPlayerImage drawer()
    {
        GameObject holder = Engine.prefab(() => new GameObject("drawer"));
        holder.AddComponent<dbAccess>();
        holder.AddComponent<playerController>();
        loadPlayerImage.selectedPlayers = new string[9, 14];
        loadPlayerImage.cardScoreArray = new int[8];
        return holder.AddComponent<loadPlayerImage>();
    }

    // each pack's bands of the 0..1599 roll: class letter and the roll's upper bound
    static readonly Dictionary<string, (string, int)[]> bands = new Dictionary<string, (string, int)[]> {
        { "1", new[] { ("l", 15), ("i", 52), ("o", 70), ("s", 87), ("p", 102), ("f", 135), ("t", 160), ("y", 175), ("x", 190), ("r", 980), ("n", 1599) } },
        { "2", new[] { ("l", 15), ("i", 35), ("o", 60), ("s", 75), ("p", 90), ("f", 105), ("t", 120), ("x", 190), ("y", 205), ("r", 980), ("n", 1599) } },
        { "3", new[] { ("l", 7), ("i", 67), ("o", 77), ("s", 87), ("p", 102), ("f", 135), ("t", 160), ("y", 175), ("x", 190), ("r", 980), ("n", 1599) } },
        { "4", new[] { ("l", 35), ("i", 67), ("o", 77), ("s", 87), ("p", 102), ("f", 135), ("t", 160), ("y", 175), ("x", 190), ("r", 980), ("n", 1599) } },
        { "5", new[] { ("l", 40), ("i", 120), ("o", 170), ("s", 220), ("p", 270), ("f", 320), ("t", 370), ("y", 435), ("x", 500), ("r", 1350), ("n", 1599) } },
    };

    [Fact]
    public void packsDrawEachClassByTheirOddsBands()
    {
        Game.fresh();
        foreach (string pack in bands.Keys)
        {
            PlayerPrefs.SetString("mySelectedPack", pack);
            // seeding with the pack number makes each pack's 3000 draws repeat exactly from run to
            // run
            UnityEngine.Random.InitState(int.Parse(pack));
            Dictionary<string, int> counts = new Dictionary<string, int>();
            const int packs = 500;
            for (int n = 0; n < packs; n++)
            {
                drawer().choosePlayers();
                for (int i = 0; i < 6; i++)
                {
                    // column 12 holds the drawn card's class letter
                    string c = loadPlayerImage.selectedPlayers[i, 12];
                    counts[c] = counts.GetValueOrDefault(c) + 1;
                }
            }
            // starting at -1 makes the first band cover 0..upTo, upTo + 1 rolls wide; for pack 1,
            // "l" is 16/1600 = 0.01 and "i" is (52 - 15)/1600 ≈ 0.023
            int below = -1;
            foreach ((string letter, int upTo) in bands[pack])
            {
                double expected = (upTo - below) / 1600.0, seen = counts.GetValueOrDefault(letter) / (packs * 6.0);
                // the drawn share must be within 0.02 of its band's share, absolute and not
                // relative, so thin bands pass on a loose margin
                Assert.True(Math.Abs(expected - seen) < 0.02, "pack " + pack + " class " + letter + ": " + seen + " drawn, " + expected + " expected");
                below = upTo;
            }
        }
    }

    [Fact]
    public void cardScoresAreRunningTotalsOfTheClassMultiples()
    {
        Game.fresh();
        PlayerPrefs.SetString("mySelectedPack", "5");
        for (int n = 0; n < 20; n++)
        {
            drawer().choosePlayers();
            string[,] drawn = loadPlayerImage.selectedPlayers;
            int total = 0;
            for (int i = 0; i < 6; i++)
            {
                // a card's sum is its rating (column 1) plus the six values in columns 3 to 8
                int rating = int.Parse(drawn[i, 1]), sum = rating;
                for (int s = 3; s <= 8; s++) sum += int.Parse(drawn[i, s]);
                // rare "r" cards get 22 at 89 and up, 24 at 85 to 88, 8 at 82 to 84 and 4 below;
                // classes not listed, such as o, s, p, f and t, fall to 24
                int multiple = drawn[i, 12] switch {
                    "r" => rating >= 89 ? 22 : rating >= 85 ? 24 : rating > 81 ? 8 : 4,
                    "l" => 40, "y" => 30, "x" => 26, "i" => 20, "n" => 2, _ => 24
                };
                total += sum * multiple;
                // each score is twice the running total up to that card; a first "n" card with sum
                // 370 gives 370 × 2 × 2 = 1480, and the second card adds its own product to that
                // total before doubling
                Assert.Equal(total * 2, loadPlayerImage.cardScoreArray[i]);
            }
        }
    }

    static T call<T>(object target, string method, params object[] args)
    {
        // GetMethod returns null for a wrong name, and the call then fails with
        // NullReferenceException; an exception inside the method comes out wrapped in
        // TargetInvocationException
        return (T)target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    [Fact]
    public void theBestCardIsTheHighestClassThenTheHighestRating()
    {
        // column 13 holds the class priority; the cases show the largest priority number wins,
        // then the higher rating, and on a full tie the earlier index
        loadPlayerImage player = drawer();
        (string rating, string priority)[][] packs = {
            new[] { ("80", "2"), ("90", "2"), ("85", "3"), ("85", "3"), ("95", "1"), ("70", "2") },
            new[] { ("80", "2"), ("81", "2"), ("81", "2"), ("79", "2"), ("60", "2"), ("70", "2") },
            new[] { ("99", "1"), ("60", "6"), ("98", "5"), ("75", "6"), ("60", "6"), ("97", "4") },
        };
        // pack 1 picks index 2 over 3 (both 85, priority 3); pack 2 picks index 1 over 2 (both
        // 81); pack 3 picks the 75 among the three priority-6 cards
        int[] best = { 2, 1, 3 };
        for (int p = 0; p < packs.Length; p++)
        {
            for (int i = 0; i < 6; i++)
            {
                loadPlayerImage.selectedPlayers[i, 1] = packs[p][i].rating;
                loadPlayerImage.selectedPlayers[i, 13] = packs[p][i].priority;
            }
            Assert.Equal(best[p], call<int>(player, "bestPlayer"));
        }
    }

    [Fact]
    public void chemistryOfAPlayerInASlot()
    {
        // setChem takes the player's own position first and the slot's position second, and leaves
        // 3 for the same position, 2 for a close one, 1 for a related one and 0 otherwise
        squadPlayerLoader slot = Engine.prefab(() => new GameObject("slot")).AddComponent<squadPlayerLoader>();
        (string player, string slotPosition, int chem)[] cases = {
            ("CB", "CB", 3), ("RB", "RWB", 2), ("CM", "CAM", 2), ("LM", "LW", 2), ("ST", "CF", 2),
            ("LB", "RB", 1), ("CB", "CDM", 1), ("ST", "LF", 1), ("RM", "RB", 1), ("GK", "ST", 0), ("CB", "ST", 0),
        };
        foreach ((string player, string slotPosition, int chem) in cases)
        {
            // setChem's return value is not used; only the playerChem it sets is checked
            call<object>(slot, "setChem", player, slotPosition);
            Assert.True(chem == slot.playerChem, player + " in " + slotPosition + ": " + slot.playerChem);
        }
    }

    /// <summary>
    /// writes club, nation and league, in that order, onto the squadPlayerLoader found under the
    /// slot's name
    /// </summary>
    static void setLinked(string slot, string club, string nation, string league)
    {
        squadPlayerLoader loader = Game.get<squadPlayerLoader>(slot);
        loader.Club = club;
        loader.Nation = nation;
        loader.League = league;
    }

    [Fact]
    public void linkColoursBySharedClubLeagueAndNation()
    {
        // each array below is club, nation, league: a shared club is green on its own, shared
        // nation and league is green, one of the two is orange, none is red, and all-empty values
        // are red; with the pair 112658/2118, a shared nation gives green and no shared field
        // gives orange
        Game.start("CreateSquad");
        Color orange = new Color(1.0f, 0.6f, 0.0f);
        (string[] a, string[] b, Color colour)[] cases = {
            (new[] { "10", "14", "13" }, new[] { "10", "18", "53" }, Color.green),
            (new[] { "112658", "14", "2118" }, new[] { "5", "14", "13" }, Color.green),
            (new[] { "3", "14", "13" }, new[] { "5", "14", "13" }, Color.green),
            (new[] { "3", "14", "13" }, new[] { "5", "18", "13" }, orange),
            (new[] { "3", "14", "13" }, new[] { "5", "14", "53" }, orange),
            (new[] { "112658", "14", "2118" }, new[] { "5", "18", "13" }, orange),
            (new[] { "3", "14", "13" }, new[] { "5", "18", "53" }, Color.red),
            (new[] { "", "", "" }, new[] { "", "", "" }, Color.red),
        };
        // the first link of 4-4-2 joins ST-1 and ST-2
        LineRenderer link = Host.find<LineRenderer>("Lines").transform.GetChild(0).GetComponent<LineRenderer>();
        foreach ((string[] a, string[] b, Color colour) in cases)
        {
            setLinked("ST-1", a[0], a[1], a[2]);
            setLinked("ST-2", b[0], b[1], b[2]);
            // the wait gives the running scene time to recolour the link before its material is
            // read
            Host.wait(0.1f);
            Assert.True(colour == link.material.color, string.Join(",", a) + " with " + string.Join(",", b) + ": " + link.material.color);
        }

        // a link array left empty before a filled one gets no renderer, and the next pair keeps its own
        LineRendererScript gap = new GameObject("Gap").AddComponent<LineRendererScript>();
        // only line2 is filled, so child 0 must be line2's renderer; the shared club should make
        // it green
        gap.line2 = new[] { Game.get<squadPlayerLoader>("ST-1").gameObject, Game.get<squadPlayerLoader>("ST-2").gameObject };
        setLinked("ST-1", "10", "14", "13");
        setLinked("ST-2", "10", "18", "53");
        Host.wait(0.1f);
        Assert.True(Color.green == gap.transform.GetChild(0).GetComponent<LineRenderer>().material.color);
    }

    [Fact]
    public void squadRatingRewardsPlayersAboveTheMeanAndChemistryIsCapped()
    {
        Game.start("CreateSquad");
        squadBuilderCreate create = Game.get<squadBuilderCreate>("Canvas");
        // Skip(1) leaves out the formation's first child, so the remaining children are the eleven
        // slots in order
        squadPlayerLoader[] slots = Host.find<Transform>("4-4-2").transform.Cast<Transform>().Skip(1).Select(s => s.GetComponent<squadPlayerLoader>()).ToArray();
        (string[] ratings, string shown)[] cases = {
            (new[] { "80", "80", "80", "80", "80", "80", "80", "80", "80", "80", "90" }, "RATING: <color=green>82</color>"),
            (new[] { "90", "90", "90", "90", "90", "90", "", "", "", "", "" }, "RATING: <color=orange>71</color>"),
            (new[] { "50", "50", "50", "50", "50", "50", "50", "50", "50", "50", "50" }, "RATING: <color=red>50</color>"),
            (new[] { "", "", "", "", "", "", "", "", "", "", "" }, "RATING: <color=red>0</color>"),
        };
        // ten 80s and one 90 show 82 in green, six 90s with five empty slots show 71 in orange,
        // and all 50s or all empty show red
        foreach ((string[] ratings, string shown) in cases)
        {
            for (int i = 0; i < 11; i++) slots[i].Rating = ratings[i];
            create.setRating();
            Assert.Equal(shown, Host.text("SquadRating"));
        }

        // every slot on one club at chem 3 must show 100, the capped top value
        foreach (squadPlayerLoader slot in slots)
        {
            slot.Club = "10";
            slot.playerChem = 3;
        }
        // setChemistry is a private coroutine, so it is fetched by reflection and started on
        // create; the half-second wait lets it finish
        create.StartCoroutine(call<IEnumerator>(create, "setChemistry"));
        Host.wait(0.5f);
        Assert.Equal("CHEMISTRY: <color=green>100</color>", Host.text("SquadChemistry"));
    }

    [Fact]
    public void matchChancesFollowTheDifferenceInOverall()
    {
        (int t1Chem, int t2Chem, int chance, int t1Goal, int t2Goal)[] cases = {
            (50, 50, 50, 0, 0), (52, 50, 55, 1, 0), (54, 50, 65, 2, 0), (50, 58, 25, 0, 3),
            (62, 50, 85, 4, 0), (75, 50, 99, 6, 0), (50, 68, 10, 0, 5), (50, 71, 1, 0, 6),
        };
        foreach ((int t1Chem, int t2Chem, int chance, int t1Goal, int t2Goal) in cases)
        {
            Game.fresh();
            Game.squad("Full", "4-4-2", Game.preset("Golden Eleven"));
            // the team strings are name:chemistry:80, and only the chemistry differs between cases
            PlayerPrefs.SetString("team1", "Full:" + t1Chem + ":80");
            PlayerPrefs.SetString("team2", "Valley Stars:" + t2Chem + ":80");
            Host.boot("Match");
            MatchMain match = Game.get<MatchMain>("Canvas");
            // reads a private int field of the match by name; a wrong name throws instead of
            // returning zero
            int field(string name) { return (int)typeof(MatchMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(match); }
            // chemistry 2 ahead gives 55 and 4 ahead 65, 25 ahead stops at 99 and 21 behind at 1;
            // the goal chances rise from 0 to 6 as the gap grows
            Assert.Equal((chance, t1Goal, t2Goal), (field("chanceToWin"), field("t1GoalChance"), field("t2GoalChance")));
        }
    }

    [Fact]
    public void packFiveCountStartsAgainOnANewDayOrYear()
    {
        DateTime now = DateTime.Now;
        (int day, int year, int opened, bool allowed)[] cases = {
            (now.DayOfYear, now.Year, 3, false),
            (now.DayOfYear, now.Year, 2, true),
            (now.DayOfYear - 1, now.Year, 3, true),
            (366, now.Year - 1, 3, true),
        };
        foreach ((int day, int year, int opened, bool allowed) in cases)
        {
            Game.fresh();
            PlayerPrefs.SetInt("NewPacksAnnounced3", 1);
            PlayerPrefs.SetInt("PackDay", day);
            PlayerPrefs.SetInt("PackYear", year);
            PlayerPrefs.SetInt("PackNumOpen", opened);
            Host.boot("SelectPack");
            // four steps to the right bring up the pack whose daily count is checked
            for (int i = 0; i < 4; i++) Host.click("ArrowRight");
            // the used-up mark reads the day alone, the tap the year first
            if (year == now.Year) Assert.Equal(!allowed, Game.shown("UsedUp"));
            Host.tap("Pack");
            Assert.Equal(allowed, Game.shown("AdPanel"));
            // an allowed tap shows the ad panel and leaves no popup; a refused one opens a popup
            // instead
            Assert.Equal(allowed, Game.popup == null);
        }
    }
}
