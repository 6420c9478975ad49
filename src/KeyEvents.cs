using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the root and hands key presses to listeners, highest priority first and, within one
/// priority, the latest added first (the dialog opened last closes first). A listener returning
/// false keeps the key from the listeners after it.
/// </summary>
public class KeyEvents : MonoBehaviour
{
    class Listener
    {
        public KeyCode key;
        public Func<bool> fun;
        public int priority;
    }

    List<Listener> listeners = new List<Listener>();

    public void AddListener(KeyCode key, Func<bool> fun, int priority)
    {
        listeners.Add(new Listener { key = key, fun = fun, priority = priority });
    }

    /// <summary>
    /// Removes one registration with the same key, priority and function (the same method on the
    /// same object).
    /// </summary>
    public void RemoveListener(KeyCode key, Func<bool> fun, int priority)
    {
        int idx = listeners.FindIndex(l => l.key == key && l.priority == priority && l.fun.Equals(fun));
        if (idx != -1)
        {
            listeners.RemoveAt(idx);
        }
    }

    void Update()
    {
        List<KeyCode> keys = new List<KeyCode>();
        foreach (Listener l in listeners)
        {
            if (!keys.Contains(l.key) && Input.GetKeyDown(l.key))
            {
                keys.Add(l.key);
            }
        }
        foreach (KeyCode key in keys)
        {
            Dispatch(key);
        }
    }

    void Dispatch(KeyCode key)
    {
        // Taken before calling, so listeners added or removed by a handler count from the next
        // press.
        List<Listener> ordered = new List<Listener>();
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            if (listeners[i].key != key)
            {
                continue;
            }
            int at = 0;
            while (at < ordered.Count && ordered[at].priority >= listeners[i].priority)
            {
                at++;
            }
            ordered.Insert(at, listeners[i]);
        }

        foreach (Listener l in ordered)
        {
            // A listener whose object is destroyed or inactive (a despawned pooled dialog stays
            // registered) is not on screen, so it is passed over.
            MonoBehaviour owner = l.fun.Target as MonoBehaviour;
            if (l.fun.Target is MonoBehaviour && (owner == null || !owner.isActiveAndEnabled))
            {
                continue;
            }
            if (!l.fun())
            {
                return;
            }
        }
    }
}
