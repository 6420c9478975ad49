/*
 * Builds the achievements dialog on Start. The overlay closes it, each achievement from
 * AchievementsView gets a list row, and on the very first open a tutorial line is spoken.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsListDialog : MonoBehaviour
{
    public GameObject achievement_list_item_fab;
    public Button overlay;
    public RectTransform achievement_container;

    void Start()
    {
        overlay.onClick.AddListener(() => {
            GetComponent<Dialog>().Close();
        });

        var achievements = UnityUtil.GetRoot().GetComponent<AchievementsView>().GetAchievements();

        int idx = 0;
        foreach(var achievement in achievements)
        {
            var fab = Instantiate(achievement_list_item_fab);
            // The running index drives the alternating row background in AchievementListItem.Init.
            fab.GetComponent<AchievementListItem>().Init(achievement, idx);
            fab.transform.SetParent(achievement_container, false);
            idx++;
        }

        var profile = WarUtil.GetProfile();

        if (!profile.data.has_opened_achievements_dialog)
        {
            profile.data.has_opened_achievements_dialog = true;
            // Saving the flag right away keeps the tutorial line from appearing on later opens.
            profile.SaveLocal();

            Teleprinter prompt = UnityUtil.GetRoot().GetComponent<DialogueService>().Say(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("ACHIEVEMENTS_TUT_0"), 5);
            // Moved to last sibling so the prompt draws above its siblings.
            prompt.transform.SetAsLastSibling();
        }
    }
}
