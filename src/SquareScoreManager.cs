/*
 * Fills the Square best, total and average labels from saved PlayerPrefs values in Awake, before
 * any Start runs, or hides all three when no Square game count has been saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class SquareScoreManager : MonoBehaviour
{
    int SquareBestInt;
    int SquareTotalInt;
    int SquareAverageInt;
    int SquareGamesPlayed;
    public Text SquareBest;
    public Text SquareTotal;
    public Text SquareAverage;

    void Awake()
    {
        if (PlayerPrefs.HasKey("SquareGamesPlayed"))
        {
            SquareBest.GetComponent<Text>().enabled = true;
            SquareTotal.GetComponent<Text>().enabled = true;
            SquareAverage.GetComponent<Text>().enabled = true;
            // A label whose key is missing stays visible with whatever text it had in the scene.
            if (PlayerPrefs.HasKey("SquareBest"))
            {
                SquareBestInt = PlayerPrefs.GetInt("SquareBest");
                SquareBest.text = "Best:" + SquareBestInt;
            }
            if (PlayerPrefs.HasKey("SquareTotal"))
            {
                SquareTotalInt = PlayerPrefs.GetInt("SquareTotal");
                SquareTotal.text = "Total:" + SquareTotalInt;
            }
            if (PlayerPrefs.HasKey("SquareGamesPlayed"))
            {
                SquareGamesPlayed = PlayerPrefs.GetInt("SquareGamesPlayed");
                // Integer division truncates: a total of 23 over 4 games shows Avg:5. A missing
                // total leaves SquareTotalInt at 0, so the average is 0.
                SquareAverageInt = SquareTotalInt / SquareGamesPlayed;
                SquareAverage.text = "Avg:" + SquareAverageInt;
            }
        }
        else
        {
            SquareBest.GetComponent<Text>().enabled = false;
            SquareTotal.GetComponent<Text>().enabled = false;
            SquareAverage.GetComponent<Text>().enabled = false;
        }
    }
}
