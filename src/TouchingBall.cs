/*
 * Plays the tick AudioSource when an object tagged Untagged enters this 2D trigger; Start and
 * Update are empty.
 */
using UnityEngine;

public class TouchingBall : MonoBehaviour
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
