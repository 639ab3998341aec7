/*
 * Collects the ParallaxLayer components on this object's direct children and forwards every camera
 * x-delta to each of them. It does this by subscribing Move to a ParallaxCamera's translate event.
 * The camera comes from the inspector field, or else from the main camera, and the subscription is
 * removed on destroy.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxBackground : MonoBehaviour
{
    
    public ParallaxCamera parallaxCamera;
    List<ParallaxLayer> parallaxLayers = new List<ParallaxLayer>();
   void Start()
    {
        if (parallaxCamera == null)
        {
            parallaxCamera = Camera.main.GetComponent<ParallaxCamera>();
        }
        if (parallaxCamera != null)
        {
            parallaxCamera.onCameraTranslate += Move;
        }

        SetLayers();
    }

    void SetLayers()
    {
        parallaxLayers.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            ParallaxLayer layer = transform.GetChild(i).GetComponent<ParallaxLayer>();
            if (layer != null)
            {
                // Children without a ParallaxLayer are skipped but still use up an index, so the
                // names can have gaps, e.g. Layer-0, Layer-2.
                layer.name = "Layer-" + i;
                parallaxLayers.Add(layer);
            }

        }
    }

    void OnDestroy()
    {
        if (parallaxCamera != null)
        {
            parallaxCamera.onCameraTranslate -= Move;
        }
    }

    void Move(float delta)
    {


        foreach (ParallaxLayer layer in parallaxLayers)
        {
            layer.Move(delta);
        }
    }
}
