/*
 * On entering a 2D trigger, plays the tick sound only for colliders whose object is tagged
 * Untagged.
 */
using UnityEngine;

public class TouchingLevel : MonoBehaviour
{

    public AudioSource tick;
    void Start()
    {
        
    }

    void Update()
    {
        
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Untagged")
        {
            tick.GetComponent<AudioSource>().Play();
        }
    }
}
