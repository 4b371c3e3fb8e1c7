/*
 * Reads the line-mode statistics from PlayerPrefs once, in Awake. When LineGamesPlayed exists, the
 * best, total and average labels are enabled and each is set from its stored key. When it does not
 * exist, as before any line game has been recorded, all three labels are disabled.
 */
using UnityEngine.UI;
using UnityEngine;

public class linescoremanager : MonoBehaviour
{
        private int LineBestInt;
        private int LineTotalInt;
        private int LineAverageInt;

        private int LineGamesPlayed;
        public Text LineBest;
        public Text LineTotal;
        public Text LineAverage;

    
        


    void Awake()
    {
        //check if key exists
        if (PlayerPrefs.HasKey("LineGamesPlayed")) {

            // Actives the score UI
            LineBest.GetComponent<Text>().enabled = true;
            LineTotal.GetComponent<Text>().enabled = true;
            LineAverage.GetComponent<Text>().enabled = true;

        //take whats there and display it
            //now add the best;
            if (PlayerPrefs.HasKey("LineBest"))
            {
                // A label whose key is absent keeps its existing text but is still shown.
                LineBestInt = PlayerPrefs.GetInt("LineBest");
                LineBest.text = "Best:" + LineBestInt;
            }

            //now add the total;
            if (PlayerPrefs.HasKey("LineTotal"))
            {
                // LineTotalInt feeds the average below; without this key it stays 0 and the
                // average shows 0.
                LineTotalInt = PlayerPrefs.GetInt("LineTotal");
                LineTotal.text = "Total:" + LineTotalInt;
            }

            //now add the average;
            if (PlayerPrefs.HasKey("LineGamesPlayed"))
            {
                LineGamesPlayed = PlayerPrefs.GetInt("LineGamesPlayed");
                // Integer division drops the remainder: a total of 10 over 3 games gives Avg:3. A
                // stored games-played value of 0 would throw DivideByZeroException here.
                LineAverageInt = LineTotalInt / LineGamesPlayed;
                LineAverage.text = "Avg:" + LineAverageInt;
            }
            

        }
        else
        {
        //Deactive the score UI
         LineBest.GetComponent<Text>().enabled = false;
            LineTotal.GetComponent<Text>().enabled = false;
            LineAverage.GetComponent<Text>().enabled = false;
        }



    }
}
