/*
 * Shows saved triangle-level statistics, best, total and integer average, in three Text labels
 * once in Awake, reading them from PlayerPrefs. The labels are enabled only if a triangle
 * games-played count was ever saved; otherwise all three are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class trianglescoremanager : MonoBehaviour
{

    private int TriangleBestInt;
    private int TriangleTotalInt;
    private int TriangleAverageInt;

    private int TriangleGamesPlayed;
    public Text TriangleBest;
    public Text TriangleTotal;
    public Text TriangleAverage;
  
  

    void Awake()
    {

        if (PlayerPrefs.HasKey("TriangleGamesPlayed"))
        {
            TriangleBest.GetComponent<Text>().enabled = true;
            TriangleTotal.GetComponent<Text>().enabled = true;
            TriangleAverage.GetComponent<Text>().enabled = true;

            // Each stat is read only if its key exists, so a missing key leaves that label's text
            // as set in the scene.
            if (PlayerPrefs.HasKey("TriangleBest"))
            {

                TriangleBestInt = PlayerPrefs.GetInt("TriangleBest");
                TriangleBest.text = "Best:" + TriangleBestInt;


            }

            if (PlayerPrefs.HasKey("TriangleTotal"))
            {

                TriangleTotalInt = PlayerPrefs.GetInt("TriangleTotal");
                TriangleTotal.text = "Total:" + TriangleTotalInt;


            }



            if (PlayerPrefs.HasKey("TriangleGamesPlayed"))
            {
                TriangleGamesPlayed = PlayerPrefs.GetInt("TriangleGamesPlayed");
                // Integer division truncates: a total of 50 over 3 games shows Avg:16. A missing
                // total leaves TriangleTotalInt at 0.
                TriangleAverageInt = TriangleTotalInt / TriangleGamesPlayed;
                TriangleAverage.text = "Avg:" + TriangleAverageInt;


            }
        }
        else
        {

            TriangleBest.GetComponent<Text>().enabled = false;
            TriangleTotal.GetComponent<Text>().enabled = false;
            TriangleAverage.GetComponent<Text>().enabled = false;


        }

    }
}
