using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Touches for registered objects outside the UI event system (cards, the deck, tap capturers).
/// Each frame the component on the root reads the touches, finds the registered objects under
/// each one and sends them PPOnPointerDown, PPOnPointerUp and PPOnPointerClick with the finger's
/// TKTouch. The registry itself is static, so objects register without finding the component.
/// </summary>
public class PPTouchKit : MonoBehaviour
{
    /// <summary>
    /// Registered objects in registration order. Destroyed ones are dropped every frame, since
    /// not every listener unregisters.
    /// </summary>
    public static List<GameObject> listeners = new List<GameObject>();

    /// <summary>
    /// A press held longer than this is a hold, not a click; it matches LongTouchListener's hold
    /// time.
    /// </summary>
    const float max_click_time = 0.5f;

    class Press
    {
        public TKTouch touch;
        public List<GameObject> pressed;
        public float start_time;
    }

    Dictionary<int, Press> presses = new Dictionary<int, Press>();

    public static void RegisterForEvents(GameObject go)
    {
        if (!listeners.Contains(go))
        {
            listeners.Add(go);
        }
    }

    public static void UnregisterForEvents(GameObject go)
    {
        listeners.Remove(go);
    }

    void Update()
    {
        listeners.RemoveAll(go => go == null);

        foreach (Touch t in Input.touches)
        {
            HandleTouch(t);
        }
    }

    /// <summary>
    /// Down goes to the objects under the touch when it begins; up goes to those same objects
    /// wherever the touch ends; click goes to those of them still under it, unless the press was
    /// a hold. A cancelled touch gets up without click.
    /// </summary>
    void HandleTouch(Touch t)
    {
        Press press;
        presses.TryGetValue(t.fingerId, out press);

        if (t.phase == TouchPhase.Began)
        {
            press = new Press();
            press.touch = new TKTouch(t.fingerId);
            press.touch.position = t.position;  // so previousPosition starts where the touch does
            press.start_time = Time.realtimeSinceStartup;
            CopyTouch(t, press.touch);
            press.pressed = ListenersUnder(t.position);
            presses[t.fingerId] = press;
            Send(press.pressed, "PPOnPointerDown", press.touch);
            return;
        }

        if (press == null)
        {
            return;
        }

        CopyTouch(t, press.touch);

        if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
        {
            presses.Remove(t.fingerId);
            Send(press.pressed, "PPOnPointerUp", press.touch);

            if (t.phase == TouchPhase.Ended && Time.realtimeSinceStartup - press.start_time <= max_click_time)
            {
                List<GameObject> under = ListenersUnder(t.position);
                Send(press.pressed.FindAll(go => under.Contains(go)), "PPOnPointerClick", press.touch);
            }
        }
    }

    static void CopyTouch(Touch from, TKTouch to)
    {
        to.previousPosition = to.position;
        to.position = from.position;
        to.deltaPosition = from.deltaPosition;
        to.deltaTime = from.deltaTime;
        to.tapCount = from.tapCount;
        to.phase = from.phase;
    }

    static void Send(List<GameObject> targets, string message, TKTouch touch)
    {
        foreach (GameObject go in targets)
        {
            // A receiver may destroy itself or others while handling the message.
            if (go != null)
            {
                go.SendMessage(message, touch, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    static List<GameObject> ListenersUnder(Vector2 screen_pos)
    {
        return listeners.FindAll(go => go != null && go.activeInHierarchy && IsUnder(go, screen_pos));
    }

    /// <summary>
    /// An object with a BoxCollider2D is under the touch when its enabled box, seen through the
    /// main camera, holds the point; a disabled box takes no touches. Any other object is under
    /// it when its RectTransform's screen rectangle holds the point, as the event system tests UI
    /// graphics. Nothing in front blocks a touch.
    /// </summary>
    static bool IsUnder(GameObject go, Vector2 screen_pos)
    {
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        if (box != null)
        {
            if (!box.enabled)
            {
                return false;
            }
            Vector3 world_pos = ScreenToWorld(screen_pos);
            return ColliderRect(box).Contains(new Vector2(world_pos.x, world_pos.y));
        }

        RectTransform rt = go.transform as RectTransform;
        if (rt != null)
        {
            return ScreenRect(rt).Contains(screen_pos);
        }
        return false;
    }

    static Vector3 ScreenToWorld(Vector2 screen_pos)
    {
        Camera cam = Camera.main;
        return cam != null ? cam.ScreenToWorldPoint(screen_pos) : (Vector3)screen_pos;
    }

    static Rect ColliderRect(BoxCollider2D box)
    {
        Vector3 center = ColliderCenter(box);
        Vector3 scale = box.transform.lossyScale;
        float w = Mathf.Abs(box.size.x * scale.x);
        float h = Mathf.Abs(box.size.y * scale.y);
        return new Rect(center.x - w / 2f, center.y - h / 2f, w, h);
    }

    static Vector3 ColliderCenter(BoxCollider2D box)
    {
        Transform t = box.transform;
        return t.position + t.rotation * Vector3.Scale(t.lossyScale, new Vector3(box.offset.x, box.offset.y, 0f));
    }

    static Rect ScreenRect(RectTransform rt)
    {
        Vector3[] corners = new Vector3[4];
        rt.GetWorldCorners(corners);
        float x = Mathf.Min(corners[0].x, corners[2].x);
        float y = Mathf.Min(corners[0].y, corners[2].y);
        return new Rect(x, y, Mathf.Max(corners[0].x, corners[2].x) - x, Mathf.Max(corners[0].y, corners[2].y) - y);
    }
}
