/*
 * Fills one message view from a DialogueMessage. With personality NONE the portrait frame is
 * hidden and the text moves left to take its place. Otherwise the portrait is looked up by the
 * personality's lowercased name in the provider on the root object, falling back to a fixed name
 * when none is found. PrettyDestroy fades the text before destroying the view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class DialogueMessageView : MonoBehaviour {
  public TextMeshProUGUI copy;
  public Image portrait_frame;
  public Image portrait;

  public void Init(DialogueMessage model) {
    this.copy.text = model.message;
    
    if (model.personality == CardPersonality.NONE) {
      this.portrait_frame.gameObject.SetActive(false);

      var text_trans = this.copy.rectTransform;
      text_trans.offsetMin = new Vector2(10, text_trans.offsetMin.y);
      return;
    };

    DialoguePortrait port = UnityUtil.GetRoot().GetComponent<DialoguePortraitProvider>().Find(model.personality.ToString().ToLower());
    if (port == null) {
      port = UnityUtil.GetRoot().GetComponent<DialoguePortraitProvider>().Find("master_sergeant_mcnally");
    };

    portrait.sprite = port.sprite;
    // The offset is added to the portrait's current position, shifting it once for each Init.
    portrait.GetComponent<RectTransform>().anchoredPosition += port.offset;
    portrait.SetNativeSize();
  }

  public void PrettyDestroy() {
    this.copy.DOFade(0, 0.25f).SetUpdate(true).OnComplete(delegate {
      Destroy(gameObject);
    });
  }
}
