/*
 * Checks the dbAccess rules that the game's scenes depend on. Saved data is created empty in a new
 * player folder for each test and opened with OpenStaticDB, while the shipped players18.db and
 * info18.db are opened with OpenDB. Every test closes the database it opened before it opens
 * another. Two helpers save players straight from a class table and query the saved players
 * through SelectMyPlayersSort. A player key is the class letter, the two-digit rating and the name
 * run together.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The database rules the jobs rest on, through dbAccess on the shipped and created databases.
/// </summary>
public class dbAccessTests
{
    /// <summary>
    /// Set up afresh for each test, as xUnit builds a new instance of the class per test.
    /// </summary>
    readonly dbAccess db;

    public dbAccessTests()
    {
        Engine.reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gameTests", Path.GetRandomFileName());
        GameObject holder = new GameObject("db");
        // The tests reach getClassList and getClassMax through this component, on the same object
        // as dbAccess.
        holder.AddComponent<playerController>();
        db = holder.AddComponent<dbAccess>();
    }

    [Fact]
    public void aPackNameIsTakenOnceOnly()
    {
        db.OpenStaticDB("savedPacks18.db");
        // The pack insert returns 1 when the row is added and 0 when the name is already taken,
        // and the refused call leaves the first row's score as it was.
        Assert.Equal(1, db.InsertIntoPackSave("Pack 1", "a", "b", "c", "d", "e", "f", "100"));
        Assert.Equal(0, db.InsertIntoPackSave("Pack 1", "g", "h", "i", "j", "k", "l", "200"));
        // The three pieces after the column list are joined into one condition, here packName NOT
        // NULL, which every saved row meets.
        ArrayList rows = db.SingleSelectWhere("savedPacks", "*", "packName ", "NOT ", "NULL");
        Assert.Single(rows);
        // Column 7 is the score: the row holds the name, the six keys and then the score.
        Assert.Equal("100", ((string[])rows[0])[7]);
        db.DeleteRowSavedPack("Pack 1");
        // The last argument of MultipleSelectWhere picks which column comes back from each row,
        // here column 0.
        Assert.Empty(db.MultipleSelectWhere("savedPacks", "*", "packName ", "NOT ", "NULL", 0));
        db.CloseDB();
    }

    [Fact]
    public void aPlayerKeyIsSavedOnceAndItsRepeatReported()
    {
        db.OpenStaticDB("savedPlayers18.db");
        // Unlike the pack insert, this one returns 0 for a new key and 1 for a key already saved,
        // and the repeat adds no row.
        Assert.Equal(0, db.InsertIntoPlayerSave("r85Smith"));
        Assert.Equal(1, db.InsertIntoPlayerSave("r85Smith"));
        Assert.Single(db.MultipleSelectWhere("savedPlayers", "*", "playerName ", "NOT ", "NULL"));
        db.CloseDB();
    }

    [Fact]
    public void aSquadSavedAgainUnderItsNameReplacesIt()
    {
        db.OpenStaticDB("savedSquads18.db");
        string[] slots = { "", "", "", "", "", "", "", "", "", "", "" };
        Assert.Equal(1, db.InsertIntoSquadSave("Mine", "4-4-2", slots[0], slots[1], slots[2], slots[3], slots[4], slots[5], slots[6], slots[7], slots[8], slots[9], slots[10]));
        // Both saves return 1 because a second save under the same name replaces the row instead
        // of failing, so the formation and the first slot take the new values.
        Assert.Equal(1, db.InsertIntoSquadSave("Mine", "4-3-3", "r85A", "", "", "", "", "", "", "", "", "", ""));
        ArrayList rows = db.SingleSelectWhere("savedSquads", "*", "squadName", "=", "'Mine'");
        Assert.Single(rows);
        Assert.Equal(new[] { "Mine", "4-3-3", "r85A" }, new[] { ((string[])rows[0])[0], ((string[])rows[0])[1], ((string[])rows[0])[2] });
        // The name all clears every saved squad, as the empty select after it shows.
        db.DeleteRowSavedSquad("all");
        Assert.Empty(db.MultipleSelectWhere("savedSquads", "*", "squadName ", "NOT ", "NULL"));
        db.CloseDB();
    }

    [Fact]
    public void playerCountsFollowTheCollectionOrder()
    {
        db.OpenStaticDB("savedPlayers18.db");
        // Worked through the expected array: the two r keys give 2 at index 1, the n key 1 at
        // index 2, o and l 1 each at indexes 4 and 6, and the three x keys 3 at index 11.
        foreach (string key in new[] { "r80A", "r81B", "n70C", "o85D", "l90E", "x91F", "x92G", "x93H" }) db.InsertIntoPlayerSave(key);
        // r, n, i, o, s, l, p, f, t, y, x after the unused index 0
        Assert.Equal(new[] { 0, 2, 1, 0, 1, 0, 1, 0, 0, 0, 0, 3 }, db.getPlayerCounts());
        db.DeleteSavedPlayers();
        // After DeleteSavedPlayers every count is 0, and the array still has 12 entries.
        Assert.Equal(new int[12], db.getPlayerCounts());
        db.CloseDB();
    }

    /// <summary>Saves the players of rows 1 to count of a class table, returns their keys.</summary>
    string[] saveFromTable(string playerClass, int count)
    {
        db.OpenDB("players18.db");
        string table = db.GetComponent<playerController>().getClassList(playerClass);
        ArrayList rows = db.SingleSelectWhere(table, "*", "id", " <= ", count.ToString());
        db.CloseDB();
        db.OpenStaticDB("savedPlayers18.db");
        string[] keys = new string[rows.Count];
        for (int i = 0; i < rows.Count; i++)
        {
            string[] row = (string[])rows[i];
            // Column 2 of a class row is the rating and column 1 the name, giving keys such as
            // r85Smith.
            keys[i] = playerClass + row[2] + row[1];
            db.InsertIntoPlayerSave(keys[i]);
        }
        db.CloseDB();
        return keys;
    }

    /// <summary>
    /// The window goes in as text. The result holds only keys, in the order the game lists its best
    /// players first.
    /// </summary>
    ArrayList sort(string quality, string rating, string position, string nation, string league, string club, int window)
    {
        db.OpenStaticDB("savedPlayers18.db");
        ArrayList result = db.SelectMyPlayersSort("savedPlayers", "*", "playerName ", "NOT ", "NULL", quality, rating, position, nation, league, club, window.ToString());
        db.CloseDB();
        return result;
    }

    [Fact]
    public void ownPlayersAreFilteredSortedAndPaged()
    {
        string[] rare = saveFromTable("r", 20);
        string[] legends = saveFromTable("l", 3);

        // best first: legends (priority 6) before rare (2), each by rating, highest first
        ArrayList all = sort("ANY", "ANY", "ANY", "ANY", "ANY", "ANY", 10);
        // The 20 rare players and 3 legends all come back for window 10, so the window is not a
        // page size.
        Assert.Equal(23, all.Count);
        for (int i = 1; i < all.Count; i++)
        {
            string a = (string)all[i - 1], b = (string)all[i];
            int pa = a[0] == 'l' ? 6 : 2, pb = b[0] == 'l' ? 6 : 2;
            // Ratings are two-digit text, so an ordinal comparison orders them as numbers.
            Assert.True(pa > pb || (pa == pb && string.CompareOrdinal(a.Substring(1, 2), b.Substring(1, 2)) >= 0), a + " before " + b);
        }
        // the window skips the first window - 10 keys
        Assert.Equal(all.GetRange(10, 13), sort("ANY", "ANY", "ANY", "ANY", "ANY", "ANY", 20));

        Assert.Equal(3, sort("l", "ANY", "ANY", "ANY", "ANY", "ANY", 10).Count);
        // With the class filter at ANY, filtering by this club id leaves only l keys.
        Assert.All(sort("ANY", "ANY", "ANY", "ANY", "ANY", "112658", 10).ToArray(), k => Assert.StartsWith("l", (string)k));

        // position, nation, league and rating come from the player's own row
        db.OpenDB("players18.db");
        string[] first = (string[])db.SingleSelectWhere("RAREPLAYER", "*", "id", "=", "1")[0];
        db.CloseDB();
        // Filtering by row 1's own values can match other rare players too. Each one must still
        // share row 1's class and rating.
        foreach (string key in sort("r", first[2], first[3], first[10], first[13], first[11], 10))
        {
            Assert.Equal(rare[0].Substring(0, 3), key.Substring(0, 3));
        }
        Assert.Contains(rare[0], sort("r", first[2], first[3], first[10], first[13], first[11], 10).ToArray());
        // No player of class i was saved, so its filter gives an empty list rather than an error.
        Assert.Empty(sort("i", "ANY", "ANY", "ANY", "ANY", "ANY", 10));
    }

    [Fact]
    public void shippedDataAnswersTheScriptsFragments()
    {
        db.OpenDB("info18.db");
        // Column 1 of LEAGUES is the name. The row whose ID is NONE is left out, so no None entry
        // appears.
        ArrayList leagues = db.MultipleSelectWhere("LEAGUES", "*", "ID", " != '", "NONE'", 1);
        Assert.Contains("Premier League", leagues.ToArray());
        Assert.DoesNotContain("None", leagues.ToArray());
        string premier = ((string[])db.SingleSelectWhere("LEAGUES", "*", "NAME", " = '", "Premier League'")[0])[0];
        // The league's ID from column 0 then selects its clubs through LEAGUEID.
        Assert.NotEmpty(db.MultipleSelectWhere("CLUBS", "*", "LEAGUEID", " = '", premier + "'", 2));
        db.CloseDB();

        // every class table holds ids 1 to getClassMax, so any draw finds its player
        playerController classes = db.GetComponent<playerController>();
        db.OpenDB("players18.db");
        foreach (string c in new[] { "r", "n", "i", "o", "s", "l", "p", "f", "t", "y", "x" })
        {
            ArrayList ids = db.MultipleSelectWhere(classes.getClassList(c), "*", "id ", "NOT ", "NULL", 0);
            Assert.Equal(classes.getClassMax(c), ids.Count);
            // MAX(id) comes back as text, so it is compared with getClassMax as a string.
            Assert.Equal(classes.getClassMax(c).ToString(), (string)db.MultipleSelectWhere(classes.getClassList(c), "MAX(id)", "id ", "NOT ", "NULL", 0)[0]);
        }
        db.CloseDB();
    }
}
