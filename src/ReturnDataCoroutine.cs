/*
 * Runs an enumerator on game and stores each value it yields in result, so once coroutine
 * finishes, result holds the last yielded value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReturnDataCoroutine
{
    public object result;

    public Coroutine coroutine { get; private set; }

    private IEnumerator target;
    public ReturnDataCoroutine(Game game, IEnumerator target)
    {
        this.target = target;
        this.coroutine = game.StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        // Each yielded value is also passed on to Unity, so waits and requests yielded by target
        // still pause the run.
        while (target.MoveNext())
        {
            result = target.Current;
            yield return result;
        }
    }
}
