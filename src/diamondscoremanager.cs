/*
 * Reads the Diamond mode's saved best, total and games-played once in Awake and writes them to
 * three texts. The texts are hidden entirely when no games-played key exists. With the key
 * present, any text whose own key is missing keeps whatever text it already had.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class diamondscoremanager : MonoBehaviour {

    private int DiamondBestInt;
    private int DiamondTotalInt;
    private int DiamondAverageInt;
    private int DiamondGamesPlayed;

    public Text DiamondBest;
    public Text DiamondTotal;
    public Text DiamondAverage;

    void Awake()
    {
        if (PlayerPrefs.HasKey("DiamondGamesPlayed"))
        {
            DiamondBest.GetComponent<Text>().enabled = true;
            DiamondTotal.GetComponent<Text>().enabled = true;
            DiamondAverage.GetComponent<Text>().enabled = true;


            if (PlayerPrefs.HasKey("DiamondBest"))
            {

                DiamondBestInt = PlayerPrefs.GetInt("DiamondBest");
                DiamondBest.text = "Best:" + DiamondBestInt;

            }
            
            // If this key is missing, DiamondTotalInt is still 0 when the average is computed.
            if (PlayerPrefs.HasKey("DiamondTotal"))
            {
                DiamondTotalInt = PlayerPrefs.GetInt("DiamondTotal");
                DiamondTotal.text = "Total:" + DiamondTotalInt;
            }

            if (PlayerPrefs.HasKey("DiamondGamesPlayed"))
            {
                DiamondGamesPlayed = PlayerPrefs.GetInt("DiamondGamesPlayed");
                // The average is a whole number, rounded down for positive values; 17 over 3 games
                // gives "Avg:5".
                DiamondAverageInt = DiamondTotalInt/ DiamondGamesPlayed;
                DiamondAverage.text = "Avg:" + DiamondAverageInt;
            }

        }
        else
        {
            DiamondBest.GetComponent<Text>().enabled = false;
            DiamondTotal.GetComponent<Text>().enabled = false;
            DiamondAverage.GetComponent<Text>().enabled = false;
        }

    }
}
