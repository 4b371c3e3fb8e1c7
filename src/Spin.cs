using UnityEngine;

public class Spin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // This turns -100 degrees per second about z, scaled by frame time.
        transform.Rotate(0, 0,-100 * Time.deltaTime);		
	}
}
