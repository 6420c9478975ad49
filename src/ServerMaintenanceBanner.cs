/*
 * Slides the banner in from y 25, then after five seconds slides it back to y 25 and destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class ServerMaintenanceBanner : MonoBehaviour
{
    void Start()
    {
        GetComponent<RectTransform>().DOAnchorPosY(25, 0.5f).From();
        GetComponent<RectTransform>().DOAnchorPosY(25, 0.5f).SetDelay(5).OnComplete(() => {
            Destroy(gameObject);
        });
    }
}
