using UnityEngine;

/// <summary>
/// On the main camera. The level script enables it when the run starts and sets shake on each tap
/// and hit: the camera then shakes briefly about its rest position, stands still there again and
/// clears shake.
/// </summary>
public class CompleteCameraController : MonoBehaviour
{
    public bool shake;
    public float shakeDuration = 0.2f;
    public float shakeAmount = 0.1f;

    Vector3 restPosition;
    float shakeTime;

    void Start()
    {
        restPosition = transform.position;
    }

    void Update()
    {
        if (shake == false)
        {
            return;
        }
        // Unscaled time, so a shake still ends while the game-over panel has frozen time.
        shakeTime += Time.unscaledDeltaTime;
        if (shakeTime < shakeDuration)
        {
            transform.position = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
        }
        else
        {
            transform.position = restPosition;
            shakeTime = 0;
            shake = false;
        }
    }
}
