/*
 * Shows the Curve mode's saved best, total and average score on three texts, read once in Awake.
 * If "CurveGamesPlayed" was never saved, all three texts are disabled. Otherwise each text is
 * filled only when its key exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Curvescoremanager : MonoBehaviour {

    private int CurveBestInt;
    private int CurveTotalInt;
    private int CurveAverageInt;
    private int CurveGamesPlayed;

    public Text CurveBest;
    public Text CurveTotal;
    public Text CurveAverage;

    void Awake()
    {
        if (PlayerPrefs.HasKey("CurveGamesPlayed"))
        {
            CurveBest.GetComponent<Text>().enabled = true;
            CurveTotal.GetComponent<Text>().enabled = true;
            CurveAverage.GetComponent<Text>().enabled = true;

            if (PlayerPrefs.HasKey("CurveBest"))
            {

                CurveBestInt = PlayerPrefs.GetInt("CurveBest");
                CurveBest.text = "Best:" + CurveBestInt;

            }

            // Without "CurveTotal", CurveTotalInt stays 0, so the average below shows 0.
            if (PlayerPrefs.HasKey("CurveTotal"))
            {
                CurveTotalInt = PlayerPrefs.GetInt("CurveTotal");
                CurveTotal.text = "Total:" + CurveTotalInt;
            }

            if (PlayerPrefs.HasKey("CurveGamesPlayed"))
            {
                CurveGamesPlayed = PlayerPrefs.GetInt("CurveGamesPlayed");
                // Integer division truncates: a total of 25 over 4 games shows "Avg:6".
                CurveAverageInt = CurveTotalInt / CurveGamesPlayed;
                CurveAverage.text = "Avg:" + CurveAverageInt;
            }

        }
        else
        {
            CurveBest.GetComponent<Text>().enabled = false;
            CurveTotal.GetComponent<Text>().enabled = false;
            CurveAverage.GetComponent<Text>().enabled = false;
        }

    }
}
