/*
 * Runs a tutorial overlay for the play-screen HUD. It fades in, bobs the turn-indicator arrow
 * without end, and every second moves the highlight from score to deck to graveyard. For each
 * topic it shows that label and arrow, hides the other two and slides the row outline to a
 * matching height. PrettyDestroy fades the overlay out, then kills its tweens and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class PlayScreenHudTutorial : MonoBehaviour
{
    public Image overlay;

    public RectTransform row_outline;

    public TextMeshProUGUI score_label;
    public TextMeshProUGUI deck_label;
    public TextMeshProUGUI graveyard_label;

    public Image score_arrow;
    public Image deck_arrow;
    public Image graveyard_arrow;

    public Image turn_indicator_arrow;

    private void Start()
    {
        // From() reverses the fade, so the group fades in from alpha 0 to its current alpha.
        GetComponent<CanvasGroup>().DOFade(0, 0.25f).From();

        Sequence s = DOTween.Sequence();
        // Moves -10 and then +10 relative, a net of zero per loop, so the arrow does not drift;
        // SetTarget(this) lets DOTween.Kill(this) find the endless sequence.
        s.Append(turn_indicator_arrow.GetComponent<RectTransform>().DOAnchorPosX(-10, 0.25f).SetRelative());
        s.Append(turn_indicator_arrow.GetComponent<RectTransform>().DOAnchorPosX(10, 0.25f).SetRelative());
        s.SetLoops(-1).SetTarget(this);
        s.Play();

        StartCoroutine(Cycle());
    }

    public void PrettyDestroy()
    {
        GetComponent<CanvasGroup>().DOFade(0, 0.25f).OnComplete(() => {
            // The endless arrow loop targets this tutorial, so it is killed along with it.
            DOTween.Kill(this);
            Destroy(gameObject);
        });
    }

    void EnableTopic(string topic)
    {
        if(topic == "score")
        {
            score_label.gameObject.SetActive(true);
            score_arrow.gameObject.SetActive(true);
            deck_label.gameObject.SetActive(false);
            deck_arrow.gameObject.SetActive(false);
            graveyard_label.gameObject.SetActive(false);
            graveyard_arrow.gameObject.SetActive(false);

            // The outline heights are -123, -148 and -173, 25 apart; an unknown topic changes
            // nothing.
            row_outline.DOAnchorPosY(-123, 0.25f);

        }
        else if(topic == "deck")
        {
            deck_label.gameObject.SetActive(true);
            deck_arrow.gameObject.SetActive(true);
            score_label.gameObject.SetActive(false);
            score_arrow.gameObject.SetActive(false);
            graveyard_label.gameObject.SetActive(false);
            graveyard_arrow.gameObject.SetActive(false);

            row_outline.DOAnchorPosY(-148, 0.25f);
        }
        else if(topic == "graveyard")
        {
            graveyard_label.gameObject.SetActive(true);
            graveyard_arrow.gameObject.SetActive(true);
            deck_label.gameObject.SetActive(false);
            deck_arrow.gameObject.SetActive(false);
            score_label.gameObject.SetActive(false);
            score_arrow.gameObject.SetActive(false);

            row_outline.DOAnchorPosY(-173, 0.25f);
        }
    }

    IEnumerator Cycle()
    {
        // The loop runs until the coroutine stops, such as when the object is destroyed.
        while(true)
        {
            EnableTopic("score");
            yield return new WaitForSeconds(1f);
            EnableTopic("deck");
            yield return new WaitForSeconds(1f);
            EnableTopic("graveyard");
            yield return new WaitForSeconds(1f);
        }
    }
}
