/*
 * Tests three standalone pieces outside any match: PhysicsCheck ground detection against colliders
 * on set layers, the event-channel ScriptableObjects raised with and without a listener, and
 * CoroutineAwaiter's Task finishing only after its coroutine ends.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class PartTests
{
    [Fact]
    public void ground_check_is_true_only_over_a_collider_on_the_ground_layers()
    {
        Program.Boot();
        var ground = new GameObject("地面") { layer = 8 };
        ground.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
        var wall = new GameObject("墙") { layer = 3 };
        wall.AddComponent<BoxCollider2D>();
        wall.transform.position = new Vector3(20, 0, 0);
        var check = new GameObject("角色").AddComponent<PhysicsCheck>();
        check.落地检测半径 = 0.2f;
        // The mask takes only layer 8. The wall on layer 3 at x = 20 therefore never counts, even
        // with the check placed inside it.
        check.地面检测层 = 1 << 8;
        // The 10×1 box centred at the origin reaches up to y = 0.5. A 0.2 circle at y = 0.6 spans
        // 0.4 to 0.8 and touches it, while at y = 2 it spans 1.8 to 2.2 and does not.
        check.transform.position = new Vector3(0, 0.6f, 0);
        Program.Wait(0.05f);
        Assert.True(check.是否落地);
        check.transform.position = new Vector3(0, 2, 0);
        Program.Wait(0.05f);
        Assert.False(check.是否落地);
        check.transform.position = new Vector3(20, 0, 0);
        Program.Wait(0.05f);
        Assert.False(check.是否落地);
    }

    [Fact]
    public void event_channels_call_their_listener_and_do_nothing_without_one()
    {
        var fighter = ScriptableObject.CreateInstance<CharacterEventSO>();
        var audio = ScriptableObject.CreateInstance<PlayAudioEventSO>();
        // Raising with no listener subscribed must not throw.
        fighter.RaiseEvent(null);
        audio.RaiseEvent(null);
        Character got = null;
        AudioClip heard = null;
        var c = new GameObject("角色").AddComponent<Character>();
        var clip = new AudioClip();
        fighter.OnEventRaised += x => got = x;
        audio.OnEventRaised += x => heard = x;
        fighter.RaiseEvent(c);
        audio.RaiseEvent(clip);
        Assert.Same(c, got);
        Assert.Same(clip, heard);
    }

    static IEnumerator Wait(float s) { yield return new WaitForSeconds(s); }

    [Fact]
    public void the_awaiter_task_completes_when_the_coroutine_has_finished()
    {
        Program.Boot();
        // The coroutine waits 0.5 s, so the Task is still open at 0.4 s and done by 0.6 s.
        var awaiter = new CoroutineAwaiter(Wait(0.5f));
        Program.Wait(0.4f);
        Assert.False(awaiter.Task.IsCompleted);
        Program.Wait(0.2f);
        Assert.True(awaiter.Task.IsCompleted);
    }
}
