/*
 * Shows the circle mode's saved best, total and average from PlayerPrefs, or hides all three
 * labels when no games-played count has been saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class circleScoreManager : MonoBehaviour {
	int CircleBestInt;
	int CircleTotalInt;
	int CircleAverageInt;
	int CircleGamesPlayed;
	public Text CircleBest;
	public Text CircleTotal;
	public Text CircleAverage;
void Awake(){

 if(PlayerPrefs.HasKey ("CircleGamesPlayed")){
            CircleBest.GetComponent<Text> ().enabled = true;
            CircleTotal.GetComponent<Text> ().enabled = true;
            CircleAverage.GetComponent<Text> ().enabled = true;
            if (PlayerPrefs.HasKey ("CircleBest")) {
				CircleBestInt = PlayerPrefs.GetInt ("CircleBest");
				CircleBest.text = "Best:" + CircleBestInt;
			}

			if (PlayerPrefs.HasKey ("CircleTotal")) {
				CircleTotalInt = PlayerPrefs.GetInt ("CircleTotal");
				CircleTotal.text = "Total:" + CircleTotalInt;
			}

			// Always true here, given the outer check.
			if (PlayerPrefs.HasKey ("CircleGamesPlayed")) {
				CircleGamesPlayed = PlayerPrefs.GetInt ("CircleGamesPlayed");
				// Integer division truncates: a total of 250 over 3 games shows Avg:83; if no
				// total was saved, CircleTotalInt stays 0 and the average is 0.
				CircleAverageInt = CircleTotalInt / CircleGamesPlayed;
				CircleAverage.text = "Avg:" + CircleAverageInt;
			}
        }
        else{
            CircleBest.GetComponent<Text> ().enabled = false;
            CircleTotal.GetComponent<Text> ().enabled = false;
            CircleAverage.GetComponent<Text> ().enabled = false;
        }
}
}
