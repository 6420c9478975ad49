/*
 * Plays the curtain open and close animations one request at a time. Open or Close stores a
 * completion callback, sets an Animator trigger and plays a sound. Animation events then call
 * OnOpenAnimationComplete or OnCloseAnimationComplete, which clear and run the stored callback.
 * Only a full open hides the Image when it finishes; a partial open and both kinds of close leave
 * it shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Curtains : MonoBehaviour {
    public enum Openness {
        FULL,
        PARTIAL,
        NONE,
    }
    public AudioClip open_clip;
    public AudioClip close_clip;

    System.Action on_open_complete;
    System.Action on_close_complete;

    public void Open(bool open_fully, System.Action<bool> on_complete) {
        // Acts as a busy gate: while either callback is still pending, the request is refused at
        // once with false and no animation or sound starts.
        if (this.on_close_complete != null || this.on_open_complete != null) {
            on_complete(false);
            return;
        }

        // The Image is enabled first so the curtains are visible for the whole animation, even
        // after a full open hid it.
        this.GetComponent<Image>().enabled = true;

        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(this.open_clip, 0.5f, "sfx", false, false);

        if (open_fully) {
            this.on_open_complete = () => {
                this.GetComponent<Image>().enabled = false;
                on_complete(true);
            };
            GetComponent<Animator>().SetTrigger("fully_open");
        } else {
            this.on_open_complete = () => {
                on_complete(true);
            };
            GetComponent<Animator>().SetTrigger("partially_open");
        }
    }

    public void Close(bool close_fully, System.Action<bool> on_complete) {
        if (this.on_close_complete != null || this.on_open_complete != null) {
            on_complete(false);
            return;
        }

        this.GetComponent<Image>().enabled = true;

        if (close_fully) {
            GetComponent<Animator>().SetTrigger("fully_close");
        } else {
            GetComponent<Animator>().SetTrigger("partially_close");
        }

        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(this.close_clip, 0.5f, "sfx", false, false);

        this.on_close_complete = () => {
            on_complete(true);
        };
    }

    // This method is called as an animation event
    public void OnOpenAnimationComplete() {
        // The field is cleared before the callback runs, so the callback can start a new Open or
        // Close without being refused as busy.
        var callback = this.on_open_complete;
        this.on_open_complete = null;
        callback?.Invoke();
    }

    // This method is called as an animation event
    public void OnCloseAnimationComplete() {
        var callback = this.on_close_complete;
        this.on_close_complete = null;
        callback?.Invoke();
    }
}
