using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Test helpers: a fresh player folder, the player's data put in place through dbAccess, and
/// look-ups into the running scene.
/// </summary>
static class Game
{
    public static StringWriter output;

    /// <summary>A fresh Application.persistentDataPath, no ad ready, printed lines captured.</summary>
    public static void fresh()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gameTests", Path.GetRandomFileName());
        AdLog.reset();
        output = new StringWriter();
        Console.SetOut(output);
    }

    public static void start(string scene = "StartScene")
    {
        fresh();
        Host.boot(scene);
    }

    public static dbAccess db()
    {
        GameObject holder = Engine.prefab(() => new GameObject("testData"));
        holder.AddComponent<playerController>();
        return holder.AddComponent<dbAccess>();
    }

    /// <summary>Keys of the players with ids 1 to count of a class.</summary>
    public static string[] players(string playerClass, int count)
    {
        dbAccess access = db();
        access.OpenDB("players18.db");
        ArrayList rows = access.SingleSelectWhere(access.GetComponent<playerController>().getClassList(playerClass), "*", "id", " <= ", count.ToString());
        access.CloseDB();
        List<string> keys = new List<string>();
        foreach (string[] row in rows) keys.Add(playerClass + row[2] + row[1]);
        return keys.ToArray();
    }

    /// <summary>The player's row in players18.db.</summary>
    public static string[] row(string key)
    {
        dbAccess access = db();
        access.OpenDB("players18.db");
        ArrayList rows = access.SingleSelectWhere(access.GetComponent<playerController>().getClassList(key.Substring(0, 1)), "*", "name", " = ",
            "'" + key.Substring(3) + "' AND rating = " + key.Substring(1, 2));
        access.CloseDB();
        return (string[])rows[0];
    }

    /// <summary>The eleven keys of a preset squad, in slot order.</summary>
    public static string[] preset(string name)
    {
        dbAccess access = db();
        access.OpenDB("preSavedSquads18.db");
        string[] row = (string[])access.SingleSelectWhere("preSavedSquads", "*", "squadName", " = ", "'" + name + "'")[0];
        access.CloseDB();
        return row[2..];
    }

    public static string clubId(string club)
    {
        dbAccess access = db();
        access.OpenDB("info18.db");
        string id = ((string[])access.SingleSelectWhere("CLUBS", "*", "NAME", " = '", club + "'")[0])[0];
        access.CloseDB();
        return id;
    }

    public static void own(params string[] keys)
    {
        dbAccess access = db();
        access.OpenStaticDB("savedPlayers18.db");
        foreach (string key in keys) access.InsertIntoPlayerSave(key);
        access.CloseDB();
    }

    public static void squad(string name, string formation, string[] keys)
    {
        dbAccess access = db();
        access.OpenStaticDB("savedSquads18.db");
        access.InsertIntoSquadSave(name, formation, keys[0], keys[1], keys[2], keys[3], keys[4], keys[5], keys[6], keys[7], keys[8], keys[9], keys[10]);
        access.CloseDB();
    }

    public static void pack(string name, string score, string[] keys)
    {
        dbAccess access = db();
        access.OpenStaticDB("savedPacks18.db");
        access.InsertIntoPackSave(name, keys[0], keys[1], keys[2], keys[3], keys[4], keys[5], score);
        access.CloseDB();
    }

    /// <summary>Every row of one of the player's tables.</summary>
    public static ArrayList saved(string file, string table)
    {
        dbAccess access = db();
        access.OpenStaticDB(file);
        ArrayList rows = access.SingleSelectWhere(table, "*", "1", " = ", "1");
        access.CloseDB();
        return rows;
    }

    /// <summary>The T of the latest made scene object of that name, shown or not.</summary>
    public static T get<T>(string name)
    {
        T found = default(T);
        foreach (GameObject go in Engine.sceneObjects())
            if (Host.named(go, name) && go.GetComponent<T>() != null) found = go.GetComponent<T>();
        if (found == null) throw new ArgumentException("no " + typeof(T).Name + " named " + name);
        return found;
    }

    public static bool shown(string name)
    {
        foreach (GameObject go in Engine.sceneObjects())
            if (Host.named(go, name) && go.activeInHierarchy) return true;
        return false;
    }

    public static string popup { get { return Host.popup == null ? null : Host.popup.message; } }

    /// <summary>Runs whole seconds of frames until the condition holds; false when it never does.</summary>
    public static bool until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += 1)
        {
            if (condition()) return true;
            Engine.run(1, 0.1f);
        }
        return condition();
    }

    /// <summary>Opens a pack from PackOpener to the six cards of ShowPlayers.</summary>
    public static void openPack()
    {
        Host.tap("Pack");
        Host.wait(7);
        Host.tap("Card");
        Host.wait(6);
    }
}
