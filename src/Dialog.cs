/*
 * A pop-up whose Open and Close each run a transition while the blocker is up. When the transition
 * ends, Open lowers the blocker, while Close raises OnClose and then destroys or despawns the
 * object. Both play an optional clip through the root's AudioPlayer when one is present. Escape
 * presses reach the dialog through the root's KeyEvents, where it registers in Start and is
 * removed in OnDestroy, both at priority 2.
 */
using UnityEngine;
using UnityEngine.Events;

public class Dialog : MonoBehaviour {

  public RectTransform content;

  public Blocker blocker;

  public AudioClip open_clip;
  public AudioClip close_clip;

  public delegate void OnCloseFun();
  public event OnCloseFun OnClose;

  DialogTransition tween;

  public bool close_on_back = true;

  bool is_closing;

  void Start() {
    var root = UnityUtil.GetRoot();
    if (root != null) {
      root.GetComponent<KeyEvents>().AddListener(KeyCode.Escape,
          new System.Func<bool>(OnWantToExitListener), 2);
    }
  }

  void OnDestroy() {
    var root = UnityUtil.GetRoot();
    if (root != null) {
      root.GetComponent<KeyEvents>().RemoveListener(KeyCode.Escape,
          new System.Func<bool>(OnWantToExitListener), 2);
    }
  }

  void Update() {
    if (tween != null) {
      // Gives transitions a per-frame hook; the transitions shown here animate with DOTween and
      // leave Step empty.
      tween.Step(Time.deltaTime);
    }
  }

  public void Open(DialogTransition tween) {
    SetBlocking(true);
    this.tween = tween;

    AudioPlayer a = UnityUtil.GetRoot()?.GetComponent<AudioPlayer>();
    if (open_clip != null && a != null) {
      a.Play(open_clip);
    }
    tween.Start(() => {
        SetBlocking(false);
    });
  }

  public void Open() {
    Open(new SlideIn(this));
  }

  public void Close(DialogTransition tween) {
    // The blocker is never lowered here because the object is removed when the transition ends.
    SetBlocking(true);
    this.tween = tween;
    is_closing = true;

    AudioPlayer a = UnityUtil.GetRoot()?.GetComponent<AudioPlayer>();
    if (close_clip != null && a != null) {
      a.Play(close_clip);
    }

    tween.Start(() => {
      is_closing = false;
      if (OnClose != null) {
        OnClose();
      }
      UnityUtil.DestroyOrDespawn(gameObject);
    });
  }

  public void Close() {
    Close(new SlideOut(this));
  }

  public void SetBlocking(bool do_block) {
    blocker.SetBlocking(do_block);
  }

  private bool OnWantToExitListener() {
    if (close_on_back) {
      // A press while the close transition runs is taken without starting a second one.
      if (!is_closing) {
        Close();
      }
      return false;
    } else {
      return true;
    }
  }
}
