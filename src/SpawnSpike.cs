/*
 * Counts elapsed frame time in timer and sets it back to zero once it reaches four seconds,
 * dropping any time past four.
 */
using System.Collections.Generic;
using UnityEngine;
public class SpawnSpike : MonoBehaviour
{

    public GameObject spike;
    public float timer=0;
    public GameObject prefab;
    private List<GameObject> SpikeList;
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
    
        timer += Time.deltaTime;
        if(timer >= 4)
        { 

            timer = 0;
        }

    }



   
}
