/*
 * Rotates this object or its parent about the Z axis each frame while spin is on, easing the speed
 * multiplier up toward full.
 */
using UnityEngine;

public class SpinFree : MonoBehaviour
{
    public float speed = 10f;
    [Tooltip("Spin: Yes or No")]
    public bool spin = false;
    [HideInInspector]
    public bool clockwise = true;
    [HideInInspector]
    public float direction = 1;
    [HideInInspector]
    public float directionChangeSpeed = 2;
    [Tooltip("Spin the parent object instead of the object this script is attached to")]
    public bool spinParent = false;

    void Update()
    {
        // Ramps the multiplier up to about 1, where it may overshoot by one frame's step. For
        // example, with directionChangeSpeed 2 it gains deltaTime per second, so going from 0 to 1
        // takes about one second.
        if (direction < 1)
        {
            direction += Time.deltaTime / (directionChangeSpeed / 2);
        }

        if (spin == true)
        {
            if (clockwise == true)
            {
                // spinParent needs the object to have a parent, because transform.parent is null
                // at the root.
                if (spinParent == true)
                {
                    // A positive angle about negative Z gives the clockwise case. The else branch
                    // turns about positive Z instead.
                    transform.parent.transform.Rotate(-Vector3.forward, speed * direction * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(-Vector3.forward, speed * direction * Time.deltaTime);
                }
            }
            else
            {
                if (spinParent == true)
                {
                    transform.parent.transform.Rotate(Vector3.forward, speed * direction * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(Vector3.forward, speed * direction * Time.deltaTime);
                }
            }
        }
    }
}
