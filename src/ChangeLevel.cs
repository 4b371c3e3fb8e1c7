/*
 * Lets each shape button record itself as the chosen level, with its price, when clicked. The
 * choice lives in static fields, so every instance shares one levelid and one cost and the most
 * recent click replaces earlier ones, while IfClicked is set per button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeLevel : MonoBehaviour
{
    public Button levelChangeButton;
    string levelskin;
    GameObject yes;
    public string levelname;
    /// <summary>
    /// Shared by all instances; holds the game object name of the last clicked shape.
    /// </summary>
    public static string levelid;
    public int stars;
    public static int cost;
    public bool IfClicked;
    public AudioSource clickedSound;
    void Start()
    {
        Button level = levelChangeButton.GetComponent< Button >();
        level.onClick.AddListener(OnClick);
    }
    void OnClick()
    {
        // The object's exact, case-sensitive name picks the branch; for example a button named
        // Hexagon sets cost to 5000, and a name matching none of the seven leaves everything
        // unchanged and plays nothing.
        if(this.gameObject.name == "Circle")
        {
            ChangeLevel.levelid = this.gameObject.name;
            ChangeLevel.cost = 0;
            // IfClicked is only set here, never cleared.
            this.IfClicked = true;
            this.clickedSound.Play();
        }
        if(this.gameObject.name == "Square")
        {
            ChangeLevel.levelid = this.gameObject.name;
            ChangeLevel.cost = 1000;
            this.IfClicked = true;
            this.clickedSound.Play();
        }
        if(this.gameObject.name == "Triangle")
        {
            ChangeLevel.levelid = this.gameObject.name;
            ChangeLevel.cost = 2000;
            this.IfClicked = true;
            this.clickedSound.Play();
        }
        if(this.gameObject.name == "Diamond")
        {
            ChangeLevel.levelid = this.gameObject.name;
            ChangeLevel.cost = 3000;
            this.IfClicked = true;
            this.clickedSound.Play();
        }
        if(this.gameObject.name == "Hexagon")
        {
            ChangeLevel.levelid = this.gameObject.name;
            ChangeLevel.cost = 5000;
            this.IfClicked = true;
            this.clickedSound.Play();
        }
        if(this.gameObject.name == "Line")
        {
            ChangeLevel.levelid = this.gameObject.name;
            ChangeLevel.cost = 10000;
            this.IfClicked = true;
            this.clickedSound.Play();
        }
        if(this.gameObject.name == "Curve")
        {
            ChangeLevel.levelid = this.gameObject.name;
            ChangeLevel.cost = 20000;
            this.IfClicked = true;
            this.clickedSound.Play();
        }
    }
}
