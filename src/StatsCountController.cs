/*
 * Loads saved play statistics from PlayerPrefs once in Awake and writes them into UI Text labels:
 * jumps, games played, total and average score across seven level kinds, highest score and colour
 * hits. When colour-hit data exists, FindFavouriteColour tints the favourite-colour label and sets
 * exactly one of the four round1 flags. Update is empty, so the labels keep the values read at
 * load.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsCountController : MonoBehaviour
{

    public Text colourshittext;
    public Text favouritecolourtext;
    
    public Text jumptext;
    public Text averagelap;
  public Text gamesplayed;

  public Text totalscoretext;
   
  public Text highescoreevertext;

    public int blue;
    public int purple;
    public int yellow;
    public int green;

    public bool purpleround1;
    public bool blueround1;
    public bool greenround1;
    public bool yellowround1;

    /// <summary>
    /// Static, so one value is shared by all instances of this class rather than held per
    /// component.
    /// </summary>
    public static int colourshittotal;

    public int jumpstotal;



    public int circlegamesplayed;
    public int cicletotalscore;

    public int diamondgamesplayed;
    public int diamondtotalscore;

    public int linegamesplayed;
    public int linetotalscore;

    public int squaregamesplayed;
    public int squaretotal;

    public int trianglegamesplayed;
    public int triangletotal;

    public int hexagongamesplayed;
    public int hexagontotal;

    public int curvegamesplayed;
    public int curvetotal;


    public int totalscore;
    public int totalGamesPlayed;
    /// <summary>
    /// Integer mean of totalscore over totalGamesPlayed, truncated, so 25 points over 2 games gives
    /// 12.
    /// </summary>
    public int totalaverage;

    public int highestscoreever;

 


    void Awake()
    {
      // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install this and the reads
      // below load zeros.
      highestscoreever = PlayerPrefs.GetInt("highestscoreever");

        cicletotalscore = PlayerPrefs.GetInt("CircleTotal");
        circlegamesplayed = PlayerPrefs.GetInt("CircleGamesPlayed");

        diamondtotalscore = PlayerPrefs.GetInt("DiamondTotal");
        diamondgamesplayed = PlayerPrefs.GetInt("DiamondGamesPlayed");

        linetotalscore = PlayerPrefs.GetInt("LineTotal");
        linegamesplayed = PlayerPrefs.GetInt("LineGamesPlayed");

        squaretotal = PlayerPrefs.GetInt("SquareTotal");
        squaregamesplayed = PlayerPrefs.GetInt("SquareGamesPlayed");

        triangletotal = PlayerPrefs.GetInt("TriangleTotal");
        trianglegamesplayed = PlayerPrefs.GetInt("TriangleGamesPlayed");

        hexagontotal = PlayerPrefs.GetInt("HexagonTotal");
        hexagongamesplayed = PlayerPrefs.GetInt("HexagonGamesPlayed");

        curvetotal = PlayerPrefs.GetInt("CurveTotal");
        curvegamesplayed = PlayerPrefs.GetInt("CurveGamesPlayed");

        jumpstotal = PlayerPrefs.GetInt("totaljumps");

        // Appending an empty string turns the int into its decimal text; every label here uses the
        // same idiom.
        jumptext.text = jumpstotal + "";



       
            // The sums run once any level has been played. Inside, totalGamesPlayed is at least 1,
            // so the division cannot be by zero.
            if (circlegamesplayed + diamondgamesplayed + linegamesplayed + squaregamesplayed + trianglegamesplayed + hexagongamesplayed + curvegamesplayed > 0)
            {
               
                   totalscore = cicletotalscore + diamondtotalscore + linetotalscore + squaretotal + triangletotal + hexagontotal + curvetotal;
                   totalGamesPlayed = circlegamesplayed + diamondgamesplayed + linegamesplayed + squaregamesplayed + trianglegamesplayed + hexagongamesplayed + curvegamesplayed;
                   totalaverage = totalscore / totalGamesPlayed;

              
            
                }
                // These labels are written even when the sums above were skipped, and then they
                // show whatever the fields already held.
                averagelap.text = totalaverage + "";
           
            
            
            gamesplayed.text = totalGamesPlayed + "";
            totalscoretext.text = totalscore + "";
            highescoreevertext.text = highestscoreever + "";





        // Colour data is read only if the colourshit key was saved; otherwise the colour labels
        // and flags are left untouched.
        if (PlayerPrefs.HasKey("colourshit"))
        {
            colourshittotal = PlayerPrefs.GetInt("colourshit");

            blue = PlayerPrefs.GetInt("bluehittotal");
            purple = PlayerPrefs.GetInt("purplehittotal");
            yellow = PlayerPrefs.GetInt("yellowhittotal");
            green = PlayerPrefs.GetInt("greenhittotal");

            // Must run after the four colour counts are loaded, since it compares them.
            FindFavouriteColour();

            colourshittext.text = colourshittotal + "";


        }
    }

    void Update()
    {
        
      
    }


    /// <summary>
    /// Picks the highest hit count, checking yellow, purple, green, then blue, so ties go to the
    /// earliest: yellow 3, purple 3, green 1 selects yellow. Blue is reached only as the strict
    /// maximum, so one branch always runs and exactly one flag ends up true.
    /// </summary>
    void FindFavouriteColour()
    {
        if (yellow>= purple && yellow>= green && yellow>= blue)
        {
            // Only the label's colour changes here; this method never sets its text.
            favouritecolourtext.color = new Color(0.972f, 0.913f, 0.086f);
            yellowround1 = true;
            blueround1 = false;
            greenround1 = false;
            purpleround1 = false;
        }
        else
            if (purple >= yellow && purple >= green && purple >= blue)
        {
            favouritecolourtext.color = new Color(0.972f, 0.086f, 0.882f);
            purpleround1 = true;
            blueround1 = false;
            greenround1 = false;
            yellowround1 = false;
        }
        else
           if (green >= purple && green >= yellow && green >= blue)
        {
            favouritecolourtext.color = new Color(0.086f, 0.972f, 0.309f);
            greenround1 = true;
            blueround1 = false;
            purpleround1 = false;
            yellowround1 = false;
        }
        else
           if (blue >= yellow && blue >= purple && blue >= green)
            {
            favouritecolourtext.color = new Color(0.086f, 0.960f, 0.972f);
            blueround1 = true;
            greenround1 = false;
            purpleround1 = false;
            yellowround1 = false;
        }


       
    }



}
