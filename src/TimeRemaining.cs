/*
 * Draws a countdown model as a fill bar whose right anchor follows the fraction time / max_time.
 * FixedUpdate samples that fraction each step. It animates upward jumps with a short tween,
 * otherwise sets the anchor directly, and starts a shake once the fraction is at or below half.
 * The public setters pass straight to the model, and the model's timeout is forwarded to
 * on_timeout. Init has to run before FixedUpdate uses the model.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class TimeRemaining : MonoBehaviour
{
    public CountdownModel.OnTimeoutFun on_timeout;
    public Image fill_bar;

    private CountdownModel model;
    private float max_width;
    private bool is_shaking;
    private bool has_played_refill_tween;
    private float old_rel_val;

    public void Init(CountdownModel model)
    {
        this.model = model;
        // Forwards the model's timeout, with its on_complete argument, to whatever on_timeout
        // holds when it fires.
        model.on_timeout += (on_complete) =>
        {
            Util.CallIfNotNull(on_timeout, on_complete);
        };

        old_rel_val = GetRelativeValue();
        max_width = fill_bar.GetComponent<RectTransform>().sizeDelta.x;
    }

    void FixedUpdate()
    {
        float new_rel_val = GetRelativeValue();
        // When the fraction rises (more time or a smaller max), the bar eases to the new value
        // over 0.125 s instead of jumping. The flag keeps a second refill tween from starting
        // while one runs.
        if (new_rel_val > old_rel_val && !has_played_refill_tween)
        {
            has_played_refill_tween = true;
            fill_bar.GetComponent<RectTransform>().DOAnchorMax(new Vector2(GetRelativeValue(), fill_bar.GetComponent<RectTransform>().anchorMax.y), 0.125f).OnComplete(() =>
            {
                has_played_refill_tween = false;
            });
        }
        
        old_rel_val = new_rel_val;

        // While any tween runs on the bar, the direct update is skipped so that it does not fight
        // the tween.
        if (!DOTween.IsTweening(fill_bar.GetComponent<RectTransform>()))
        {
            fill_bar.GetComponent<RectTransform>().anchorMax = new Vector2(new_rel_val, fill_bar.GetComponent<RectTransform>().anchorMax.y);
        }

        // is_shaking keeps a second Shake coroutine from starting.
        if (new_rel_val <= 0.5f && !is_shaking)
        {
            StartShaking();
        }
    }

    public void SetMaxTime(float max_time)
    {
        model.SetMaxTime(max_time);       
    }

    public void SetTime(float time)
    {
        model.SetTime(time);
    }

    public void AddTime(float time)
    {
        model.AddTime(time);
    }

    public void SetPaused(bool is_paused)
    {
        model.SetPaused(is_paused, string.Empty);
    }

    public void Reset()
    {
        model.Reset();
    }

    private void StartShaking()
    {
        StartCoroutine(Shake());
    }

    private IEnumerator Shake()
    {
        var rect_trans = fill_bar.GetComponent<RectTransform>();
        is_shaking = true;
        Vector2 og_pos = rect_trans.anchoredPosition;
        while (true)
        {
            float rel_val = GetRelativeValue();
            // The amplitude grows from 0 at half time to 3 units when empty; at a fraction of 0.25
            // it is 3 * (1 - 0.5) = 1.5. Once the fraction goes back above half, the bar returns
            // to its first position and the coroutine ends.
            rect_trans.anchoredPosition = og_pos + new Vector2(0.0f, Mathf.Sin(Time.time * 50.0f + 50.0f * (1.0f - rel_val / 0.5f))) * (3.0f * (1.0f - (rel_val / 0.5f)));
            if (rel_val > 0.5f)
            {
                is_shaking = false;
                rect_trans.anchoredPosition = og_pos;
                yield break;
            }

            yield return 0;
        }
    }

    /// <summary>
    /// rel is a fraction of the maximum: with a max of 30, 0.5 sets the time to 15.
    /// </summary>
    public void SetRelative(float rel)
    {
        model.SetTime(model.max_time * rel);
    }

    public float GetRelativeValue()
    {
        return model.time / model.max_time;
    }
}
