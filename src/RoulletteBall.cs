/*
 * While run is set, moves the ball around target about the -Z axis at speed degrees per second on
 * each physics step.
 */
using UnityEngine;

public class RoulletteBall : MonoBehaviour
{
    public float speed;
    public Transform target;
    public bool run;

    Vector3 startPosition = new Vector3(336f, 0f, 0f);
    Vector3 zAxis = new Vector3(0, 0, -1);

    public void Run(bool running)
    {
        // Starting puts the ball back at a fixed local point, so each run begins at the same
        // radius.
        if(running)
            this.transform.localPosition = startPosition;

        run = running;
    }

    void FixedUpdate()
    {
        if(!run)
            return;

        transform.RotateAround(target.position, zAxis, speed * Time.deltaTime);
    }
}
