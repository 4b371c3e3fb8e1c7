/*
 * On click, plays a sound and reloads the active scene by its build index, starting it over.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackHomeGameOver : MonoBehaviour
{
    public Button yourButton;
    public AudioSource click;
    void Start()
    {
        click = GetComponent< AudioSource >();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        Debug.Log("button home");
        click.Play();
        int scene = SceneManager.GetActiveScene().buildIndex;
        // Single mode unloads every other loaded scene first.
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
    }
}
