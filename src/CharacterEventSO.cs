/*
 * Asset-based event channel relaying a Character to subscribers.
 */
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Event/CharacterEventSo")]
public class CharacterEventSO : ScriptableObject
{
    public UnityAction<Character> OnEventRaised;

    public void RaiseEvent(Character character)
    {
        // With no subscribers, raising does nothing.
        OnEventRaised?.Invoke(character);
    }
}
