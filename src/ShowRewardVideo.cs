using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Tapdaq;

/// <summary>
/// After a rewarded video on the circle level, this doubles the shown lap count. The circle best
/// and the overall record are raised when the doubled value beats them.
/// </summary>
public class ShowRewardVideo : MonoBehaviour
{
    public string rTag = "reward";
    public Button yourButton;
    public AudioSource click;
    public Text LapAmount;
    public int laps;
    public int newlaps;
    public GameObject player;
    public int highestscoreever;
    public int BestScore;
    public string sceneName;

    void Start()
    {
        Scene scene = SceneManager.GetActiveScene();
        sceneName = scene.name;
        BestScore = PlayerPrefs.GetInt("CircleBest");
        highestscoreever = PlayerPrefs.GetInt("highestscoreever");
        click = GetComponent<AudioSource>();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        if (AdManager.IsRewardedVideoReady(rTag))
        {
            AdManager.ShowRewardVideo(rTag);
            // The count is doubled right after the show request, for example 7 laps becomes 14.
            newlaps = laps * 2;
            LapAmount.text = "Laps : " + newlaps;
            // Hiding and disabling the button stops the doubling from being taken again.
            yourButton.GetComponent<Image>().enabled = false;
            yourButton.GetComponent<Button>().enabled = false;
            if (newlaps > highestscoreever)
            {
                PlayerPrefs.SetInt("highestscoreever", newlaps);
            }
            if (newlaps > BestScore)
            {
                PlayerPrefs.SetInt("CircleBest", newlaps);
            }
        }
    }

    public void Update()
    {
        // This is copied every frame so a click always doubles the current count.
        laps = player.GetComponent<constantForceScript>().laps;
    }
}
