/*
 * Moves two child shades, 'top_shade' and 'bottom_shade', between anchored Y 0 and plus or minus
 * half the screen height in canvas units. The move can be tweened as a coroutine or done
 * instantly. Awake puts the object under the root canvas and finds both shades, so it has to run
 * before any other call. Both tweens share a duration, so waiting on the top one is enough.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class VerticalShutterTransition : MonoBehaviour {

    private RectTransform top_shade_trans;
    private RectTransform bottom_shade_trans;

    void Awake()
    {
        transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
        top_shade_trans = transform.Find("top_shade").GetComponent<RectTransform>();
        bottom_shade_trans = transform.Find("bottom_shade").GetComponent<RectTransform>();
    }
	
	public IEnumerator Close()
    {
        // Dividing by the root scale turns screen pixels into canvas units: a 1080-pixel screen at
        // scale 2 gives 540 / 2 = 270. SetUpdate(true) lets the tween run while Time.timeScale is
        // 0.
        var top_shade_tween = top_shade_trans.GetComponent<RectTransform>().DOAnchorPosY(-Screen.height * 0.5f / UnityUtil.GetRootScale(), 0.5f).SetUpdate(true);
        var bottom_shade_tween = bottom_shade_trans.GetComponent<RectTransform>().DOAnchorPosY(Screen.height * 0.5f / UnityUtil.GetRootScale(), 0.5f).SetUpdate(true);
        yield return top_shade_tween.WaitForCompletion();
    }

    public void CloseInstant()
    {
        // Same end positions as Close, set without a tween.
        top_shade_trans.anchoredPosition = new Vector2(0, -Screen.height * 0.5f / UnityUtil.GetRootScale());
        bottom_shade_trans.anchoredPosition = new Vector2(0, Screen.height * 0.5f / UnityUtil.GetRootScale());
    }

    public IEnumerator Open(System.Action on_complete = null, float duration = 0.5f)
    {
        // Open eases with InBack and takes a caller-chosen duration, while Close uses a fixed 0.5
        // s and the default ease.
        var top_shade_tween = top_shade_trans.GetComponent<RectTransform>().DOAnchorPosY(0, duration).SetEase(Ease.InBack).SetUpdate(true);
        var bottom_shade_tween = bottom_shade_trans.GetComponent<RectTransform>().DOAnchorPosY(0, duration).SetEase(Ease.InBack).SetUpdate(true);
        yield return top_shade_tween.WaitForCompletion();
        // The callback runs only after the top shade's tween has finished.
        Util.CallIfNotNull(on_complete);
    }

    public void OpenInstant()
    {
        top_shade_trans.anchoredPosition = new Vector2(0, 0);
        bottom_shade_trans.anchoredPosition = new Vector2(0, 0);
    }
}
