/*
 * Blurs the camera image through _material while enabled; 径向模糊 enables it, and a coroutine
 * disables it after the given seconds.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class RadialBlur : MonoBehaviour
{

    public Material _material;

    public float 模糊时间 = 0;
    [Range(0f, 20f)]
    public float 模糊强度 = 0;
    public bool 是否启用 = false;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (是否启用)
        {
            if (_material != null)
            {
                _material.SetFloat("_BlurAmount", 模糊强度);
                Graphics.Blit(src, dest, _material);
            }
            else
            {
                // With no material, the image is copied unchanged.
                Graphics.Blit(src, dest);
            }
        }
        else
        {
            Graphics.Blit(src, dest);
        }
    }

    public void 径向模糊(float 强度, float 时间)
    {
        // Calls made while a blur is active are ignored, so the running blur is neither
        // strengthened nor extended.
        if (!是否启用)
        {
            模糊强度 = 强度;
            模糊时间 = 时间;
            是否启用 = true;
            StartCoroutine(关闭倒计时(时间));
        }
    }

    IEnumerator 关闭倒计时(float time)
    {
        yield return new WaitForSeconds(time);
        是否启用 = false;
    }
}
