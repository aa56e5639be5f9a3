// Stand-in for hoMove, the waypoint walker: it walks its object straight ahead instead of along
// a path of waypoints.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public float speed = 5f;
    public bool paused { get; private set; }

    public void Pause() => paused = true;
    public void Resume() => paused = false;

    void Update()
    {
        if (!paused) transform.position += transform.TransformDirection(Vector3.forward) * (speed * Time.deltaTime);
    }
}
