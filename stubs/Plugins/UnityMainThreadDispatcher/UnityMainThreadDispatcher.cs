// Stand-in for UnityMainThreadDispatcher: a scene object whose Update runs, on the main thread,
// the work other threads queued. The scene held one; when none is there Instance() makes it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    static readonly Queue<Action> queue = new Queue<Action>();
    static UnityMainThreadDispatcher instance;

    public static UnityMainThreadDispatcher Instance()
    {
        if (!instance) instance = FindObjectOfType<UnityMainThreadDispatcher>();
        if (!instance) instance = new GameObject("UnityMainThreadDispatcher").AddComponent<UnityMainThreadDispatcher>();
        return instance;
    }

    public void Enqueue(Action action)
    {
        lock (queue) queue.Enqueue(action);
    }

    /// <summary>The routine starts as a coroutine of the dispatcher at its next Update.</summary>
    public void Enqueue(IEnumerator action) => Enqueue(() => StartCoroutine(action));

    void Update()
    {
        while (true)
        {
            Action next;
            lock (queue)
            {
                if (queue.Count == 0) return;
                next = queue.Dequeue();
            }
            next();
        }
    }

    void Awake()
    {
        if (!instance) instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
