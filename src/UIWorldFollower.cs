/*
 * Places a UI element over a world object each frame by mapping the object's position into its
 * parent canvas rect via the main camera and adding offset.
 */
using UnityEngine;

public class UIWorldFollower : MonoBehaviour
{
    public Transform to_follow;
    public Vector3 offset;

    void Start()
    {
    }

    void Update()
    {
        if (to_follow == null)
        {
            return;
        }

        // The parent must have a RectTransform; the result is relative to its centre.
        RectTransform canvas_rect = transform.parent.GetComponent<RectTransform>();
        GetComponent<RectTransform>().anchoredPosition = UnityUtil.WorldToCanvas(Camera.main, canvas_rect, to_follow.position) + offset;
    }
}
