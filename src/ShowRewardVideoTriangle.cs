using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Tapdaq;

/// <summary>
/// After a rewarded video on the triangle level, this doubles the shown lap count. The triangle
/// best and the overall record are raised when the doubled value beats them.
/// </summary>
public class ShowRewardVideoTriangle : MonoBehaviour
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
        BestScore = PlayerPrefs.GetInt("TriangleBest");
        highestscoreever = PlayerPrefs.GetInt("highestscoreever");
        click = GetComponent<AudioSource>();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    /// <summary>
    /// The reward handler is attached only while the offer is shown, as InitialiseBanner does with
    /// its ad callbacks.
    /// </summary>
    void OnEnable()
    {
        TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
    }

    void OnDisable()
    {
        TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
    }

    public void OnClick()
    {
        if (AdManager.IsRewardedVideoReady(rTag))
        {
            AdManager.ShowRewardVideo(rTag);
        }


    }

    /// <summary>
    /// The SDK reports a rewarded video watched to its end here; one closed early brings no reward.
    /// </summary>
    void OnRewardVideoValidated(TDVideoReward reward)
    {
        if (reward.RewardValid)
        {
            // The count is doubled once the video has been watched, for example 7 laps becomes 14.
            newlaps = laps * 2;
            LapAmount.text = "Laps : " + newlaps;
            if (newlaps > highestscoreever)
            {
                PlayerPrefs.SetInt("highestscoreever", newlaps);
            }
            if (newlaps > BestScore)
            {
                PlayerPrefs.SetInt("TriangleBest", newlaps);
            }
        }
    }

    public void Update()
    {
        // This is copied every frame so a watched video doubles the current count.
        laps = player.GetComponent<constantforcetriangle>().laps;
    }
}
