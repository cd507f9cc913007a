/*
 * Fills one squad slot's player card from a player id: setPlayer splits the id, looks the player
 * up in the players database, scores how well the player's position fits the slot, and writes
 * names, stats and image addresses into the card's child objects. The card's first child holds the
 * image, flag, badge and text elements in a fixed order, and its second child holds the slot's
 * position text, which is hidden once a player is shown. resetPlayer clears the public data so the
 * slot reads as empty again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class squadPlayerLoader : MonoBehaviour {
	
	//UI Image
	GameObject playerNameObject;
	GameObject playerRatingObject;
	GameObject playerPositionObject;
	GameObject playerPaceObject;
	GameObject playerShootObject;
	GameObject playerPassingObject;
	GameObject playerDribblingObject;
	GameObject playerDefensiveObject;
	GameObject playerPhysicalObject;
	//End UI Image

	private string list,Name,Position,Pace,Shoot,Passing, Dribbling, Defending, Physical, Face, playerName, playerRating, playerPosition,
	playerPace, playerShoot, playerPassing, playerDribbling, playerDefensive, playerPhysical;
	/// <summary>
	/// Filled by setPlayer from the matching database row and cleared to empty strings by
	/// resetPlayer.
	/// </summary>
	public string Rating, Nation, Club, League;

	/// <summary>
	/// playerChem holds the 0 to 3 fit score from setChem; playerMaxChem and hasRed are only zeroed
	/// here, by resetPlayer.
	/// </summary>
	public int playerChem, playerMaxChem, hasRed;

	public List<string> totsPlayers;

	//Chemistry
	string[] verySimilarPositions = {"RB,RWB","LB,LWB","CM,CDM","CM,CAM","CAM,CF","RM,RW,RF","LM,LW,LF","ST,CF"};
	string[] someSimilarPositions = {"RB,CB,LB","CB,CDM","LB,LM","RB,RM","RWB,LWB,RM,RW","LWB,RWB,LM,LW","CDM,CB,CAM",
		"CM,LM,RM","CAM,CDM","RM,RB,LB,CM,LM", "LM,LB,RB,CM,RM", "CF,RF,LF", "ST,LF,RF"};
	//end

	void setChem(string playerPos, string thisPos)
	{
		// Scores the fit between the player's position and the slot's: 3 for equal, 2 if both
		// appear in one very similar group, 1 if both appear in one some-similar group, else 0.
		// Matching is substring containment on the group string; for example, RB against RWB hits
		// "RB,RWB" for 2, and ST against LF hits "ST,LF,RF" for 1.
		playerChem = 0;
		if (playerPos == thisPos) {
			playerChem = 3;
		}
		if (playerChem == 0) {
			foreach (string item in verySimilarPositions) {
				if (item.Contains (playerPos) && item.Contains (thisPos)) {
					playerChem = 2;
					break;
				}
			}
			if (playerChem == 0) {
				foreach (string item in someSimilarPositions) {
					if (item.Contains (playerPos) && item.Contains (thisPos)) {
						playerChem = 1;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the public fields and the held id but leaves the card's texts and images as they are.
	/// </summary>
	public void resetPlayer() {
		Rating = string.Empty;
		Nation = string.Empty;
		Club = string.Empty;
		League = string.Empty;
		playerChem = 0;
		playerMaxChem = 0;
		hasRed = 0;
		gameObject.GetComponent<LoadMyPlayerImages> ().holdingPlayer = string.Empty;
	}

	public void setPlayer(string playerId)
	{
		// The id packs the card type as its first character, a two-digit rating next and the name
		// after; for example, x85ABC gives x, 85 and ABC. Ids shorter than three characters make
		// Substring throw.
		string cardType = playerId.Substring (0, 1);
		string playerRate = playerId.Substring (1,2);
		string playerNameSql = playerId.Substring (3,playerId.Length-3);
			
		// Child indices 0 to 11 under the first child must match this order: image, flag, badge,
		// name, rating, position and six stats.
		GetComponent<LoadMyPlayerImages> ().playerImageObject = transform.GetChild (0).GetChild (0).gameObject;
		GetComponent<LoadMyPlayerImages> ().playerNationObject = transform.GetChild (0).GetChild (1).gameObject;
		GetComponent<LoadMyPlayerImages> ().playerClubObject = transform.GetChild (0).GetChild (2).gameObject;
		GetComponent<LoadMyPlayerImages> ().holdingPlayer = playerId;
		playerNameObject = transform.GetChild (0).GetChild (3).gameObject;
		playerRatingObject = transform.GetChild (0).GetChild (4).gameObject;
		playerPositionObject = transform.GetChild (0).GetChild (5).gameObject;
		playerPaceObject = transform.GetChild (0).GetChild (6).gameObject;
		playerShootObject = transform.GetChild (0).GetChild (7).gameObject;
		playerPassingObject = transform.GetChild (0).GetChild (8).gameObject;
		playerDribblingObject = transform.GetChild (0).GetChild (9).gameObject;
		playerDefensiveObject = transform.GetChild (0).GetChild (10).gameObject;
		playerPhysicalObject = transform.GetChild (0).GetChild (11).gameObject;

		// A playerController is added on first use so setCard and getClassList can run;
		// getClassList picks the table to query for this card type.
		if (!GetComponent<playerController>()) gameObject.AddComponent<playerController>();
		gameObject.GetComponent<playerController>().setCard(cardType,gameObject);

		list = GetComponent<playerController>().getClassList (cardType);
			
		// Select Player info from DataBase
		dbAccess db = GetComponent<dbAccess>();
		db.OpenDB("players18.db");
		// Double quotes in the name are doubled to stay inside the quoted literal; the rating is
		// appended unquoted, so it must be numeric text.
		ArrayList results = db.SingleSelectWhere(list,"*","name","=","\""+playerNameSql.Replace("\"", "\"\"")+"\" AND RATING="+playerRate+"");
                    
		if (results.Count > 0)
		{
			// Columns 1 to 13 of the first matching row are read; column 0 is not used.
			Name = ((string[])results[0])[1];
			Rating = ((string[])results[0])[2];
			Position = ((string[])results[0])[3];
			Pace = ((string[])results[0])[4];
			Shoot = ((string[])results[0])[5];
			Passing = ((string[])results[0])[6];
			Dribbling = ((string[])results[0])[7];
			Defending = ((string[])results[0])[8];
			Physical = ((string[])results[0])[9];
			Nation = ((string[])results[0])[10];
			Club = ((string[])results[0])[11];
			Face = ((string[])results[0])[12];
			League = ((string[])results[0]) [13];
		}
		db.CloseDB();
		// An id that matches no row leaves the card as it was.
		if (results.Count == 0) return;

		playerName = Name.ToUpper();
		playerRating = Rating;
		playerPosition = Position;

		// The slot's own position is read from the second child's text, so fit is scored before
		// that child is hidden at the end.
		setChem (playerPosition, transform.GetChild (1).GetComponent<Text> ().text);
			
		// Goalkeepers reuse the same six stat columns under goalkeeper labels.
		if (playerPosition != "GK") {
			playerPace = Pace + " PAC";
			playerShoot = Shoot + " SHO";
			playerPassing = Passing + " PAS";
			playerDribbling = Dribbling + " DRI";
			playerDefensive = Defending + " DEF";
			playerPhysical = Physical + " PHY";
		} else {
			playerPace = Pace + " DIV";
			playerShoot = Shoot + " HAN";
			playerPassing = Passing + " KIC";
			playerDribbling = Dribbling + " REF";
			playerDefensive = Defending + " SPE";
			playerPhysical = Physical + " POS";
		}
		// End Select Player info from DataBase

		//Player Image url
		GetComponent<LoadMyPlayerImages>().playerClubUrl = "https://cdn.futbin.com/content/fifa18/img/clubs/" + Club + ".png";
		GetComponent<LoadMyPlayerImages>().playerNationUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/flags/html5/40x25/"+Nation+".png";
		// A face value starting with p selects the player-heads image path, and any other value
		// selects the item image path. Loading starts only after all three addresses are set.
		if (Face.Substring(0,1) == "p") 
		{
			GetComponent<LoadMyPlayerImages>().playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/playerheads/html5/single/134x134/"+ Face + ".png";
		}
		else
			GetComponent<LoadMyPlayerImages>().playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/B1BA185F-AD7C-4128-8A64-746DE4EC5A82/2018/fut/items/images/players/html5/134x134/"+Face+".png";
		GetComponent<LoadMyPlayerImages> ().startLoadingForced ();
		//End Player Image url

		// Set Player Info
		GetComponent<playerController>().colorSetter(cardType, false, playerNameObject, playerRatingObject, playerPositionObject,
			playerPaceObject, playerShootObject, playerPassingObject, playerDribblingObject, playerDefensiveObject,
			playerPhysicalObject);
		// The texts are written after colorSetter has styled the same objects.
		playerNameObject.GetComponent<Text>().text = playerName.ToUpper();
		playerRatingObject.GetComponent<Text>().text = playerRating;
		playerPositionObject.GetComponent<Text>().text = playerPosition;
		playerPaceObject.GetComponent<Text>().text = playerPace;
		playerShootObject.GetComponent<Text>().text = playerShoot;
		playerPassingObject.GetComponent<Text>().text = playerPassing;
		playerDribblingObject.GetComponent<Text>().text = playerDribbling;
		playerDefensiveObject.GetComponent<Text>().text = playerDefensive;
		playerPhysicalObject.GetComponent<Text>().text = playerPhysical;
		// Hiding the slot's position label leaves only the filled card visible.
		transform.GetChild (1).gameObject.SetActive (false);
		// End Set Player Info
	}	
}
