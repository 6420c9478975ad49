/*
 * Shows dialogue messages one at a time on a paper strip fed by an animated printhead, holding
 * back any message that arrives while the paper or printhead is busy. Say either queues a message
 * or hands it to SayImpl, which brings the printhead in, widens the paper, adds a
 * TeleprinterMessage and slides the paper along. When a ttl runs out or a skippable message is
 * clicked, AdvanceOrDismiss prints the next queued message or calls Dismiss, which cuts the paper
 * away and withdraws the printhead. Update replays requests made mid-tween, and every tween runs
 * on unscaled time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class Teleprinter : MonoBehaviour {
	public delegate void OnDismissFun();
	public OnDismissFun on_dismiss = () => {};

	/// <summary>
	/// Receives the index of the message that AdvanceOrDismiss has just started printing from the
	/// queue.
	/// </summary>
	public delegate void OnAdvanceFun(int message_idx);
	public OnAdvanceFun on_advance = delegate(int a) {};

	public delegate void OnFinishPrintingFun();
	/// <summary>
	/// Runs when a print tween ends; Reset borrows it to finish after an ongoing print, then puts
	/// back a no-op.
	/// </summary>
	public OnFinishPrintingFun on_finish_printing = () => {};
	private List<DialogueMessage> queued_messages = new List<DialogueMessage>();
	/// <summary>
	/// Index of the message whose dismissal waits for the paper to stop tweening; -1 for none.
	/// Update acts on it only while that message is still current.
	/// </summary>
	private int queued_dismiss = -1;
	/// <summary>
	/// Seconds left on the current message's ttl, in unscaled time; -1 means no countdown.
	/// </summary>
	private float message_time_remaining = -1;
	/// <summary>
	/// Counts the messages printed on the current paper, starting at 0; -1 means no paper.
	/// </summary>
	private int current_message_idx = -1;
	/// <summary>
	/// Real time at which the last print tween ended; -1 while printing and after an advance,
	/// dismiss or reset, which keeps the hand hint off.
	/// </summary>
	private float last_message_start_time = -1;
	public GameObject paper_fab;
	public GameObject message_fab;
	public GameObject hand_fab;
	public Animator printhead;
	public AudioClip print_clip;
	public AudioClip return_clip;
	public AudioClip cut_clip;
	private AudioPlayer audio_player;
	private GameObject active_paper_go;
	private RectTransform active_paper_trans;
	private RectTransform active_message_text_trans;
	private bool queued_advance;
	private bool is_current_message_skippable;
	private float message_width;
	private GameObject hand_go;
	private bool is_printing;
	private bool is_dismissing;
	private bool is_resetting;
	private int num_messages_at_reset_time;
	private bool is_printhead_visible;
	private bool is_moving_printhead;

	void Start() {
		this.audio_player = UnityUtil.GetRoot().GetComponent<AudioPlayer>();
	}

	void Update() {
		// A ttl of zero or below never counts down. Such a message waits for a click or an outside
		// call, and at zero it also never gets the hand hint, which needs -1.
		if (this.message_time_remaining > 0) {
			this.message_time_remaining -= Time.unscaledDeltaTime;
			if (this.message_time_remaining <= 0) {
				this.message_time_remaining = -1;
				// If the ttl runs out during the one-second print slide, AdvanceOrDismiss only
				// sets queued_advance.
				this.AdvanceOrDismiss();
			}
		}

		// An advance or dismissal asked for while the paper was tweening is carried out once it
		// stops.
		if (this.queued_advance && this.CanAdvance()) {
			this.queued_advance = false;
			this.AdvanceOrDismiss();
		}
		if (this.queued_dismiss != -1 && this.queued_dismiss == this.current_message_idx && this.CanDismiss()) {
			this.queued_dismiss = -1;
			this.Dismiss();
		}

		float helper_max_time = 6f;
		// The hand prompt appears after 6 real seconds on a finished, skippable message with no
		// countdown. It is pinned 60 units in from the paper's bottom-right corner.
		// AdvanceOrDismiss and Dismiss destroy it.
		if (this.current_message_idx != -1 && this.is_current_message_skippable && this.message_time_remaining == -1 && this.hand_go == null && this.last_message_start_time > 0 && Time.realtimeSinceStartup - this.last_message_start_time > helper_max_time) {
			this.hand_go = Instantiate<GameObject>(this.hand_fab);
			this.hand_go.transform.SetParent(this.active_paper_trans, false);
			RectTransform trans = this.hand_go.GetComponent<RectTransform>();
			Vector2 anchor = new Vector2(1, 0);
			this.hand_go.GetComponent<RectTransform>().anchorMax = anchor;
			trans.anchorMin = anchor;
			this.hand_go.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, 0);
		}

		// Picks up messages queued during a cut or a printhead move once everything is idle and
		// the printhead is hidden.
		if (!this.is_printhead_visible && !this.is_printing && !this.is_resetting && !this.is_moving_printhead && !this.is_dismissing && this.queued_messages.Count > 0) {
			this.AdvanceOrDismiss();
		}
	}

	public void Say(DialogueMessage message) {
		// Callbacks are cleared on every Say, so on_dismiss and on_advance have to be assigned
		// after calling it.
		this.ResetCallbacks();
		// A non-empty queue also forces queuing, so messages keep their arrival order.
		if (this.queued_messages.Count > 0 || this.is_printing || this.is_resetting || this.is_moving_printhead || this.is_dismissing) {
			this.queued_messages.Add(message);
		} else {
			this.SayImpl(message);
		}
	}

	public void Say(List<DialogueMessage> messages) {
		// The first message goes through Say and may print at once; the rest queue behind it. An
		// empty list does nothing, and does not clear callbacks either.
		if (messages.Count > 0) {
			this.Say(messages[0]);
		}
		if (messages.Count > 1) {
			this.queued_messages.AddRange(messages.GetRange(1, messages.Count - 1));
		}
	}

	public void Say(CardPersonality personality, string message, float ttl, bool is_skippable = false) {
		this.Say(new DialogueMessage(personality, message, ttl, is_skippable));
	}

	private void SayImpl(DialogueMessage message) {
		this.message_width = Screen.width / UnityUtil.GetRootScale();
		float tear_width = 60;
		float letter_width = 21;
		// The paper grows in whole 21-unit letter cells. For example, a width of 1000 gives
		// ceil(47.6) = 48 cells, or 1008 units.
		float paper_width = letter_width * Mathf.Ceil(this.message_width / letter_width);

		// This is incremented before the printhead is ready, so on_advance sees the new index; a
		// fresh paper's first message gets 0.
		this.current_message_idx++;
		this.is_printing = true;
		this.PreparePrinthead(() => {
			this.printhead.SetTrigger("print");
			// Fresh paper starts as a 60-unit tear strip. Its click listener advances only
			// skippable messages.
			if (this.active_paper_go == null) {
				this.active_paper_go = Instantiate<GameObject>(this.paper_fab);
				this.active_paper_trans = this.active_paper_go.GetComponent<RectTransform>();
				this.active_paper_trans.SetParent(this.transform, false);
				this.active_paper_trans.SetAsFirstSibling();
				this.active_paper_trans.anchoredPosition = new Vector2(0, 0);
				this.active_paper_trans.sizeDelta = new Vector2(tear_width, this.active_paper_trans.sizeDelta.y);
				this.active_paper_go.GetComponent<Button>().onClick.AddListener(() => {
					if (!this.is_current_message_skippable) {
						return;
					}
					this.AdvanceOrDismiss();
				});
			}
			this.active_paper_trans.sizeDelta += new Vector2(paper_width, 0);
			RectTransform previous_active_message_text_trans = this.active_message_text_trans;
			if (this.active_message_text_trans != null) {
				// The old text is pushed right one paper width to clear room for the new message.
				// It is destroyed when the slide ends.
				this.active_message_text_trans.anchoredPosition += new Vector2(paper_width, 0);
			}
			// The ttl starts counting here, at the start of the slide, not when printing finishes.
			this.message_time_remaining = message.ttl;
			this.is_current_message_skippable = message.skippable;
			float padding = 25;
			float decoration_width = 5;

			GameObject message_go = Instantiate<GameObject>(this.message_fab);
			RectTransform message_trans = message_go.GetComponent<RectTransform>();
			message_trans.SetParent(this.active_paper_trans, false);
			message_trans.anchoredPosition = new Vector2(tear_width / 2 + padding, 0);
			message_trans.sizeDelta = new Vector2(this.message_width - padding, message_trans.sizeDelta.y);
			TeleprinterMessage teleprinter_message = message_go.GetComponent<TeleprinterMessage>();
			teleprinter_message.Init(message);
			this.active_message_text_trans = message_trans;
			this.audio_player.Play(this.print_clip, 0.75f, "sfx");
			// Slides the paper right by one paper width over one second. The first message also
			// adds half the tear strip.
			this.active_paper_trans.DOAnchorPosX(paper_width + (this.current_message_idx == 0 ? tear_width / 2 : 0), 1.0f).SetUpdate(true).SetRelative(true).OnComplete(() => {
				this.last_message_start_time = Time.realtimeSinceStartup;
				this.is_printing = false;
				this.on_finish_printing?.Invoke();
				// On a second or later message, the paper is trimmed back to one message plus the
				// tear strip, so it holds one message after each print.
				if (previous_active_message_text_trans == null) {
					return;
				}
				this.active_paper_trans.sizeDelta = new Vector2(paper_width + tear_width, this.active_paper_trans.sizeDelta.y);
				this.active_paper_trans.anchoredPosition = new Vector2(paper_width + tear_width / 2, 0);
				Destroy(previous_active_message_text_trans.gameObject);
			});
		});
	}

	/// <summary>
	/// While the paper is tweening, the request is recorded in queued_advance and carried out by
	/// Update once the tween ends.
	/// </summary>
	public void AdvanceOrDismiss() {
		// With no paper, CanAdvance is true, so a call after a dismiss can start a print directly.
		if (!this.CanAdvance()) {
			this.queued_advance = true;
		} else {
			if (this.hand_go != null) {
				Destroy(this.hand_go);
			}
			if (this.queued_messages.Count > 0) {
				this.last_message_start_time = -1;
				this.SayImpl(this.queued_messages[0]);
				this.queued_messages.RemoveAt(0);
				this.on_advance(this.current_message_idx);
			} else {
				this.Dismiss();
			}
		}
	}

	public bool CanAdvance() {
		// && binds tighter than ||, so this means no paper, or paper not tweening.
		return this.active_paper_trans != null && !DOTween.IsTweening(this.active_paper_trans) || this.active_paper_trans == null;
	}

	public void Dismiss() {
		if (!this.CanDismiss() || this.is_dismissing) {
			// With no paper, current_message_idx is -1, so this records that nothing is queued.
			this.queued_dismiss = this.current_message_idx;
			return;
		}
		this.is_dismissing = true;
		if (this.hand_go != null) {
			Destroy(hand_go);
		}
		this.printhead.SetTrigger("cut");
		this.audio_player.Play(this.cut_clip, 0.55f, "sfx");
		// Only active_paper_go is cleared below. The old paper is kept here so its 0.25 s slide
		// and 0.25 s drop can finish and destroy it.
		RectTransform cached_dying_paper_trans = this.active_paper_trans;
		cached_dying_paper_trans.DOAnchorPosX(40, 0.25f).SetRelative(true).SetUpdate(true).OnComplete(() => {
			cached_dying_paper_trans.GetComponent<RectTransform>().DOAnchorPosY(-112, 0.25f).SetEase(Ease.InQuad).SetUpdate(true).OnComplete(() => {
				this.SleepPrinthead();
				this.is_dismissing = false;
				Destroy(cached_dying_paper_trans.gameObject);
			});
		});
		this.active_paper_go = null;
		this.current_message_idx = -1;
		this.last_message_start_time = -1;
		this.message_time_remaining = -1;
		// on_dismiss fires as the cut begins, not after the paper is gone.
		this.on_dismiss.Invoke();
	}

	public bool CanDismiss() {
		return this.active_paper_go != null && !DOTween.IsTweening(this.active_paper_trans);
	}

	public bool HasQueuedMessages() {
		return this.queued_messages.Count > 0;
	}

	public bool HasActivePaper() {
		return this.active_paper_go != null;
	}

	public void ResetCallbacks() {
		this.on_dismiss = () => {};
		this.on_advance = delegate(int a) {};
	}

	public void Reset() {
		if (this.is_resetting) {
			return;
		}
		OnFinishPrintingFun on_complete = () => {
			this.queued_dismiss = -1;
			this.queued_advance = false;
			if (this.active_paper_trans != null) {
				// Dismiss runs before ResetCallbacks, so a caller's on_dismiss still fires.
				this.Dismiss();
			}
			this.ResetCallbacks();
			if (this.num_messages_at_reset_time > 0) {
				// Only messages queued when Reset was called are dropped, and later ones survive.
				// Min covers a queue that shrank in the meantime.
				this.queued_messages.RemoveRange(0, Mathf.Min(this.queued_messages.Count, this.num_messages_at_reset_time));
			}
			this.current_message_idx = -1;
			this.last_message_start_time = -1;
			this.is_resetting = false;
			this.num_messages_at_reset_time = 0;
			this.on_finish_printing = () => {};
		};
		this.is_resetting = true;
		this.num_messages_at_reset_time = this.queued_messages.Count;
		// A print in progress is allowed to end; its tween then runs on_complete through
		// on_finish_printing.
		if (this.is_printing) {
			this.on_finish_printing = on_complete;
		} else {
			on_complete();
		}
	}

	private void PreparePrinthead(Action on_complete) {
		if (DOTween.IsTweening(this.GetComponent<RectTransform>())) {
			// Killing with completion runs a half-finished slide's OnComplete first, so the
			// visibility flags are settled before they are read.
			DOTween.Kill(this.GetComponent<RectTransform>(), true);
		}
		if (this.is_printhead_visible) {
			on_complete();
		} else {
			this.printhead.GetComponent<Image>().enabled = true;
			this.GetComponent<Image>().enabled = true;
			this.is_moving_printhead = true;
			// This object slides to x 16 before the print callback runs; SleepPrinthead returns it
			// to x -20 and hides both images.
			this.GetComponent<RectTransform>().DOAnchorPosX(16, 0.25f).SetUpdate(true).OnComplete(() => {
				this.is_printhead_visible = true;
				this.is_moving_printhead = false;
				on_complete();
			});
		}
	}

	private void SleepPrinthead(Action on_complete = null) {
		if (DOTween.IsTweening(this.GetComponent<RectTransform>())) {
			DOTween.Kill(this.GetComponent<RectTransform>(), true);
		}
		if (!this.is_printhead_visible) {
			on_complete?.Invoke();
		} else {
			this.is_moving_printhead = true;
			this.GetComponent<RectTransform>().DOAnchorPosX(-20, 0.25f).SetUpdate(true).OnComplete(() => {
				this.is_printhead_visible = false;
				this.is_moving_printhead = false;
				this.printhead.GetComponent<Image>().enabled = false;
				this.GetComponent<Image>().enabled = false;
				on_complete?.Invoke();
			});
		}
	}
}
