/*
 * Checks the object's x position every frame and, when it has changed, raises onCameraTranslate
 * with old minus new x, so a move right by 2 reports -2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxCamera : MonoBehaviour
{
    public delegate void ParallaxCameraDelegate(float deltaMovement);
    public ParallaxCameraDelegate onCameraTranslate;
    private float oldPosition;

    void Start()
    {
        oldPosition = transform.position.x;
    }


    void Update()
    {
        if (transform.position.x != oldPosition)
        {
            if (onCameraTranslate != null)
            {
                float delta = oldPosition - transform.position.x;
                onCameraTranslate(delta);
            }
            // The stored position is updated even when nothing is subscribed, so later subscribers
            // never receive stale deltas.
            oldPosition = transform.position.x;
        }
    }
}
