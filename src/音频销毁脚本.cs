using UnityEngine;

public class 音频销毁脚本 : MonoBehaviour
{
    private AudioSource 音频源;
    void Start()
    {
        音频源 = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        // Once the clip ends the player goes back to the pool and the script disables itself until
        // 播放音效 enables it again; the volume is reset to 1 so a reused player does not keep a
        // quieter setting.
        if (!音频源.isPlaying)
        {
            音频源.volume = 1f;
            ObjectPool.Instance.PushObject(this.gameObject);
            this.enabled = false;
        }
    }
}
