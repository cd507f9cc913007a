using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene and prefab builders share: an object at a place, a text, a button, a
/// dropdown, an input field, a blank placeholder sprite.
/// </summary>
static class Build
{
    public static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject inactive(string name, Transform parent = null)
    {
        GameObject go = make(name, parent);
        go.SetActive(false);
        return go;
    }

    public static Text text(string name, Transform parent, string value = "")
    {
        Text t = make(name, parent).AddComponent<Text>();
        t.text = value;
        return t;
    }

    public static Button button(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = make(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static Dropdown dropdown(string name, Transform parent, params string[] options)
    {
        GameObject go = make(name, parent);
        Dropdown d = go.AddComponent<Dropdown>();
        d.captionText = text("Label", go.transform);
        make("Arrow", go.transform);
        foreach (string option in options) d.options.Add(new Dropdown.OptionData(option));
        d.RefreshShownValue();
        return d;
    }

    /// <summary>An input field; returns its text component, the Text the scripts read.</summary>
    public static Text input(string name, Transform parent)
    {
        GameObject go = make(name, parent);
        InputField field = go.AddComponent<InputField>();
        field.textComponent = text(name + "Text", go.transform);
        return field.textComponent;
    }

    public static Sprite sprite(string name)
    {
        Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    public static SpriteRenderer spriteObject(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        return make(name, parent, x, y, z).AddComponent<SpriteRenderer>();
    }

    public static BoxCollider collider(GameObject go, float width, float height)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = new Vector2(width, height);
        return c;
    }

    public static void camera()
    {
        GameObject cam = make("Main Camera", null, 0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
    }

    /// <summary>The parts of a card in the order the scripts index them: image, nation, club,
    /// name, rating, position, then pace, shoot, passing, dribbling, defending, physical.</summary>
    public static GameObject[] cardParts(Transform card)
    {
        GameObject parts = make("Parts", card);
        GameObject[] all = new GameObject[12];
        all[0] = spriteObject("PlayerImage", parts.transform).gameObject;
        all[1] = spriteObject("Nation", parts.transform).gameObject;
        all[2] = spriteObject("Club", parts.transform).gameObject;
        string[] texts = { "Name", "Rating", "Position", "Pace", "Shoot", "Passing", "Dribbling", "Defending", "Physical" };
        for (int i = 0; i < texts.Length; i++) all[i + 3] = text(texts[i], parts.transform).gameObject;
        return all;
    }

    /// <summary>A card of the squad screens: collider, squadPlayerLoader, LoadMyPlayerImages with
    /// no player, dbAccess; child 0 the twelve parts, child 1 the position label.</summary>
    public static GameObject squadCard(string name, Transform parent, float x, float y, float size)
    {
        GameObject card = make(name, parent, x, y);
        card.tag = "Player";
        card.AddComponent<SpriteRenderer>();
        collider(card, size, size);
        card.AddComponent<dbAccess>();
        card.AddComponent<squadPlayerLoader>();
        card.AddComponent<LoadMyPlayerImages>().holdingPlayer = "";
        cardParts(card.transform);
        text("PositionLabel", card.transform);
        return card;
    }
}
