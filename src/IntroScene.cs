/*
 * Plays the intro: hides the root canvas, waits for any loading screen to start tweening, pans the
 * background and starts the soundtrack. RunMessages then steps through five localized captions on
 * a fixed timeline and calls GoToCampaignScene, which records that the intro was seen and moves to
 * the campaign scene. Update lets the player skip with two taps within one second, using
 * queued_skip and last_queued_skip_time across frames, and is_transitioning stops input once the
 * exit has begun.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IntroScene : MonoBehaviour {
   public AudioClip intro_soundtrack_clip;
   public Image bg;
   public Image logo;
   public TextMeshProUGUI text;
   public TextMeshProUGUI skip_text;

   List<string> messages = new List<string>();
   bool queued_skip;
   /// <summary>
   /// Measured with Time.realtimeSinceStartup, so the one-second skip window ignores
   /// Time.timeScale.
   /// </summary>
   float last_queued_skip_time = -1f;
   bool is_transitioning;
   Canvas cached_root_canvas;
   AudioSource soundtrack_source;

   IEnumerator Start() {
      cached_root_canvas = UnityUtil.GetRootCanvas();
      cached_root_canvas.gameObject.SetActive(false);

      // Continues once no LoadingScreen exists or its canvas group has a running tween, so the pan
      // and music start while the loading screen is still animating.
      yield return UnityUtil.WaitForCond(() => {
         var loading_screen = GameObject.FindObjectOfType<LoadingScreen>();
         return loading_screen == null || DOTween.IsTweening(loading_screen.canvas_go.GetComponent<CanvasGroup>());
      });

      bg.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -347f), 10f);
      bg.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-874f, -131f), 20f).SetDelay(10f);
      // Pan target in root-canvas units: for a 1920-pixel screen at root scale 2, max_x = 1582 -
      // 960 - 1 = 621, so the third pan, starting at 27 seconds, ends at x = -621.
      float max_x = 1582f - Screen.width / UnityUtil.GetRootScale() - 1f;
      bg.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-max_x, -277), 10f).SetDelay(27f);

      this.soundtrack_source = UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(intro_soundtrack_clip, 1f, "sfx");

      StartCoroutine("RunMessages");
   }

   IEnumerator RunMessages() {
      // Timeline: the logo fades out from 5 to 6 seconds, the first caption appears at 6 seconds,
      // the last fades out from 40 to 40.5 seconds, and the scene change starts at 40.5 seconds.
      yield return new WaitForSeconds(3f);
      logo.DOFade(0f, 1f).SetDelay(2f);

      messages.AddRange(new List<string>() {
         I2.Loc.ScriptLocalization.Get("INTRO_0"),
         I2.Loc.ScriptLocalization.Get("INTRO_1"),
         I2.Loc.ScriptLocalization.Get("INTRO_2"),
         I2.Loc.ScriptLocalization.Get("INTRO_3"),
         I2.Loc.ScriptLocalization.Get("INTRO_4"),
      });

      yield return new WaitForSeconds(3f);

      text.text = messages[0];
      text.DOFade(1f, 0.5f);
      yield return new WaitForSeconds(7f);
      text.DOFade(0f, 0.5f);

      yield return new WaitForSeconds(0.5f);

      text.text = messages[1];
      text.DOFade(1f, 2f);
      yield return new WaitForSeconds(5f);
      text.DOFade(0f, 0.5f);

      yield return new WaitForSeconds(0.5f);

      text.text = messages[2];
      text.DOFade(1f, 2f);
      yield return new WaitForSeconds(5f);
      text.DOFade(0f, 0.5f);

      yield return new WaitForSeconds(0.5f);

      text.text = messages[3];
      text.DOFade(1f, 2f);
      yield return new WaitForSeconds(5f);
      text.DOFade(0f, 0.5f);

      yield return new WaitForSeconds(0.5f);

      text.text = messages[4];
      text.DOFade(1f, 2f);
      yield return new WaitForSeconds(10f);
      text.DOFade(0f, 0.5f);

      yield return new WaitForSeconds(0.5f);

      GoToCampaignScene();
   }

   void GoToCampaignScene() {
      WarUtil.GetProfile().data.has_seen_intro = true;
      WarUtil.GetProfile().SaveLocal();

      // Makes Update return at once, so later taps cannot call this method again.
      this.is_transitioning = true;

      soundtrack_source.DOFade(0f, 1f);
      bg.DOFade(0f, 1f);
      logo.DOFade(0f, 1f);
      skip_text.DOFade(0f, 1f);

      text.DOFade(0f, 1f).OnComplete(() => {
         // The root canvas hidden in Start is shown again only after the last caption fade
         // completes, just before the curtains open and the campaign scene loads.
         cached_root_canvas.gameObject.SetActive(true);

         var curtains = GameObject.Find("curtains").GetComponent<Curtains>();
         curtains.Open(true, (bool success) => {

         });

         UnityUtil.GetRoot().GetComponent<FabSceneManager>().ChangeScene("campaign", new FabSceneTransitions.FadeIn(), null);
      });
   }

   void SyncSkipMessage() {
      if (queued_skip) {
         skip_text.DOFade(1f, 0.5f);
      } else {
         skip_text.DOFade(0f, 0.5f);
      }
   }

   IEnumerator WaitForSecondsOrSkip(float t) {
      // Polls every 0.125 seconds, so a wait of 0.3 takes three steps (0.375 seconds), and a
      // queued skip ends it at the next poll.
      float frame_time = 0.125f;

      while (t > 0f && !queued_skip) {
         yield return new WaitForSeconds(frame_time);
         t -= frame_time;
      }
   }

   void Update() {
      if (is_transitioning) {
         return;
      }

      // loading screen active?
      if (GameObject.FindObjectOfType<LoadingScreen>() != null) {
         return;
      }

      bool touched = false;

      if (Input.touchCount > 0) {
         // Only touches that began this frame count, so a held finger registers once.
         touched = Input.touches.ToList().Any(t => t.phase == TouchPhase.Began);
      }

      // The first tap shows the skip prompt; a second tap while it is still queued stops the
      // caption timeline and leaves straight away.
      if (touched && !queued_skip) {
         this.queued_skip = true;
         last_queued_skip_time = Time.realtimeSinceStartup;
         SyncSkipMessage();
      } else if (touched && queued_skip) {
         StopCoroutine("RunMessages");
         GoToCampaignScene();
      }

      float skip_cooldown = 1f;

      // Runs after the tap check, so the prompt clears one second after the first tap unless a
      // second tap came first.
      if (queued_skip && Time.realtimeSinceStartup - last_queued_skip_time > skip_cooldown) {
         queued_skip = false;
         SyncSkipMessage();
      }
   }
}
