/*
 * Plays a dice-roll animation coloured by who won. Init maps the winner to team numbers for the
 * material, then starts the animator's roll. The MakeVisible coroutine makes the sprite opaque
 * after one frame and plays the roll sound 0.3s later. OnEndAnimation waits 1s, fades the sprite
 * out over 0.5s and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DiceView : MonoBehaviour {
  public AudioClip roll_clip;

  public void Init(
    int winner_idx,
    CardColor opponent_color
  ) {
    int winning_team = -1;
    int losing_team = -1;

    // Player 0 is always team 0, and the opponent is team 1 when white or team 2 otherwise. For
    // example, winner 1 against a non-white opponent gives winning 2 and losing 0.
    if (winner_idx == 0) {
      winning_team = 0;
      losing_team = opponent_color == CardColor.WHITE ? 1 : 2;
    } else {
      winning_team = opponent_color == CardColor.WHITE ? 1 : 2;
      losing_team = 0;
    };

    GetComponent<SpriteRenderer>().material.SetInt("_WinningTeam", winning_team);
    GetComponent<SpriteRenderer>().material.SetInt("_LosingTeam", losing_team);

    GetComponent<Animator>().SetTrigger("roll");
    StartCoroutine("MakeVisible");
  }

  private System.Collections.IEnumerator MakeVisible() {
    // Need to wait a frame for the color change to propagate
    yield return 0;
    GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

    yield return new WaitForSeconds(0.3f);
    UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(this.roll_clip);
  }

  public void OnEndAnimation() {
    GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetDelay(1).OnComplete(delegate {
      Destroy(gameObject);
    });
  }
}
