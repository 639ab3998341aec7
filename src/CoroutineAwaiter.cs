/*
 * Turns a coroutine into an awaitable Task by running it on 全局管理脚本.Instance as soon as the object
 * is constructed.
 */
using System.Collections;
using System.Threading.Tasks;


public class CoroutineAwaiter
{
    private TaskCompletionSource<object> tcs = new TaskCompletionSource<object>();

    public CoroutineAwaiter(IEnumerator enumerator)
    {
        全局管理脚本.Instance.StartCoroutine(WaitCoroutine(tcs, enumerator));
    }

    public Task Task => tcs.Task;

    private IEnumerator WaitCoroutine(TaskCompletionSource<object> tcs, IEnumerator enumerator)
    {
        yield return enumerator;
        // Reached only after the yielded enumerator has run to its end as a nested coroutine.
        tcs.SetResult(null);
    }
}
