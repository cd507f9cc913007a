// Stand-in for the tween plug-in: each tween applies its end state at once, as the engine would
// show it once the tween's time is over.
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        float turns(string axis) { return args.ContainsKey(axis) ? (float)args[axis] * 360f : 0f; }
        target.transform.rotation = Quaternion.Euler(new Vector3(turns("x"), turns("y"), turns("z")));
    }

    public static void ScaleTo(GameObject target, Hashtable args) { target.transform.localScale = (Vector3)args["scale"]; }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        if (renderer) { Color c = renderer.color; c.a = (float)args["alpha"]; renderer.color = c; }
    }
}
