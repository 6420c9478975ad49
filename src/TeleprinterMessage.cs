/*
 * Fills one teleprinter message view from a DialogueMessage. With no personality, the portrait
 * frame is hidden and the text stretches to the left edge. Otherwise a portrait is found by the
 * lower-cased personality name, falling back to a fixed one. Its sprite and native size are
 * applied and its offset is added.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TeleprinterMessage : MonoBehaviour {
	public TextMeshProUGUI text;
	public Image portrait_frame;
	public Image portrait;

	public void Init(DialogueMessage message) {
		if (message.personality == CardPersonality.NONE) {
			this.portrait_frame.gameObject.SetActive(false);
			this.text.rectTransform.offsetMin = new Vector2(0, this.text.rectTransform.offsetMin.y);
		} else {
			DialoguePortrait portrait = UnityUtil.GetRoot().GetComponent<DialoguePortraitProvider>().Find(message.personality.ToString().ToLower());
			if (portrait == null) {
				portrait = UnityUtil.GetRoot().GetComponent<DialoguePortraitProvider>().Find("master_sergeant_mcnally");
			}
			this.portrait.sprite = portrait.sprite;
			this.portrait.SetNativeSize();
			this.portrait.GetComponent<RectTransform>().anchoredPosition += portrait.offset;
		}
		this.text.text = message.message;
	}
}
