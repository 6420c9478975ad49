/*
 * Opens a new achievements dialog under the root canvas on each click. It also plays a sparkle
 * animation whenever AchievementsView reports an achievement. The subscription made in Start is
 * removed in OnDestroy, so the view stops calling a destroyed button.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsListButton : MonoBehaviour
{
    public GameObject achievement_list_dialog_fab;
    public AnimatedImage sparkle;

    private AchievementsView achievements_view;

    void Start()
    {
        this.GetComponent<PPButton>().onClick.AddListener(() =>
            {
                var fab = Instantiate(achievement_list_dialog_fab);
                fab.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
                fab.GetComponent<Dialog>().Open();
            }
        );

       achievements_view = UnityUtil.GetRoot().GetComponent<AchievementsView>();
       achievements_view.on_achieve += OnAchieveListener;
    }

    private void OnAchieveListener(Achievement achievement)
    {
        // A sparkle that is already playing is left alone. Otherwise it is reset with Stop before
        // Play.
        if(sparkle.IsPlaying()) return;
        sparkle.Stop();
        sparkle.Play();
    }

    public void OnDestroy()
    {
        if(achievements_view != null) achievements_view.on_achieve -= OnAchieveListener;
    }
}
