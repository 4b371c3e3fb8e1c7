/*
 * Shows stored hexagon-mode statistics once, in Awake. If a games-played count has been saved, the
 * three labels are turned on and filled from PlayerPrefs with the best score, the total score, and
 * the total divided by games played. Otherwise all three labels are hidden. Nothing updates the
 * labels after Awake, so the scene must be loaded again to show new values.
 */
using UnityEngine.UI;
using UnityEngine;

public class hexagonscoremanager : MonoBehaviour
{
        private int HexagonBestInt;
        private int HexagonTotalInt;
        private int HexagonAverageInt;

        private int HexagonGamesPlayed;
        public Text HexagonBest;
        public Text HexagonTotal;
        public Text HexagonAverage;
        


    void Awake()
    {
        //check if key exists
        if (PlayerPrefs.HasKey("HexagonGamesPlayed")) {

            // Actives the score UI
            HexagonBest.GetComponent<Text>().enabled = true;
            HexagonTotal.GetComponent<Text>().enabled = true;
            HexagonAverage.GetComponent<Text>().enabled = true;

        //take whats there and display it
            //now add the best;
            if (PlayerPrefs.HasKey("HexagonBest"))
            {
                // Each label is filled only when its own key exists, so a missing key leaves that
                // label visible with whatever text it already had.
                HexagonBestInt = PlayerPrefs.GetInt("HexagonBest");
                HexagonBest.text = "Best:" + HexagonBestInt;
            }

            //now add the total;
            if (PlayerPrefs.HasKey("HexagonTotal"))
            {
                // The total is kept in a field because the average below reuses it; if this key is
                // missing the field stays 0.
                HexagonTotalInt = PlayerPrefs.GetInt("HexagonTotal");
                HexagonTotal.text = "Total:" + HexagonTotalInt;
            }

            //now add the average;
            if (PlayerPrefs.HasKey("HexagonGamesPlayed"))
            {
                HexagonGamesPlayed = PlayerPrefs.GetInt("HexagonGamesPlayed");
                // Integer division truncates: a total of 25 over 4 games gives Avg:6. A stored
                // games-played value of 0 makes this division throw DivideByZeroException.
                HexagonAverageInt = HexagonTotalInt / HexagonGamesPlayed;
                HexagonAverage.text = "Avg:" + HexagonAverageInt;
            }
            

        }
        else
        {
        //Deactive the score UI
        HexagonBest.GetComponent<Text>().enabled = false;
            HexagonTotal.GetComponent<Text>().enabled = false;
            HexagonAverage.GetComponent<Text>().enabled = false;
        }



    }
}
