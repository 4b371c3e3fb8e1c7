/*
 * Saves "diamond" under the levelname key and closes the level panel through the ShowLevels flags,
 * resuming time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class startleveldiamond : MonoBehaviour
{
    public Button yourButton;
    public AudioSource click;
    public GameObject RemoveLevels;

    void Start()
    {
        click = GetComponent<AudioSource>();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        click.Play();
        PlayerPrefs.SetString("levelname", "diamond");
        // Both flags are set because ShowLevels unpauses only while removeLevels alone is true.
        RemoveLevels.GetComponent<ShowLevels>().removeLevels = true;
        RemoveLevels.GetComponent<ShowLevels>().showLevels = false;
    }
}
