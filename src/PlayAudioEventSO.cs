/*
 * Asset-based event channel relaying an AudioClip to subscribers.
 */
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Event/PlayAudioEventSO")]
public class PlayAudioEventSO : ScriptableObject
{
    public UnityAction<AudioClip> OnEventRaised;

    public void RaiseEvent(AudioClip audioClip)
    {
        // The null-conditional invoke makes raising without listeners a no-op.
        OnEventRaised?.Invoke(audioClip);
    }
}
