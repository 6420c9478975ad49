/*
 * Shows an achievement's name as a notification. Init sets the title, slides it in from anchored Y
 * 48 over 0.25 s and plays a sound 0.2 s later. Dismiss slides it back to 48 and destroys the
 * object once that tween completes.
 */
using I2.Loc;
using UnityEngine;
using System.Collections;
using TMPro;
using DG.Tweening;

public class AchievementNotification : MonoBehaviour
{
    public AudioClip achieve_clip;
    public TextMeshProUGUI title;

    public void Init(AchievementNotificationData achievement)
    {
        title.text = achievement.name;

        RectTransform rt = GetComponent<RectTransform>();
        rt.DOAnchorPosY(48, 0.25f).From().SetEase(Ease.OutBack);

        StartCoroutine(PostInit());
    }

    public void Dismiss()
    {
        RectTransform rt = GetComponent<RectTransform>();
        rt.DOAnchorPosY(48, 0.25f).OnComplete(() => {
            Destroy(gameObject);
        } );
    }

    private IEnumerator PostInit()
    {
        yield return new WaitForSeconds(0.2f);
        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(achieve_clip, 0.5f, "sfx", false, false);
    }
}
