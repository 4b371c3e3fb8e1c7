using UnityEngine;

/// <summary>
/// Drives the ball around the track. While enabled it moves this object along a loop of
/// waypoints, the outside set or the inside set, at speed units per second of scaled time. The
/// level script keeps it disabled until the run starts and calls it on taps, laps and gates.
/// </summary>
public class WaypointMover : MonoBehaviour
{
    public Transform[] outsideWaypoints;
    public Transform[] insideWaypoints;
    public float speed = 3f;
    // Added to the speed on each early lap.
    public float lapSpeedUp = 0.3f;
    // A purple gate multiplies the speed by this until normalTime.
    public float slowDownFactor = 0.5f;

    Transform[] waypoints;
    int current;
    int step = 1;
    float normalSpeed;

    void Awake()
    {
        waypoints = outsideWaypoints;
        normalSpeed = speed;
    }

    void Update()
    {
        Vector3 target = waypoints[current].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) < 0.001f)
        {
            current = (current + step + waypoints.Length) % waypoints.Length;
        }
    }

    // The tap to the inside lane: the same place on the loop, on the inside waypoints.
    public void changeTheWaypoints(string direction)
    {
        waypoints = insideWaypoints;
    }

    public void changeTheWaypointsBack(string direction)
    {
        waypoints = outsideWaypoints;
    }

    public void LapIncrease(string lap)
    {
        speed += lapSpeedUp;
    }

    // Walks the loop the other way: the waypoint just passed becomes the next one.
    public void ReverseDirection()
    {
        step = -step;
        current = (current + step + waypoints.Length) % waypoints.Length;
    }

    public void slowDownTime(string direction)
    {
        normalSpeed = speed;
        speed = speed * slowDownFactor;
    }

    public void normalTime(string direction)
    {
        speed = normalSpeed;
    }
}
