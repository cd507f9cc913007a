/*
 * Handles the match screen's continue button. While its label reads RESUME, it disables the button
 * and clears insertingText on the MatchMain of the object tagged CANVAS. With any other label, it
 * opens the win panel and fills it with the final score read from the endGame preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class matchMiniScript : MonoBehaviour {
  public void resumeGame() {
    if (transform.GetChild(1).GetChild(0).GetComponent<Text>().text == "RESUME") {
      transform.GetChild(1).GetComponent<Button>().interactable = false;
      GameObject.FindWithTag("CANVAS").GetComponent<MatchMain>().insertingText = false;
    } else {
      Transform winPanel = GameObject.FindWithTag("CANVAS").GetComponent<MatchMain>().winPanel.transform;
      winPanel.gameObject.SetActive(true);
      // endGame holds four colon-separated fields: club, score, opponent, score. "A:2:B:1" gives a
      // 2 to 1 result and the win message. A name containing a colon would shift the fields.
      string endGame = PlayerPrefs.GetString("endGame");
      string clubName = endGame.Split(':')[0];
      int clubScore = int.Parse(endGame.Split(':')[1]);
      string opponentName = endGame.Split(':')[2];
      int opponentScore = int.Parse(endGame.Split(':')[3]);

      winPanel.GetChild(0).GetChild(2).GetComponent<Text>().text = "<color=#ffff00ff>"+clubName+"</color> - <color=#ffff00ff>"+opponentName+"</color> "+clubScore+":"+opponentScore;

      if (clubScore>opponentScore) {
        // Only a win sets the panel image to opaque white.
        winPanel.GetChild(0).GetChild(0).GetComponent<Image>().color =new Color(1,1,1,1);
        winPanel.GetChild(0).GetChild(3).GetComponent<Text>().text ="You WON!\nContinue opening packs and upgrading your team to stay the best!";
      }else if (clubScore<opponentScore) {
        winPanel.GetChild(0).GetChild(3).GetComponent<Text>().text ="You LOSE!\nTry opening more packs and upgrading your team!";
      }else {
        winPanel.GetChild(0).GetChild(3).GetComponent<Text>().text ="It's a TIE!\nUpgrade your team and surely you will win next time!";
      }
    }
  }
}
