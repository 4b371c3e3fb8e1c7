/*
 * Gives a trap object a public isDead flag; Start does nothing.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{

    public bool isDead;
    void Start()
    {
        
    }
}
