/*
 * Sets up the main menu: Start fades in the menu music and wires each button. Scene buttons ignore
 * clicks while the current scene is transitioning, raise the shared root blocker, and release it
 * in the scene change callback. PvP additionally needs a campaign battle cleared and a Google Play
 * login. The settings and back buttons slide content_container between x = 0 and x = -252,
 * switching the main and settings panels around the slide.
 */
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour {
   public AudioClip menu_clip;

   public PPButton campaign_button;
   public PPButton cards_button;
   public PPButton settings_button;
   public PPButton pvp_button;
   public PPButton store_button;

   public RectTransform content_container;
   public RectTransform main_container;
   public RectTransform settings_container;
   public CanvasGroup outliers_group;

   public PPButton settings_back_button;
   public GameObject version_go;

   /// <summary>
   /// Shared input blocker on the root canvas. Button handlers set it before animating or changing
   /// scene and clear it in a completion callback, except on the PvP gate path, which never sets
   /// it.
   /// </summary>
   Blocker root_blocker;

   void Start() {
      this.root_blocker = UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker;

      UnityUtil.GetRoot().GetComponent<BGMusic>().FadeIn(menu_clip, 3f, "bgm");

      var fab_scene_mgr = UnityUtil.GetRoot().GetComponent<FabSceneManager>();

      // Read once here, so clearing that battle unlocks PvP only the next time the menu starts.
      var gate_pvp = !WarUtil.GetProfile().GetCampaignProgress().ContainsKey(new BattleID(1, 4).Encode());

      pvp_button.onClick.AddListener(() => {
         if (fab_scene_mgr.current_scene.is_transitioning) {
            return;
         }

         if (gate_pvp) {
            UnityUtil.GetRoot().GetComponent<DialogueService>().Say(CardPersonality.SWAMP_RAT, I2.Loc.ScriptLocalization.Get("PVP_GATE"), 5f, DialogueLocation.BOTTOM);
            // Disabled after the gate message, so the dialogue shows once per menu visit.
            pvp_button.interactable = false;
            return;
         }

         root_blocker.SetBlocking(true);

         pvp_button.GetComponent<AnimatedImage>().Play();

         // On success, the curtains transition runs and the blocker is released when it finishes.
         // On failure, the button animation stops, the blocker is released and an error dialog is
         // shown.
         Action<Action, Action<ErrorID>> login = UnityUtil.GetRoot().GetComponent<HTTPDaddy>().LoginWithGooglePlay;

         login(() => {
            fab_scene_mgr.ChangeScene("pvp", new FabSceneTransitions.CurtainsTransition(GameObject.Find("curtains").GetComponent<Curtains>(), Curtains.Openness.NONE), () => {
               root_blocker.SetBlocking(false);
            });
         }, (ErrorID err) => {
            pvp_button?.GetComponent<AnimatedImage>()?.Stop();
            root_blocker.SetBlocking(false);
            ErrorDialog.Create(err);
         });
      });

      // The store button animates as a hint only after the packs tutorial, with more than 100 gold
      // and fewer than four packs bought.
      if (WarUtil.GetProfile().data.has_completed_packs_and_powder_tut && WarUtil.GetProfile().data.gold > 100 && WarUtil.GetProfile().data.num_packs_purchased < 4) {
         store_button.GetComponent<AnimatedImage>().Play();
      }

      store_button.onClick.AddListener(() => {
         if (fab_scene_mgr.current_scene.is_transitioning) {
            return;
         }

         root_blocker.SetBlocking(true);

         fab_scene_mgr.ChangeScene("store", new FabSceneTransitions.CurtainsTransition(GameObject.Find("curtains").GetComponent<Curtains>(), Curtains.Openness.NONE), () => {
            root_blocker.SetBlocking(false);
         });
      });

      campaign_button.onClick.AddListener(() => {
         if (fab_scene_mgr.current_scene.is_transitioning) {
            return;
         }

         root_blocker.SetBlocking(true);

         fab_scene_mgr.ChangeScene("campaign", new FabSceneTransitions.CurtainsTransition(GameObject.Find("curtains").GetComponent<Curtains>(), Curtains.Openness.FULL), () => {
            root_blocker.SetBlocking(false);
         });

      });

      cards_button.onClick.AddListener(() => {
         if (fab_scene_mgr.current_scene.is_transitioning) {
            return;
         }

         root_blocker.SetBlocking(true);

         fab_scene_mgr.ChangeScene("cards", new FabSceneTransitions.CurtainsTransition(GameObject.Find("curtains").GetComponent<Curtains>(), Curtains.Openness.FULL), () => {
            root_blocker.SetBlocking(false);
         });
      });

      settings_button.onClick.AddListener(() => {
         root_blocker.SetBlocking(true);

         settings_container.gameObject.SetActive(true);
         settings_back_button.gameObject.SetActive(true);

         version_go.SetActive(true);

         outliers_group.alpha = 1f;

         // Alpha is set to 1 first, so the From tween fades the outliers in from 0 to 1 over 0.25
         // seconds.
         outliers_group.DOFade(0f, 0.25f).From();
         content_container.DOAnchorPosX(-252f, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() => {
            // The main panel stays visible during the slide and is hidden only when the slide
            // ends.
            main_container.gameObject.SetActive(false);
            root_blocker.SetBlocking(false);
         });
      });

      settings_back_button.onClick.AddListener(() => {
         root_blocker.SetBlocking(true);

         // Shown before sliding back so it is visible as it moves in; the settings panel is hidden
         // only when the slide completes.
         main_container.gameObject.SetActive(true);

         outliers_group.DOFade(0f, 0.25f).OnComplete(() => {
            settings_back_button.gameObject.SetActive(false);
            version_go.SetActive(false);
         });

         content_container.DOAnchorPosX(0f, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() => {
            settings_container.gameObject.SetActive(false);
            root_blocker.SetBlocking(false);
         });
      });
   }
}
