using UnityEngine;

public class Enemy_Car : MonoBehaviour
{
    public float speed;
    public Transform waypoints;

    /// <summary>
    /// waypointIndex is static, so every Enemy_Car shares it. Each Start resets it and each
    /// trigger advances it.
    /// </summary>
    public static int waypointIndex;
    public GameObject flames;
    private float rotation_speed = 1500;
    public float wheel_rotation_speed;
    public Transform[] wheels;
    bool flag;
    float savedSpeed;

    // Use this for initialization
    void Start()
    {
        print("waypoints childs count " + waypoints.childCount);
        waypointIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {

        transform.Translate(Vector3.forward * Time.deltaTime * speed);

        if (waypointIndex < waypoints.childCount)
        {
            float step = 2f * Time.deltaTime;
            Vector3 dir = (waypoints.GetChild(waypointIndex).position - transform.position);
            // The car turns at most 2 radians per second toward that waypoint while it keeps moving
            // forward.
            Vector3 newDir = Vector3.RotateTowards(transform.forward, dir, step, 100);

            transform.rotation = Quaternion.LookRotation(newDir);
        }

        wheels[0].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
        wheels[1].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
        wheels[2].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
        wheels[3].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "waypoints")
        {
            waypointIndex++;
            print(waypointIndex);
            // Past the last waypoint, steering stops and the car halts.
            if (waypoints.childCount == waypointIndex)
            {
                speed = 0;

            }


        }
    }
    public void stop_s()
    {
        // Speed is saved only when it is above zero, so a second call while stopped keeps the
        // earlier value for move_m.
        if (speed > 0)
        {
            savedSpeed = speed;
        }
        speed = 0;
    }
    public void move_m()
    {
        speed = savedSpeed;
    }
}
