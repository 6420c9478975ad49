/*
 * Plays the war sound on start, then destroys this object after one run of its animation. A
 * throwaway tween on a local serves as the timer, for example 24 frames at 12 fps gives 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WarAnnouncement : MonoBehaviour {
	public AudioClip war_clip;

	void Start() {
		float dummy = 1f;
		var anim = this.GetComponent<AnimatedImage>();
		float fuse_time = anim.frames.Count / anim.fps;
		DOTween.To(() => dummy, v => dummy = v, 0, fuse_time).OnComplete(() => {
			Destroy(this.gameObject);
		});
		UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(this.war_clip, 1f, "sfx");
	}
}
