/*
 * Slides this object left and right between point1 and point2, at a speed picked at random in
 * Start.
 */
using UnityEngine;

public class tileMovement : MonoBehaviour
{
    public float speed = 2f;
    public float point1 = -2.65f;
    public float point2 = -0.6645f;
    // Use this for initialization
    void Start()
    {
        speed = Random.Range(1.3f, 2.1f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(PingPong(point1, point2, Time.time * speed), transform.position.y, transform.position.z);
    }

    float PingPong(float pt1, float pt2, float tim)
    {
        // The triangle wave is symmetric, so negated time still starts at pt1 at time 0 and sweeps
        // a width of pt2 minus pt1, which is 1.9855 with the defaults.
        return Mathf.PingPong(-tim, pt2 - pt1) + pt1;
    }
}
