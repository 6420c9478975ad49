/*
 * Static UI helpers: a button hookup that turns on social features before running its action, an
 * endless bounce tween, a shift of child anchored positions, and a text width measure.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIHelper
{
    // registers a PPButton to a game action that needs social logging
    public static void RegisterSocialEntrypointButtonClick(PPButton button, Blocker blocker, System.Action fun)
    {
        // The blocker is on while the social check or enabling runs and is released on every path;
        // fun runs only when social ends up enabled.
        button.onClick.AddListener(delegate ()
        {
            blocker.SetBlocking(true);
            if (WarUtil.GetProfile().IsSocialEnabled())
            {
                blocker.SetBlocking(false);
                fun();
            }
            else
            {
                // Enabling is asynchronous, so blocking stays on until its callback reports.
                WarUtil.GetProfile().EnableSocial(true, true, (bool is_success) =>
                {
                    if (is_success)
                    {
                        fun();
                    }
                    else
                    {

                    }
                    blocker.SetBlocking(false);
                });
            }
        });
    }

    public static Sequence MakeBounceSequence(Transform transform, float magnitude = 0.01f, float period = 1f)
    {
        Sequence s = DOTween.Sequence();
        // Each leg takes period / 2, so one loop moves up, back, down and back over two periods;
        // targets are fixed from the y when the sequence is built, e.g. y 0.5 with magnitude 0.01
        // gives 0.51, 0.5, 0.49, 0.5 over 2 seconds.
        s.Append(transform.DOLocalMoveY(transform.localPosition.y + magnitude, period / 2).SetEase(Ease.OutQuad));
        s.Append(transform.DOLocalMoveY(transform.localPosition.y, period / 2).SetEase(Ease.InQuad));
        s.Append(transform.DOLocalMoveY(transform.localPosition.y - magnitude, period / 2).SetEase(Ease.OutQuad));
        s.Append(transform.DOLocalMoveY(transform.localPosition.y, period / 2).SetEase(Ease.InQuad));
        // -1 loops without end, so the caller owns killing the sequence.
        s.SetLoops(-1);

        return s;
    }

    public static void OffsetChildren (GameObject go, Vector2 offset)
    {
        int children_count = go.transform.childCount;
        for (int ii = 0; ii < children_count; ii++)
        {
            // Every direct child must have a RectTransform; deeper descendants move with their
            // parents.
            RectTransform rt = go.transform.GetChild(ii).GetComponent<RectTransform>();
            rt.anchoredPosition += offset;
        }
    }

    public static float GetTextWidth(Text text, string str)
    {
        TextGenerator generator = new TextGenerator();
        // Measures str with the label's font settings and rect size, so the width holds for this
        // label even when str is not its current text.
        var settings = text.GetGenerationSettings(text.rectTransform.rect.size);
        return generator.GetPreferredWidth(str, settings);
    }
}
