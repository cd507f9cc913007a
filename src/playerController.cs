/*
 * Maps a one-letter card class code ("l", "i", "p", "o", "s", "r", "t", "f", "n", "y", "x") to a
 * display name, a player count, a start index, a priority string, a card sprite and text colours.
 * Each method is a separate if/else chain over these codes, and the class has no fields, so calls
 * can come in any order and none depends on another. The lookup methods log a message for a code
 * they don't know and return a neutral value (empty string, 0 or "0"). setCard and colorSetter
 * change the GameObjects they are given instead of returning anything.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Has no fields and no Unity lifecycle methods, so it does nothing until one of its public methods
/// is called.
/// </summary>
public class playerController : MonoBehaviour
{

    /// <summary>
    /// Matching is exact and case-sensitive, so "L" or " l" matches no branch. A null code also
    /// matches none, because == with null is false for each literal.
    /// </summary>
    public string getClassList(string myClass)
    {
        if (myClass == "l") { return "LEGENDPLAYER"; }
        else if (myClass == "i") { return "INFORMPLAYER"; }
        else if (myClass == "p") { return "PTG"; }
        else if (myClass == "o") { return "ONESTOWATCH"; }
        else if (myClass == "s") { return "SCREAMERPLAYER"; }
        else if (myClass == "r") { return "RAREPLAYER"; }
        else if (myClass == "t") { return "TOTGS"; }
        else if (myClass == "f") { return "FUTMAS"; }
        else if (myClass == "n") { return "COMMONPLAYER"; }
        else if (myClass == "y") { return "TOTY"; }
        else if (myClass == "x") { return "TOTS"; }
        // Reached for any unknown or null code. Callers get string.Empty rather than null.
        Debug.Log("wrong value!!!");
        return string.Empty;
    }

    //vraća  koliko ima igrača
    public int getClassMax(string myClass)
    {

        // Each count is a fixed literal per code; for example, "n" gives 1135 and "y" gives 11.
        // Nothing here checks these numbers against real data.
        if (myClass == "l") { return 120; }
        else if (myClass == "i") { return 773; }
        else if (myClass == "p") { return 29; }
        else if (myClass == "o") { return 47; }
        else if (myClass == "s") { return 22; }
        else if (myClass == "t") { return 23; }
        else if (myClass == "f") { return 32; }
        else if (myClass == "y") { return 11; }
        else if (myClass == "x") { return 213; }
        else if (myClass == "r") { return 997; }
        else if (myClass == "n") { return 1135; }
        // For an unknown code, 0 is returned, so that code reads as a class with no players.
        Debug.Log("wrong value!!!");
        return 0;
    }


    //vraća index od kojeg počinju igrači određene klase
    public int getClassStart(string myClass, bool rOverride = false)
    {
        // Every known code returns 1; only "r" can differ. With rOverride set, Random.Range(0,
        // 100) on ints yields 0 to 99. Values 67 to 99 (33 of 100) return 1, and the other 67
        // return 20. With rOverride false, "r" behaves like the rest.
        if (myClass == "l") { return 1; }
        else if (myClass == "i") { return 1; }
        else if (myClass == "p") { return 1; }
        else if (myClass == "o") { return 1; }
        else if (myClass == "s") { return 1; }
        else if (myClass == "t") { return 1; }
        else if (myClass == "f") { return 1; }
        else if (myClass == "y") { return 1; }
        else if (myClass == "x") { return 1; }
        else if (myClass == "r") { if (!rOverride) return 1; else { if (Random.Range(0, 100) > 66) return 1; else return 20; } }
        else if (myClass == "n") { return 1; }
        // Returns 0, unlike the 1 that every known code gives, so a caller can tell a bad code
        // from a real start.
        Debug.Log("wrong value!!!");
        return 0;
    }


    //vraća vrijednost koja je bitna za sortiranje i optimizaciju
    public string getClassPriority(string myClass)
    {
        // Priorities are single-digit strings, from "6" for "l" down to "1" for "n". Because each
        // is one digit, they order the same whether compared as text or parsed as numbers. Each
        // check returns at once, so the order of these ifs does not change the result.
        if (myClass == "l") return "6";
        if (myClass == "x") return "5";
        if (myClass == "i") return "3";
        if (myClass == "p") return "4";
        if (myClass == "o") return "4";
        if (myClass == "s") return "4";
        if (myClass == "t") return "4";
        if (myClass == "f") return "4";
        if (myClass == "y") return "5";
        if (myClass == "r") return "2";
        if (myClass == "n") return "1";
        // "0" sorts below every valid priority.
        Debug.Log("wrong value!!!");
        return "0";
    }


    //setter
    public void setCard(string myClass, GameObject thisCard)
    {
        // Each branch loads a sprite by path from a Resources folder and puts it on the card's
        // SpriteRenderer. thisCard must carry a SpriteRenderer, or GetComponent returns null and
        // the assignment throws. If no asset exists at the path, Resources.Load returns null and
        // the card ends up with no sprite.
        if (myClass == "r")
        {
            // "r" and "n" use separate gold sprites, goldRare and goldNonRare.
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/goldRare");
        }
        else if (myClass == "l")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/legendCard");
        }
        else if (myClass == "i")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/informCard");
        }
        else if (myClass == "p")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/ptgCard");
        }
        else if (myClass == "o")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/otwCard");
        }
        else if (myClass == "s")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/Scream");
        }
        else if (myClass == "t")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/totgs");
        }
        else if (myClass == "f")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/futmas");
        }
        else if (myClass == "y")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/toty");
        }
        else if (myClass == "x")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/tots");
        }
        else if (myClass == "n")
        {
            thisCard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardLooks/goldNonRare");
        }
        else
        {
            // An unknown code only logs. The card keeps whatever sprite it already had.
            Debug.Log("KARTA NE POSTOJI");
        }
    }

    //svi setteri za boju
    public void colorSetter(string myClass, bool isNoAlpha, GameObject playerNameObject, GameObject playerRatingObject,
        GameObject playerPositionObject, GameObject playerPaceObject, GameObject playerShootObject, GameObject playerPassingObject, GameObject playerDribblingObject,
        GameObject playerDefensiveObject, GameObject playerPhysicalObject)
    {
        // In each branch, isNoAlpha keeps the same RGB but sets alpha to 0, making the text fully
        // transparent instead of opaque. Channels are written as value/255; for example, 51f/255
        // is 0.2 and 204f/255 is 0.8. Each GameObject needs a UI Text component. Codes "l", "r",
        // "n" and unknown codes match no branch here, so no colour changes and nothing is logged.
        if (myClass == "i")
        {
            //za name
            Color color = new Color(255f / 255, 255f / 255, 0.5f, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 0.5f, 0f / 255);
            // For "i", the name and all six stats get the same pale yellow (1, 1, 0.5). Rating and
            // position are not touched and keep their current colour.
            playerNameObject.GetComponent<Text>().color = color;
            //za ostatkk
            color = new Color(255f / 255, 255f / 255, 0.5f, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 0.5f, 0f / 255);
            playerPaceObject.GetComponent<Text>().color = color;
            playerShootObject.GetComponent<Text>().color = color;
            playerPassingObject.GetComponent<Text>().color = color;
            playerDribblingObject.GetComponent<Text>().color = color;
            playerDefensiveObject.GetComponent<Text>().color = color;
            playerPhysicalObject.GetComponent<Text>().color = color;
        }

        else if (myClass == "y")
        {
            //za rating i position
            Color color = new Color(255f / 255, 255f / 255, 0.5f, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 0.5f, 0f / 255);
            // For "y", all nine texts get the same pale yellow. The three assignments build
            // identical colours.
            playerRatingObject.GetComponent<Text>().color = color;
            playerPositionObject.GetComponent<Text>().color = color;
            //za name
            color = new Color(255f / 255, 255f / 255, 0.5f, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 0.5f, 0f / 255);
            playerNameObject.GetComponent<Text>().color = color;
            //za ostatkk
            color = new Color(255f / 255, 255f / 255, 0.5f, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 0.5f, 0f / 255);
            playerPaceObject.GetComponent<Text>().color = color;
            playerShootObject.GetComponent<Text>().color = color;
            playerPassingObject.GetComponent<Text>().color = color;
            playerDribblingObject.GetComponent<Text>().color = color;
            playerDefensiveObject.GetComponent<Text>().color = color;
            playerPhysicalObject.GetComponent<Text>().color = color;
        }

        else if (myClass == "x")
        {
            // "x" uses the same pale yellow as "y", but it leaves rating and position as they are.
            Color color = new Color(255f / 255, 255f / 255, 0.5f, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 0.5f, 0f / 255);
            playerNameObject.GetComponent<Text>().color = color;
            playerPaceObject.GetComponent<Text>().color = color;
            playerShootObject.GetComponent<Text>().color = color;
            playerPassingObject.GetComponent<Text>().color = color;
            playerDribblingObject.GetComponent<Text>().color = color;
            playerDefensiveObject.GetComponent<Text>().color = color;
            playerPhysicalObject.GetComponent<Text>().color = color;
        }

        else if (myClass == "t")
        {
            //za rating i position
            Color color = new Color(0f / 255, 51f / 255, 204f / 255, 255f / 255); if (isNoAlpha) color = new Color(0f / 255, 51f / 255, 204f / 255, 0f / 255);
            // For "t", all nine texts get the blue (0, 0.2, 0.8).
            playerRatingObject.GetComponent<Text>().color = color;
            playerPositionObject.GetComponent<Text>().color = color;
            //za name
            color = new Color(0f / 255, 51f / 255, 204f / 255, 255f / 255); if (isNoAlpha) color = new Color(0f / 255, 51f / 255, 204f / 255, 0f / 255);
            playerNameObject.GetComponent<Text>().color = color;
            //za ostatkk
            color = new Color(0f / 255, 51f / 255, 204f / 255, 255f / 255); if (isNoAlpha) color = new Color(0f / 255, 51f / 255, 204f / 255, 0f / 255);
            playerPaceObject.GetComponent<Text>().color = color;
            playerShootObject.GetComponent<Text>().color = color;
            playerPassingObject.GetComponent<Text>().color = color;
            playerDribblingObject.GetComponent<Text>().color = color;
            playerDefensiveObject.GetComponent<Text>().color = color;
            playerPhysicalObject.GetComponent<Text>().color = color;
        }

        else if (myClass == "f")
        {
            //za rating i position
            Color color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 255f / 255, 0f / 255);
            // For "f", all nine texts get white (1, 1, 1).
            playerRatingObject.GetComponent<Text>().color = color;
            playerPositionObject.GetComponent<Text>().color = color;
            //za name
            color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 255f / 255, 0f / 255);
            playerNameObject.GetComponent<Text>().color = color;
            //za ostatkk
            color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 255f / 255, 0f / 255);
            playerPaceObject.GetComponent<Text>().color = color;
            playerShootObject.GetComponent<Text>().color = color;
            playerPassingObject.GetComponent<Text>().color = color;
            playerDribblingObject.GetComponent<Text>().color = color;
            playerDefensiveObject.GetComponent<Text>().color = color;
            playerPhysicalObject.GetComponent<Text>().color = color;
        }


        else if (myClass == "o")
        {

            //za statistike
            Color color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 255f / 255, 0f / 255);
            // For "o", the six stats get white first.
            playerPaceObject.GetComponent<Text>().color = color;
            playerShootObject.GetComponent<Text>().color = color;
            playerPassingObject.GetComponent<Text>().color = color;
            playerDribblingObject.GetComponent<Text>().color = color;
            playerDefensiveObject.GetComponent<Text>().color = color;
            playerPhysicalObject.GetComponent<Text>().color = color;

            //za ostalo
            color = new Color(255f / 255, 255f / 255, 0.5f, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 255f / 255, 0.5f, 0f / 255);
            // The name, rating and position then get pale yellow. The two sets of objects don't
            // overlap, so the order of these steps doesn't matter.
            playerNameObject.GetComponent<Text>().color = color;
            playerRatingObject.GetComponent<Text>().color = color;
            playerPositionObject.GetComponent<Text>().color = color;

        }

        else if (myClass == "s")
        {
            //za name
            Color color = new Color(0f / 255, 0f / 255, 0f / 255, 255f / 255); if (isNoAlpha) color = new Color(0f / 255, 0f / 255, 0f / 255, 0f / 255);
            // For "s", only the name is black. With isNoAlpha, even the black becomes fully
            // transparent.
            playerNameObject.GetComponent<Text>().color = color;

            //za ostatkk
            color = new Color(255f / 255, 0.45f, 0f / 255, 255f / 255); if (isNoAlpha) color = new Color(255f / 255, 0.45f, 0f / 255, 0f / 255);
            // Rating, position and the six stats share orange (1, 0.45, 0).
            playerRatingObject.GetComponent<Text>().color = color;
            playerPositionObject.GetComponent<Text>().color = color;
            playerPaceObject.GetComponent<Text>().color = color;
            playerShootObject.GetComponent<Text>().color = color;
            playerPassingObject.GetComponent<Text>().color = color;
            playerDribblingObject.GetComponent<Text>().color = color;
            playerDefensiveObject.GetComponent<Text>().color = color;
            playerPhysicalObject.GetComponent<Text>().color = color;
        }

        else if (myClass == "p")
        {
            // Unlike the other branches, "p" starts with the transparent colours and switches to
            // opaque when isNoAlpha is false; the outcome is the same.
            Color color = new Color(255f / 255, 255f / 255, 255f / 255, 0f / 255);
            // The stat colour works out to (0.8, 1, 0.2), a yellow-green.
            Color colors = new Color(0.8f, 255f / 255, 51f / 255, 0f / 255);

            if (!isNoAlpha) color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);
            if (!isNoAlpha) colors = new Color(0.8f, 255f / 255, 51f / 255, 255f / 255);

            // For "p", rating and position are not set, and only the name gets white.
            playerNameObject.GetComponent<Text>().color = color;
            playerPaceObject.GetComponent<Text>().color = colors;
            playerShootObject.GetComponent<Text>().color = colors;
            playerPassingObject.GetComponent<Text>().color = colors;
            playerDribblingObject.GetComponent<Text>().color = colors;
            playerDefensiveObject.GetComponent<Text>().color = colors;
            playerPhysicalObject.GetComponent<Text>().color = colors;
        }
    }
}
