/*
 * Static helpers shared across scenes: tag-based lookup of the root, cameras, canvases and
 * profile, pausing through Time.timeScale, an app-level time scale with change events, hierarchy
 * walking and destruction, pooled despawning, coroutine waits, and conversions between world,
 * canvas and RectTransform spaces. The root lookup is cached; the others search by tag on every
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Lean;

public static class UnityUtil
{
    static GameObject root_go;
    static float _time_scale = 1f;
    /// <summary>
    /// An app-level scale kept apart from Time.timeScale; setting it never changes Unity's clock.
    /// </summary>
    public static float time_scale
    {
        get
        {
            return _time_scale;
        }

        set
        {
            if (OnChangeTimeScale != null && value != _time_scale)
            {

                // Handlers run before the new value is stored, so reading time_scale inside them
                // still gives the old value; setting the same value raises nothing.
                OnChangeTimeScale(value, _time_scale);
            }

            _time_scale = value;
        }
    }

    public delegate void OnChangeTimeScaleFun(float nv, float ov);
    public static event OnChangeTimeScaleFun OnChangeTimeScale;

    public static bool is_paused = false;
    public delegate void OnChangePauseStateFun(bool is_paused);
    public static event OnChangePauseStateFun OnChangePauseState;

    // pauses and unpauses the game by timescale
    // returns paused
    public static bool TogglePause()
    {
        // Returns the new pause state.
        SetPause(!is_paused);
        return is_paused;
    }

    // sets pause to true or false
    public static void SetPause(bool p_is_paused)
    {
        bool is_new_value = is_paused != p_is_paused;
        is_paused = p_is_paused;

        if (is_paused)
        {
            // Unpausing always restores a scale of 1, not any earlier Time.timeScale.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

        if (is_new_value)
        {
            Util.CallIfNotNull(OnChangePauseState, is_paused);
        }
    }

    /// <summary>
    /// Extension that moves the mixer to one named snapshot at full weight over duration seconds.
    /// </summary>
    public static void TransitionToNamedSnapshot (this AudioMixer mixer, string snapshot_name,
        float duration = 0f)
    {
        mixer.TransitionToSnapshots(
            new AudioMixerSnapshot[]{ mixer.FindSnapshot(snapshot_name) },
            new float[]{ 1f },
            duration
        );
    }

    public static GameObject GetRoot()
    {
        // Unity reports a destroyed object as null, so the cache is refilled by tag after the root
        // is destroyed.
        if (root_go == null)
        {
            root_go = GameObject.FindGameObjectWithTag("root");
        }
        return root_go;
    }

    public static float GetRootScale()
    {
        // Only the x axis is read, so uniform scaling of the root is expected.
        return GetRoot().transform.lossyScale.x;
    }

    public static Camera GetGUICamera()
    {
        GameObject gui = GameObject.FindGameObjectWithTag("gui_cam");
        if (gui != null)
        {
            return gui.GetComponent<Camera>();
        }
        return null;
    }

    public static Canvas GetGUICanvas()
    {
        // Returns the Canvas of the first object tagged scene_canvas, or null when none is found.
        var canvases = GameObject.FindGameObjectsWithTag("scene_canvas");
        for (int ii = 0; ii < canvases.Length; ii++)
            return canvases[ii].GetComponent<Canvas>();
        return null;
    }

    public static Canvas GetRootCanvas()
    {
        GameObject canvas = GameObject.FindGameObjectWithTag("root_canvas");
        if (canvas == null)
        {
            return null;
        }
        return canvas.GetComponent<Canvas>();
    }

    public static GameObject GetSceneRoot()
    {
        return GameObject.FindGameObjectWithTag("scene_root");
    }

    public static Model GetProfile<Component, Model, Data> () 
        where Component : ProfileHost<Model, Data>
        where Model : ProfileModel<Data>, new() where Data : CoreProfileData, new()
    {
        // Returns null when no object carries the profile tag.
        GameObject profile = GameObject.FindGameObjectWithTag("profile");
        if (profile == null)
        {
            return null;
        }
        return profile.GetComponent<Component>().model;
    }

    public static void DestroyAllChildren(GameObject go, bool immediate = false)
    {
        // Counting down keeps indices valid when DestroyImmediate removes a child at once; Destroy
        // itself waits until the end of the frame.
        for (int ii = go.transform.childCount - 1; ii >= 0; --ii)
        {
            if (immediate)
            {
                GameObject.DestroyImmediate(go.transform.GetChild(ii).gameObject);
            }
            else
            {
                GameObject.Destroy(go.transform.GetChild(ii).gameObject);
            }
        }
    }

    public static void DespawnAllChildren(GameObject go)
    {
        // Counts down as in DestroyAllChildren, so a child leaving does not shift those still to
        // visit.
        for (int ii = go.transform.childCount - 1; ii >= 0; --ii)
        {
            LeanPool.Despawn(go.transform.GetChild(ii));
        }
    }

    // execute fun for every child
    public static void ForEachChild(Transform trans, System.Action<Transform> fun)
    {
        for (int ii = 0; ii < trans.childCount; ii++)
        {
            fun(trans.GetChild(ii));
        }
    }

    public static void ActivateAllChildren(GameObject go, bool active = true)
    {
        foreach (Transform child in go.transform)
        {
            child.gameObject.SetActive(active);
        }
    }

    public static T[] GetComponentsInChildrenOnly<T>(this GameObject go) where T : Component
    {
        // GetComponentsInChildren includes go itself and skips inactive objects by default; only
        // the first entry found on go is removed.
        var children = new List<T>(go.GetComponentsInChildren<T>());
        int self_idx = children.FindIndex(candidate => candidate.gameObject == go);
        if (self_idx != -1) children.RemoveAt(self_idx);
        return children.ToArray();
    }

    public static T GetComponentInChildrenOnly<T>(this GameObject go) where T : Component
    {
        var children = go.GetComponentsInChildrenOnly<T>();
        // Null when no descendant has T.
        return children.Length > 0 ? children[0] : null;
    }

    public static T[] GetComponentsInChildrenRecursive<T>(this GameObject go) where T : Component
    {
        var components = new List<T>();

        // Unlike GetComponentsInChildrenOnly, go's own component is included first.
        var current_component = go.GetComponent<T>();
        if (current_component != null) components.Add(current_component);

        for (int ii = 0; ii < go.transform.childCount; ii++)
        {
            var child = go.transform.GetChild(ii).gameObject;

            components.AddRange(child.GetComponentsInChildrenRecursive<T>());
        }

        return components.ToArray();
    }

    // destroy a gameobject or despawn object if linked to leanpool
    public static void DestroyOrDespawn(GameObject go)
    {
        // Objects LeanPool spawned are returned to their pool; any other object is destroyed.
        if (LeanPool.AllLinks.ContainsKey(go))
        {
            LeanPool.Despawn(go);
        }
        else
        {
            GameObject.Destroy(go);
        }
    }

    // better version of CallDelayed
    public static IEnumerator WaitForUnscaledSeconds(float delay)
    {
        // Unscaled time keeps the wait running while paused with timeScale 0.
        float start_time = Time.unscaledTime;
        while (Time.unscaledTime < start_time + delay)
        {
            yield return null;
        }
    }

    // better version of CallDelayed
    public static IEnumerator WaitForCond(System.Func<bool> cond)
    {
        // cond is checked once per frame until it returns true.
        while (!cond())
        {
            yield return true;
        }
    }

    public static Bounds GetBounds(this GameObject go)
    {
        // Only direct children's renderers count, not go's own or deeper ones; with none, a
        // zero-size box at the origin is returned.
        var v3Center = Vector3.zero;
        int renderer_count = 0;
        foreach (Transform child in go.transform)
        {
            Renderer _Renderer = child.gameObject.GetComponent<Renderer>();
            if (!_Renderer)
            {
                continue; //Skip object
            }
            v3Center += _Renderer.bounds.center;
            renderer_count++;
        }
        // The box starts at the average centre, e.g. children centred at x 0 and 2 start it at x
        // 1, then grows to hold every child renderer.
        if (renderer_count > 0)
            v3Center /= renderer_count; //Center is average center of children

        var bounds = new Bounds(v3Center, Vector3.zero);
        foreach (Transform child in go.transform)
        {
            Renderer _Renderer = child.gameObject.GetComponent<Renderer>();
            if (!_Renderer)
            {
                continue; //Skip object
            }
            bounds.Encapsulate(_Renderer.bounds);
        }

        return bounds;
    }

    public static Vector3 WorldToCanvas(Camera camera, RectTransform canvas_rect, Vector3 world_pos) // world to local
    {
        // Viewport 0 to 1 is mapped onto the canvas size centred on zero: viewport (0.5, 0.5)
        // gives (0, 0) and (1, 1) on a 1080 by 1920 canvas gives (540, 960).
        Vector2 vp = camera.WorldToViewportPoint(world_pos);
        Vector2 local = new Vector2(
            (vp.x * canvas_rect.sizeDelta.x) - (canvas_rect.sizeDelta.x * 0.5f),
            (vp.y * canvas_rect.sizeDelta.y) - (canvas_rect.sizeDelta.y * 0.5f));
        return local;
    }

    public static Vector3 SwitchToRectTransform(RectTransform from, RectTransform to)
    {
        Vector2 localPos;
        Vector2 WorldPos = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
        WorldPos = UnityEngine.RectTransformUtility.WorldToScreenPoint(UnityUtil.GetGUICamera(), from.position);
        WorldPos += new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
        // The screen point comes from the GUI camera found by tag, which is null when no gui_cam
        // object exists.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(to, WorldPos, UnityUtil.GetGUICamera(), out localPos);
        Vector2 PivotShift = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);

        return to.anchoredPosition + localPos - PivotShift;
    }

    public static IEnumerator RunTimeline(PP.TimelineScheduler timeline)
    {
        while (timeline.HasPendingTimes())
        {
            // Steps 1/30 second at a time; WaitForSeconds uses scaled time, so pausing also stalls
            // the timeline.
            timeline.Step(1f / 30f);
            yield return new WaitForSeconds(1f / 30f);
        }
    }

    public static void PrintList<T>(List<T> list)
    {
        Debug.Log(Util.ListToString(list));
    }
}
