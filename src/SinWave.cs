/*
 * Moves the object in local space along x = 10·cos(t) and y = |5·sin(5t)|, so it bounces ten times
 * per horizontal sweep of about 6.3 seconds.
 */
using UnityEngine;

public class SinWave : MonoBehaviour
{
    private float index;
    private float amplitudeX = 10f;
    private float amplitudeY = 5f;
    private float omegaX = 1f;
    private float omegaY = 5f;
    public void Update()
    {
        index += Time.deltaTime;
        float x = amplitudeX * Mathf.Cos(omegaX * index);
        float y = Mathf.Abs(amplitudeY * Mathf.Sin(omegaY * index));
        transform.localPosition = new Vector3(x, y, 0);
    }
}
