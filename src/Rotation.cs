/*
 * Spins the object continuously at the given degrees per second around each axis, scaled by frame
 * time.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public int XDegreesPerSecond;
    public int YDegreesPerSecond;
    public int ZDegreesPerSecond;

    void Update()
    {
        transform.Rotate(XDegreesPerSecond * Time.deltaTime, YDegreesPerSecond * Time.deltaTime, ZDegreesPerSecond * Time.deltaTime);
    }
}
