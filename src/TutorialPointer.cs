/*
 * Shows a tutorial label with a child "arrow" image placed just outside one edge of the label,
 * pointing in one of four directions. Init sets the text and hides the arrow, then a coroutine
 * waits for the end of the frame before SetDirection places, rotates and shows it, so placement
 * reads the label's rect after the text change. PointAt moves the whole label to a target, and
 * SetAnimation swaps the arrow's frames and resizes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPointer : MonoBehaviour {
    Direction dir_to_point;
    RectTransform arrow_trans;
    /// <summary>
    /// Gap in UI units between the label's edge and the arrow.
    /// </summary>
    float margin = 6;

    public void Init(string text, Direction dir_to_point, bool do_animate = true) {
        // SetDirection reads arrow_trans, which is first assigned here, so Init has to run before
        // any direct SetDirection call.
        arrow_trans = transform.Find("arrow").GetComponent<RectTransform>();
        GetComponent<Text>().text = text;
        arrow_trans.gameObject.SetActive(false);
        StartCoroutine(PostSetTextInit(dir_to_point, do_animate));
    }
    private IEnumerator PostSetTextInit(Direction dir_to_point, bool do_animate) {
        yield return new WaitForEndOfFrame();
        SetDirection(dir_to_point, do_animate);
    }
    public void SetDirection(Direction dir_to_point, bool do_animate = true) {
        arrow_trans.gameObject.SetActive(true);
        this.dir_to_point = dir_to_point;
        var seq = DG.Tweening.DOTween.Sequence();
        if(dir_to_point == Direction.DOWN) {
            // Below the label by half the label height plus half the arrow height plus the margin,
            // e.g. label 40 and arrow 20 give y = -20 - 10 - 6 = -36.
            arrow_trans.anchoredPosition = new Vector2(0, -GetComponent<RectTransform>().rect.height * .5f - arrow_trans.rect.height * .5f - margin);
            // A y scale of -1 flips the arrow sprite so that it points down. Each direction sets
            // its own rotation and scale, so none carries over from an earlier call.
            arrow_trans.rotation = Quaternion.identity;
            arrow_trans.localScale = new Vector3(1, -1, 0);
        } else if(dir_to_point == Direction.UP) {
            arrow_trans.rotation = Quaternion.identity;
            arrow_trans.localScale = Vector3.one;
            // localScale was just set to one, so an arrow height of 20 gives y = 10 + 6 = 16.
            arrow_trans.anchoredPosition = new Vector2(0, arrow_trans.rect.height * .5f * arrow_trans.localScale.x + margin);
        } else if(dir_to_point == Direction.LEFT) {
            // The arrow is turned -90 degrees here, so its height lies along x and sets the
            // horizontal offset.
            arrow_trans.anchoredPosition = new Vector2(-GetComponent<RectTransform>().rect.width * .5f - arrow_trans.rect.height * .5f - margin, 0);
            arrow_trans.rotation = Quaternion.Euler(0, 0, -90);
            arrow_trans.localScale = new Vector3(1, -1, 0);
        } else if(dir_to_point == Direction.RIGHT) {
            arrow_trans.anchoredPosition = new Vector2(GetComponent<RectTransform>().rect.width * .5f + arrow_trans.rect.height * .5f + margin, 0);
            arrow_trans.rotation = Quaternion.Euler(0, 0, -90);
            arrow_trans.localScale = Vector3.one;
        }
    }

    public void PointAt(RectTransform target, Direction dir, Vector2 offset) {
        Vector3 target_pos = UnityUtil.SwitchToRectTransform(target, GetComponent<RectTransform>());
        var arrow_trans = transform.Find("arrow").GetComponent<RectTransform>();
        // Puts the arrow back at the UP placement from SetDirection without changing its rotation
        // or scale.
        arrow_trans.anchoredPosition = new Vector2(0, arrow_trans.rect.height * .5f * arrow_trans.localScale.x + margin);
        GetComponent<RectTransform>().anchoredPosition = target_pos + (Vector3)offset;
    }
    public Direction GetDirection() {
        return dir_to_point;
    }
    public List<FrameList> animations;
    public void SetAnimation(string anim_name) {
        var arrow_trans = transform.Find("arrow").GetComponent<RectTransform>();
        var anim = animations.Find(x => x.name == anim_name);
        arrow_trans.GetComponent<AnimatedImage>().frames = anim.sprites;
        arrow_trans.GetComponent<AnimatedImage>().fps = anim.fps;
        arrow_trans.GetComponent<AnimatedImage>().SetFrameIdx(0);
        // The arrow's rect size feeds SetDirection's offsets, so a later SetDirection call places
        // it by the new sprite's size.
        arrow_trans.GetComponent<Image>().SetNativeSize();
    }
}
