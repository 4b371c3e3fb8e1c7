using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the saved currency count into four labels; the static total is shared by every instance.
/// </summary>
public class JoltzCountController : MonoBehaviour {

    public Text staramount;
    public Text staramountStars;
    public Text staramountLevels;
    public static int starTotal;
    public Text staramountStore;

        // Use this for initialization
	    void Start () {
         
        // GetInt returns 0 for a missing key, so this read is 0 on a first run.
        starTotal = PlayerPrefs.GetInt("myjoltz");
        Debug.Log(starTotal);
        

            if (PlayerPrefs.HasKey("myjoltz"))
            {

                //load the number of jewels that you have
                starTotal = PlayerPrefs.GetInt("myjoltz");

                //print the number of stars in the top UI and in UI
                staramount.text = "" + starTotal;
                staramountStars.text = "" + starTotal;
                staramountLevels.text = "" + starTotal;
                staramountStore.text = "" + starTotal;

            }
            else
            {
                // Creates the key, so later frames take the branch that fills the labels.
                PlayerPrefs.SetInt("myjoltz", 0);

            }
	    }

        void Update()
        {

            // Re-read every frame, so the labels follow currency changes made anywhere else.
            if (PlayerPrefs.HasKey("myjoltz"))
            {

                //load the number of jewels that you have
                starTotal = PlayerPrefs.GetInt("myjoltz");

                //print the number of stars in the top UI and in UI
                staramount.text = "" + starTotal;
                staramountStars.text = "" + starTotal;
                staramountLevels.text = "" + starTotal;
            staramountStore.text = "" + starTotal;


            }
            else
            {
                PlayerPrefs.SetInt("myjoltz", 0);

            }
    }
}
