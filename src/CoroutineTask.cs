/*
 * Bundles a coroutine factory with its host MonoBehaviour, arguments and mutable state so the
 * routine can be launched later. StartRoutine hands the task itself to the factory, so the running
 * routine can read or change State and report its outcome through NotifyCompletion to the callback
 * set beforehand.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutineTask
{
    private Action<bool, object> completionCallback;
    private MonoBehaviour host;
    private Func<CoroutineTask, CoroutineParams, object, IEnumerator> routine;
    private object state;
    private CoroutineParams arguments;
    private float delay;

    public CoroutineTask(MonoBehaviour host, CoroutineParams arguments, Func<CoroutineTask, CoroutineParams, object, IEnumerator> routine, object state)
    {
        this.host = host;
        this.routine = routine;
        this.state = state;
        this.arguments = arguments;
    }

    public object State
    {
        get { return state; }
        set { state = value; }
    }

    public float Delay
    {
        get { return delay; }
        set { delay = value; }
    }

    public CoroutineParams Arguments
    {
        get { return arguments; }
    }

    /// <summary>
    /// Returns this task so it can be chained after the constructor, and replaces any earlier
    /// callback.
    /// </summary>
    public CoroutineTask SetCompletionCallback(Action<bool, object> callback)
    {
        completionCallback = callback;
        return this;
    }

    public void NotifyCompletion(bool success, object result)
    {
        // Without a callback, completion reports are dropped.
        if (completionCallback != null)
        {
            completionCallback(success, result);
        }
    }

    public void StartRoutine()
    {
        // Each call asks the factory for a new enumerator, so calling twice runs two separate
        // instances.
        host.StartCoroutine(routine(this, arguments, state));
    }
}
