/*
 * Shifts local x by the camera delta times parallaxFactor: 1 follows the camera and 0 stays fixed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxLayer : MonoBehaviour
{
    public float parallaxFactor;

    public void Move(float delta)
    {
        Vector3 newpos = transform.localPosition;
        newpos.x -= delta * parallaxFactor;
        transform.localPosition = newpos;
    }
}
