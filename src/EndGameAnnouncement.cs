using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EndGameAnnouncement : MonoBehaviour {
  public Sprite victory_spr;
  public Sprite defeat_spr;
  public Sprite draw_spr;

  public AudioClip victory_clip;
  public AudioClip defeat_clip;

  public Image image;

  private float ttl;

  public void Init(
    Outcome outcome,
    float ttl
  ) {
    this.ttl = ttl;

    Sprite target_spr = null;
    AudioClip target_clip;

    // A win shows the victory sprite and clip, a draw the draw sprite; any other outcome shows
    // the defeat sprite. Every outcome but a win plays the defeat clip, as there is no draw clip.
    if (outcome == Outcome.WIN) {
      target_spr = this.victory_spr;
      target_clip = this.victory_clip;
    } else {
      target_spr = outcome == Outcome.DRAW ? this.draw_spr : this.defeat_spr;
      target_clip = this.defeat_clip;
    };

    this.image.sprite = target_spr;
    this.image.SetNativeSize();

    // Fades and scales in from zero over 0.4s with an OutBack pop.
    this.image.DOFade(0, 0.4f).From();
    this.GetComponent<RectTransform>().DOScale(0, 0.4f).From().SetEase(Ease.OutBack);

    UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(target_clip);

    StartCoroutine(DelayedDestruction());
  }

  private System.Collections.IEnumerator DelayedDestruction() {
    // Counts ttl down in steps of about 1/15 second, so lifetime rounds up to the next step before
    // the 0.25s fade-out and destroy.
    var loop_delay = 1f / 15f;
    while (this.ttl > 0) {
      this.ttl -= loop_delay;
      yield return new WaitForSeconds(loop_delay);
    };

    this.image.DOFade(0, 0.25f).OnComplete(delegate {
      Destroy(this.gameObject);
    });
  }
}
