/*
 * Runs the store screen. On start it waits for any running scene transition to end, opens the
 * curtains, then moves them onto the GUI canvas and closes them there. The back button blocks
 * input, opens the curtains, returns them to the root canvas and changes to the main menu with a
 * curtains transition. The block lifts when that change ends, or at once if opening fails. Two
 * tabs switch between pack and currency content with fades, and the packs tab is shown first.
 */
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class StoreScene : MonoBehaviour
{
    public PPButton back_button;
    public PPButton packs_tab;
    public PPButton currency_tab;

    public Sprite tab_down_spr;
    public Sprite tab_up_spr;

    public RectTransform packs_tab_content;
    public RectTransform currency_tab_content;

    public Scrollbar scrollbar;

    public TextMeshProUGUI gems_indicator_text;

    private Curtains curtains;

    private void Start()
    {
        // Found by name, so an object named curtains must exist when Start runs.
        curtains = GameObject.Find("curtains").GetComponent<Curtains>();

        Blocker root_blocker = UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker;
        var on_transition_complete = new System.Action(() =>
        {
            curtains.Open(true, (success) =>
            {
               TakeCurtains(() =>
                {
                });
            });
        });

        // While the scene is still transitioning in, the curtain steps wait for that to finish;
        // otherwise they run now.
        if (GetComponent<FabScene>().is_transitioning)
        {
            GetComponent<FabScene>().on_transition_in_complete += () => on_transition_complete();
        }
        else
        {
            on_transition_complete();
        }

        back_button.onClick.AddListener(() =>
        {
            // Blocks further taps while the curtains open; each path in the callback turns
            // blocking back off, at once on failure or when the scene change completes.
            root_blocker.SetBlocking(true);
            curtains.Open(true, (success) => 
            {
                if (!success)
                {
                    root_blocker.SetBlocking(false);
                    return;
                }

                // Undoes TakeCurtains before the curtains are handed to the scene transition.
                ReturnCurtains();
                UnityUtil.GetRoot().GetComponent<FabSceneManager>().ChangeScene("main_menu",
                    new FabSceneTransitions.CurtainsTransition(curtains, Curtains.Openness.PARTIAL),
                    () =>
                    {
                        root_blocker.SetBlocking(false);
                    });
            });
        });
        packs_tab.onClick.AddListener(() => GoToPacksTab());
        currency_tab.onClick.AddListener(() => GoToCurrencyTab());
        // Also sets the tab sprites and fades the scrollbar out from the start.
        GoToPacksTab();
    }

    /// <summary>
    /// Re-parents without keeping world position and puts the curtains at sibling index 1 on the
    /// GUI canvas. It then closes them and calls on_complete whatever the success value.
    /// </summary>
    private void TakeCurtains(System.Action on_complete)
    {
        curtains.transform.SetParent(UnityUtil.GetGUICanvas().transform, false);
        curtains.transform.SetSiblingIndex(1);
        curtains.Close(false, (success) =>
        {
            on_complete();
        });
    }

    private void ReturnCurtains()
    {
        curtains.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
    }

    /// <summary>
    /// Both tab contents fade over 0.25 s and the hidden one is turned off when its fade ends. The
    /// fades still running from an earlier switch are killed first, so a quick switch back does
    /// not have an old fade turn off the tab it shows.
    /// </summary>
    public void GoToPacksTab()
    {
        packs_tab_content.GetComponent<CanvasGroup>().DOKill();
        currency_tab_content.GetComponent<CanvasGroup>().DOKill();
        packs_tab_content.gameObject.SetActive(true);
        packs_tab_content.GetComponent<CanvasGroup>().DOFade(1.0f, 0.25f);
        currency_tab_content.GetComponent<CanvasGroup>().DOFade(0.0f, 0.25f)
            .OnComplete(() =>
            {
                currency_tab_content.gameObject.SetActive(false);
            });
        packs_tab.GetComponent<Image>().sprite = tab_down_spr;
        currency_tab.GetComponent<Image>().sprite = tab_up_spr;
        scrollbar.GetComponent<CanvasGroup>().DOFade(0.0f, 0.25f);
    }

    /// <summary>
    /// Mirror of GoToPacksTab; the scrollbar is faded in only on this tab.
    /// </summary>
    public void GoToCurrencyTab()
    {
        packs_tab_content.GetComponent<CanvasGroup>().DOKill();
        currency_tab_content.GetComponent<CanvasGroup>().DOKill();
        currency_tab_content.gameObject.SetActive(true);
        packs_tab_content.GetComponent<CanvasGroup>().DOFade(0.0f, 0.25f)
            .OnComplete(() =>
            {
                packs_tab_content.gameObject.SetActive(false);
            });
        currency_tab_content.GetComponent<CanvasGroup>().DOFade(1.0f, 0.25f);
        packs_tab.GetComponent<Image>().sprite = tab_up_spr;
        currency_tab.GetComponent<Image>().sprite = tab_down_spr;
        scrollbar.GetComponent<CanvasGroup>().DOFade(1.0f, 0.25f);
    }
}
