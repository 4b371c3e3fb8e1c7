using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved currency and best lap during play, re-reading the currency each frame.
/// </summary>
public class JoltzInGameCounter : MonoBehaviour
{

    public Text staramount;
    public Text highestlap;
    public static int starTotal;
    public static int highestlapint;

    // Use this for initialization
    void Start()
    {

        // GetInt gives 0 when no lap has been saved yet.
        highestlapint = PlayerPrefs.GetInt("highestscoreever");

        starTotal = PlayerPrefs.GetInt("myjoltz");


        if (PlayerPrefs.HasKey("myjoltz"))
        {

            //load the number of jewels that you have
            starTotal = PlayerPrefs.GetInt("myjoltz");

            //print the number of stars in the top UI and in UI
            staramount.text = "" + starTotal;
            // The best lap is written only at start, so a new record shows after a reload.
            highestlap.text = "Highest Lap : " + highestlapint;

        }
        else
        {
            PlayerPrefs.SetInt("myjoltz", 0);

        }
    }

    void Update()
    {

        if (PlayerPrefs.HasKey("myjoltz"))
        {

            //load the number of jewels that you have
            starTotal = PlayerPrefs.GetInt("myjoltz");

            //print the number of stars in the top UI and in UI
            staramount.text = "" + starTotal;


        }
        else
        {
            PlayerPrefs.SetInt("myjoltz", 0);

        }
    }
}
