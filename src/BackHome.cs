/*
 * Makes a button play a click and tell the ShowStats component on RemoveLevels to clear and hide
 * its stats.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackHome : MonoBehaviour
{
    public Button yourButton;
    public AudioSource click;
    public GameObject RemoveLevels;
    public GameObject RemoveStore;
    // Use this for initialization
    void Start()
    {
        // Overrides any inspector-assigned source with this object's own AudioSource.
        click = GetComponent< AudioSource >();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        click.Play();
        RemoveLevels.GetComponent<ShowStats>().removeStats = true;
        RemoveLevels.GetComponent<ShowStats>().showStats = false;
    }
}
