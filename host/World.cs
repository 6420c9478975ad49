using System;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host {
  /// <summary>
  /// Builds what the Unity project's scenes and prefabs would hold, by the names and components
  /// the code looks up: the loading scene (built first), the scene "play" that LoadingScreen loads
  /// (the root, the profile, the root canvas with its blocker, dialogue and curtains, the cameras),
  /// the fab scenes FabSceneManager switches between, and the prefabs loaded through Resources.
  /// Everything is filled by the Filler; what it can't know (tags, names the code finds, children
  /// found by name, values the flow needs) is written here. Objects are built inactive (or as
  /// templates) and activated once filled, so Awake sees filled fields.
  /// </summary>
  public class World {
    public const string loading_scene = "loading";
    public const string play_scene = "play";

    public static readonly string[] fab_scenes = { "intro", "main_menu", "campaign", "cards", "store", "pvp" };

    // Seconds each curtains and map roll animation lasts.
    const float animation_length = 0.5f;

    public readonly Filler filler = new Filler();
    public readonly Prefabs prefabs;
    readonly AudioMixer mixer;

    public World() {
      prefabs = new Prefabs(filler);
      mixer = AudioMixer.create_blank("mixer");
      foreach (string channel in new[] { "bgm", "sfx", ChannelNames.gui }) {
        mixer.add_group(channel);
        mixer.expose(channel + "_volume", 0f);
      }
      filler.mixer = mixer;
      add_extras();
      add_setups();
      add_prefab_parts();
    }

    /// <summary>
    /// Registers the scenes and the Resources prefabs, then builds the loading scene.
    /// </summary>
    public void Start() {
      SceneManager.register_scene(play_scene, BuildPlayScene);
      SceneManager.register_scene(loading_scene, BuildLoadingScene);
      foreach (string name in new[] { "error_dialog", "tutorial_pointer", "play_screen_hud_tutorial", "card_glow" }) {
        string prefab_name = name;
        Resources.register("prefabs/" + prefab_name, () => prefabs.Get(prefab_name));
      }
      BuildLoadingScene();
    }

    // --- What the code looks up on the objects of fields ---

    void add_extras() {
      Dictionary<string, Type[]> e = filler.extras;
      e["canvas_go"] = new[] { typeof(Canvas), typeof(CanvasGroup) };
      e["progress_bar"] = new[] { typeof(Image) };
      e["pvp_button"] = new[] { typeof(AnimatedImage) };
      e["store_button"] = new[] { typeof(AnimatedImage) };
      e["retreat_button"] = new[] { typeof(AnimatedImage) };
      e["inventory_container"] = new[] { typeof(GridLayoutGroup) };
      e["inventory_sort_button"] = new[] { typeof(TextMeshProUGUI) };
      e["BattleDialog.overlay"] = new[] { typeof(Button) };
      e["LeaderboardDialog.overlay"] = new[] { typeof(Button) };
      e["LeaderboardDialog.row_container"] = new[] { typeof(ScrollRect) };
      e["Dialog.content"] = new[] { typeof(Image) };
      e["packs_tab_content"] = new[] { typeof(CanvasGroup) };
      e["currency_tab_content"] = new[] { typeof(CanvasGroup) };
      e["scrollbar"] = new[] { typeof(CanvasGroup) };
      e["turn_timer"] = new[] { typeof(CanvasGroup) };
      e["scores_view"] = new[] { typeof(CanvasGroup) };
      e["roll"] = new[] { typeof(Animator), typeof(AnimationEvents) };
      e["roll_mask"] = new[] { typeof(Image) };
      e["printhead"] = new[] { typeof(Image) };
      e["CardDetailDialog.card_view"] = new[] { typeof(Image) };
      e["card_name"] = new[] { typeof(Localize) };
      e["back_face_trans"] = new[] { typeof(SpriteRenderer) };
      e["front_face_trans"] = new[] { typeof(SpriteRenderer) };
      e["SkillRibbon.skill_slots"] = new[] { typeof(SpriteRenderer) };
      e["UISkillRibbon.skill_slots"] = new[] { typeof(Image) };
      e["self_played_view"] = new[] { typeof(SpriteRenderer) };
      e["opponent_played_view"] = new[] { typeof(SpriteRenderer) };
      e["round_display"] = new[] { typeof(TextMeshProUGUI) };
      e["turn_indicator"] = new[] { typeof(Image) };
      e["version_go"] = new[] { typeof(TextMeshProUGUI), typeof(VersionLabel) };
      e["lang_pager"] = new[] { typeof(LanguageSelector), typeof(TextMeshProUGUI), typeof(Localize) };
      e["sparkle"] = new[] { typeof(Image) };
      e["circle_timer"] = new[] { typeof(Image) };
      e["burn_button"] = new[] { typeof(PPButton) };
      e["buy_button"] = new[] { typeof(TextMeshProUGUI) };
      e["upgrade_fx"] = new[] { typeof(Image) };
      e["opponent_portrait"] = new[] { typeof(Image) };

      // Labels shown, hidden or moved with their frame.
      Dictionary<string, Type[]> f = filler.framed;
      f["StoreListItem.bonus_note_text"] = new[] { typeof(Image) };
      f["BundleBannerItem.price_text"] = new[] { typeof(Image) };
      f["BattleDialog.gold"] = new[] { typeof(Image) };
      f["BattleDialog.gunpowder_reward"] = new[] { typeof(Image) };
      f["HUD.gold_value"] = new[] { typeof(Image) };
      f["HUD.gunpowder_value"] = new[] { typeof(Image) };
      f["CardDetailDialog.description"] = new[] { typeof(VerticalLayoutGroup), typeof(LayoutElement) };
      f["PlayScene.battlefield_conditions_view"] = new[] { typeof(CanvasGroup) };

      // Set by the code at run time.
      filler.left_empty.Add("FabSceneManager.current_scene");
      filler.left_empty.Add("CameraController.root_go");
      filler.left_empty.Add("CameraController.cam");

      filler.counts["map_defs"] = 10;
      filler.counts["frames"] = 2;
      filler.counts["front_sprites"] = 0;
    }

    // --- Values the filler can't know, by component type ---

    void add_setups() {
      Dictionary<Type, Action<Component>> s = filler.setups;
      // The round label and the turn indicator's image are the ones on their own object, which
      // the play scene fades in.
      filler.presets[typeof(RoundDisplay)] = c => ((RoundDisplay)c).text = c.GetComponent<TextMeshProUGUI>();
      filler.presets[typeof(TurnIndicator)] = c => ((TurnIndicator)c).image = c.GetComponent<Image>();
      // A blocker is a full-screen image, down until something raises it.
      s[typeof(Blocker)] = c => {
        if (c.GetComponent<Image>() == null) {
          c.gameObject.AddComponent<Image>();
        }
        c.gameObject.SetActive(false);
      };
      // The map roll's clips end with events telling it the roll is open or closed.
      s[typeof(MapRoll)] = c => {
        AnimationEvents events = c.GetComponent<AnimationEvents>() ?? c.gameObject.AddComponent<AnimationEvents>();
        if (c.GetComponent<Animator>() == null) {
          c.gameObject.AddComponent<Animator>();
        }
        events.state_length = animation_length;
        events.Add("open", "OnOpenAnimationComplete");
        events.Add("close", "OnCloseAnimationComplete");
      };
      // Four stars, shown up to the card's level.
      s[typeof(UILevelStars)] = c => {
        RectTransform stars = ((UILevelStars)c).stars_container;
        for (int i = stars.childCount; i < 4; i++) {
          Filler.Child("star_" + i, stars, new[] { typeof(Image) });
        }
      };
      // Children the code finds by name: the label and the price on buttons that show a cost,
      // the rows of a leaderboard.
      s[typeof(ConfirmableButton)] = c => {
        ConfirmableButton button = (ConfirmableButton)c;
        priced_label(button.content_container);
        label(button.confirm_container, "text");
        button.confirm_container.gameObject.SetActive(false);
        if (button.max_confirm_time <= 0f) {
          button.max_confirm_time = 3f;
        }
      };
      s[typeof(CardDetailDialog)] = c => {
        CardDetailDialog dialog = (CardDetailDialog)c;
        priced_label(dialog.upgrade_button.transform);
        priced_label(dialog.confirm_button.transform);
        // Confirm and cancel show only in the upgrade preview.
        dialog.confirm_button.gameObject.SetActive(false);
        dialog.cancel_button.gameObject.SetActive(false);
      };
      // The energy cost and the fight button make the bottom, which the read-only dialog hides.
      s[typeof(BattleDialog)] = c => {
        BattleDialog dialog = (BattleDialog)c;
        dialog.cost.transform.SetParent(dialog.bottom_container, false);
        dialog.fight_button.transform.SetParent(dialog.bottom_container, false);
      };
      s[typeof(ConversionConfirmationDialog)] = c => {
        Transform button = ((ConversionConfirmationDialog)c).confirm_button.transform;
        foreach (string name in new[] { "text", "price" }) {
          if (button.Find(name) == null) {
            Filler.Child(name, button, new[] { typeof(Text) });
          }
        }
      };
      // The pack list's heading comes before the packs (the tutorials point at its second child,
      // the gold pack).
      s[typeof(PackList)] = c => Filler.Child("heading", c.transform, new[] { typeof(RectTransform) });
      // The buy button of a store list item, as the pack tutorial finds it.
      s[typeof(StoreListItem)] = c => ((StoreListItem)c).purchase_button.name = "buy_button";
      s[typeof(IAPInterstitial)] = c => label(((IAPInterstitial)c).sticker.transform, "price");
      // The ad limit's note shows only once the limit is reached.
      s[typeof(OutOfEnergyDialog)] = c => ((OutOfEnergyDialog)c).limit_text.gameObject.SetActive(false);
      // Each reward shows its amount on a label inside its container.
      s[typeof(RewardsList)] = c => {
        RewardsList rewards = (RewardsList)c;
        foreach (RectTransform container in new[] { rewards.gold_container, rewards.gunpowder_container, rewards.gems_container, rewards.card_container }) {
          label(container, "amount");
        }
      };
      s[typeof(LeaderboardDialog)] = c => {
        foreach (string name in new[] { "rank", "username", "value" }) {
          label(((LeaderboardDialog)c).player_entry_row, name);
        }
      };
      // The language pager names the current language.
      s[typeof(LanguageSelector)] = c => {
        Localize name = c.GetComponent<Localize>();
        if (name != null) {
          name.mTerm = "CURRENT_LANGUAGE";
        }
      };
      // Four level stars on a card, shown up to its level.
      s[typeof(CardView)] = c => {
        Transform stars = ((CardView)c).level_stars_container;
        for (int i = stars.childCount; i < 4; i++) {
          Filler.Child("star_" + i, stars, new[] { typeof(SpriteRenderer) });
        }
      };
      // The card piles keep themselves aligned to the screen, each where the screen shows it (world
      // units of 100 base pixels), so a finger on one pile touches no other: the opponent's drawn
      // cards along the top, then its deck and discard, the played cards in the middle, the
      // player's deck and discard, the player's drawn cards along the bottom. A deck takes touches
      // on its own box.
      Dictionary<string, Vector3> places = new Dictionary<string, Vector3> {
        { "opponent_drawn_view", new Vector3(0f, 2.2f, 0f) },
        { "opponent_deck_view", new Vector3(-0.95f, 1.1f, 0f) },
        { "opponent_discard_view", new Vector3(0.95f, 1.1f, 0f) },
        { "opponent_played_view", new Vector3(0.55f, 0f, 0f) },
        { "self_played_view", new Vector3(-0.55f, 0f, 0f) },
        { "deck_view", new Vector3(-0.95f, -1.1f, 0f) },
        { "self_discard_view", new Vector3(0.95f, -1.1f, 0f) },
        { "drawn_view", new Vector3(0f, -2.2f, 0f) },
      };
      foreach (Type pile in new[] { typeof(DeckView), typeof(DrawnView), typeof(DiscardView), typeof(PlayedView) }) {
        s[pile] = c => {
          if (c.GetComponent<eageramoeba.DetectResize.alignElement>() == null && !(c is PlayedView)) {
            c.gameObject.AddComponent<eageramoeba.DetectResize.alignElement>();
          }
          if (c is DeckView && c.GetComponent<BoxCollider2D>() == null) {
            c.gameObject.AddComponent<BoxCollider2D>();
          }
          Vector3 place;
          if (places.TryGetValue(c.name, out place)) {
            c.transform.localPosition = place;
          }
        };
      }
      // The three drawn slots side by side (world units of 100 base pixels), each under its own
      // swipe area.
      s[typeof(DrawnView)] = c => {
        DrawnView drawn = (DrawnView)c;
        drawn.slot_0.localPosition = new Vector3(-0.95f, 0f, 0f);
        drawn.slot_2.localPosition = new Vector3(0.95f, 0f, 0f);
        s[typeof(DeckView)](c);
      };
      s[typeof(AnimatedImage)] = c => {
        AnimatedImage a = (AnimatedImage)c;
        if (a.fps <= 0f) {
          a.fps = 10f;
        }
        if (c.GetComponent<Image>() == null) {
          c.gameObject.AddComponent<Image>();
        }
      };
      // The emitters are silent until played, and route to the mixer.
      s[typeof(AudioSource)] = c => {
        AudioSource source = (AudioSource)c;
        source.playOnAwake = false;
        source.outputAudioMixerGroup = mixer.FindMatchingGroups("Master")[0];
      };
    }

    // A TextMeshPro label of that name under parent, unless there is one.
    static void label(Transform parent, string name) {
      if (parent.Find(name) == null) {
        Filler.Child(name, parent, new[] { typeof(TextMeshProUGUI) });
      }
    }

    // A "text" label and a "price" (the amount, with its icon under it) under parent.
    static void priced_label(Transform parent) {
      label(parent, "text");
      if (parent.Find("price") == null) {
        GameObject price = Filler.Child("price", parent, new[] { typeof(TextMeshProUGUI) });
        Filler.Child("icon", price.transform, new[] { typeof(Image) });
      }
    }

    // --- Children the code finds by name inside prefabs ---

    void add_prefab_parts() {
      Dictionary<string, Action<GameObject>> p = prefabs.parts;
      p["entry_view"] = go => {
        foreach (string label in new[] { "rank", "username", "value" }) {
          Filler.Child(label, go.transform, new[] { typeof(TextMeshProUGUI) });
        }
      };
      // The dice roll's clip ends with an event.
      p["dice"] = go => {
        AnimationEvents events = go.GetComponent<AnimationEvents>();
        events.state_length = 1f;
        events.Add("roll", "OnEndAnimation");
      };
      // The pointer's arrow and the arrow animations it switches between by name.
      p["tutorial_pointer"] = go => {
        filler.Fill(Filler.Child("arrow", go.transform, new[] { typeof(Image), typeof(AnimatedImage) }).GetComponent<AnimatedImage>());
        TutorialPointer pointer = go.GetComponent<TutorialPointer>();
        pointer.animations = new List<FrameList>();
        foreach (string name in new[] { "tap", "tap_and_hold" }) {
          FrameList frames = ScriptableObject.CreateInstance<FrameList>();
          frames.name = name;
          frames.sprites = new List<Sprite> { Sprite.create_blank(name + "_0"), Sprite.create_blank(name + "_1") };
          frames.fps = 4f;
          pointer.animations.Add(frames);
        }
      };
      // The PvP lobby's out-of-energy dialog checks and refills PvP energy.
      p["pvp_out_of_energy_dialog"] = go => go.GetComponent<OutOfEnergyDialog>().type = OutOfEnergyDialogType.PVP;
      p["proxy_list_item"] = go => {
        filler.Fill(Filler.Child("level_stars", go.transform, new[] { typeof(UILevelStars) }).GetComponent<UILevelStars>());
      };
    }

    // --- The loading scene ---

    /// <summary>
    /// The first scene: the loading screen, whose overlay starts transparent and covers it when
    /// the play scene has loaded.
    /// </summary>
    public void BuildLoadingScene() {
      float scale = root_scale();
      GameObject screen = Filler.Child("loading_screen", null, new[] { typeof(RectTransform) });
      screen.transform.localScale = new Vector3(scale, scale, 1f);
      LoadingScreen loading = screen.AddComponent<LoadingScreen>();

      GameObject canvas_go = Filler.Child("canvas", screen.transform, new[] { typeof(Canvas), typeof(CanvasGroup) });
      canvas_go.GetComponent<Canvas>().sortingOrder = 100;
      size(canvas_go, 302f, 480f);
      loading.canvas_go = canvas_go;
      loading.bg = Filler.Child("bg", canvas_go.transform, new[] { typeof(Image) }).GetComponent<Image>();
      GameObject bar = Filler.Child("progress_bar", canvas_go.transform, new[] { typeof(Image) });
      loading.progress_bar = (RectTransform)bar.transform;
      loading.overlay = Filler.Child("overlay", canvas_go.transform, new[] { typeof(Image) }).GetComponent<Image>();
      loading.overlay.color = new Color(0f, 0f, 0f, 0f);
      filler.Fill(loading);
      screen.SetActive(true);
    }

    // Scale of the root as CameraController sets it for the screen, which the loading screen
    // hands on to the root when the play scene has loaded.
    static float root_scale() {
      float scale = Mathf.Min(Screen.width / 302f, Screen.height / 480f);
      return Mathf.FloorToInt(scale / 0.5f) * 0.5f;
    }

    static void size(GameObject go, float width, float height) {
      ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
    }

    // --- The play scene ---

    /// <summary>
    /// The scene "play": the profile, the root with the game's services, the root canvas, the
    /// cameras and the event system.
    /// </summary>
    public void BuildPlayScene() {
      GameObject profile = Filler.Child("profile", null, new[] { typeof(WarProfileHost) });
      profile.tag = "profile";

      GameObject root = Filler.Child("root", null, Type.EmptyTypes);
      root.tag = "root";
      Type[] services = {
        typeof(FabSceneManager), typeof(HTTPDaddy), typeof(AudioPlayer), typeof(BGMusic), typeof(DialogueService),
        typeof(SpriteProvider), typeof(AudioClipProvider), typeof(CardStyleProvider), typeof(DialoguePortraitProvider),
        typeof(CardPackDefProvider), typeof(WarIAPHandler), typeof(TapdaqAdHandler), typeof(FacebookHost),
        typeof(AchievementsView), typeof(CoroutineHost), typeof(PerformanceReporter), typeof(CardDefProvider),
        typeof(FunctionScheduler), typeof(KeyEvents), typeof(RootController), typeof(PPTouchKit),
        typeof(UnityMainThreadDispatcher), typeof(TutorialRunner),
      };
      foreach (Type t in services) {
        root.AddComponent(t);
      }

      GameObject root_canvas = BuildRootCanvas(root);

      FabSceneManager scenes = root.GetComponent<FabSceneManager>();
      scenes.scene_fabs = new List<GameObject>();
      foreach (string name in fab_scenes) {
        scenes.scene_fabs.Add(BuildFabScene(name));
      }

      fill_providers(root);
      foreach (Component c in root.GetComponents<Component>()) {
        filler.Fill(c);
      }

      GameObject gui_cam = Filler.Child("gui_cam", null, new[] { typeof(Camera), typeof(Freezer), typeof(GUICamera) });
      gui_cam.tag = "gui_cam";
      GameObject main_cam = Filler.Child("main_camera", null, new[] { typeof(Camera), typeof(CameraController) });
      main_cam.tag = "MainCamera";
      GameObject events = Filler.Child("event_system", null, new[] { typeof(EventSystem) });

      // The profile wakes first: the others read it from their Awake and Start.
      foreach (GameObject go in new[] { profile, gui_cam, main_cam, events, root, root_canvas }) {
        go.SetActive(true);
      }
    }

    /// <summary>
    /// The named things the code asks its providers for: the card style, the fallback portrait,
    /// the sounds fetched by name and a sprite per battlefield condition.
    /// </summary>
    void fill_providers(GameObject root) {
      CardStyle style = ScriptableObject.CreateInstance<CardStyle>();
      style.name = "default_card_style";
      style.back_sprite = Sprite.create_blank("card_back");
      style.front_sprites = new List<Sprite>();
      root.GetComponent<CardStyleProvider>().things = new List<CardStyle> { style };

      DialoguePortrait portrait = ScriptableObject.CreateInstance<DialoguePortrait>();
      portrait.name = "master_sergeant_mcnally";
      portrait.sprite = Sprite.create_blank("master_sergeant_mcnally");
      root.GetComponent<DialoguePortraitProvider>().things = new List<DialoguePortrait> { portrait };

      root.GetComponent<AudioClipProvider>().things = new List<AudioClip> {
        AudioClip.create_blank("clash", 1f), AudioClip.create_blank("shelling_hit", 1f),
      };

      List<Sprite> sprites = new List<Sprite> { Sprite.create_blank("master_sergeant_mcnally_battle_portrait") };
      foreach (Type t in typeof(BattlefieldCondition).Assembly.GetTypes()) {
        if (t.IsSubclassOf(typeof(BattlefieldCondition)) && !t.IsAbstract) {
          sprites.Add(Sprite.create_blank(t.Name.ToLower()));
        }
      }
      root.GetComponent<SpriteProvider>().things = sprites;
    }

    /// <summary>
    /// The root canvas (over the scenes): the dialogue's teleprinter, the system messages, the
    /// curtains and, last, the blocker.
    /// </summary>
    GameObject BuildRootCanvas(GameObject root) {
      GameObject canvas = Filler.Child("root_canvas", null, new[] {
        typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster), typeof(CanvasController),
        typeof(RootCanvasController),
      });
      canvas.tag = "root_canvas";
      canvas.GetComponent<Canvas>().sortingOrder = 10;
      size(canvas, 302f, 480f);

      GameObject teleprinter = Filler.Child("teleprinter", canvas.transform, new[] { typeof(Image), typeof(Teleprinter) });
      teleprinter.GetComponent<Image>().enabled = false;
      filler.Fill(teleprinter.GetComponent<Teleprinter>());
      teleprinter.GetComponent<Teleprinter>().printhead.GetComponent<Image>().enabled = false;
      root.GetComponent<DialogueService>().teleprinter = teleprinter.GetComponent<Teleprinter>();

      GameObject messages = Filler.Child("system_messages", canvas.transform, new[] { typeof(SystemMessages) });
      filler.Fill(messages.GetComponent<SystemMessages>());

      GameObject curtains = Filler.Child("curtains", canvas.transform, new[] {
        typeof(Image), typeof(Animator), typeof(AnimationEvents), typeof(Curtains),
      });
      AnimationEvents events = curtains.GetComponent<AnimationEvents>();
      events.state_length = animation_length;
      events.Add("fully_open", "OnOpenAnimationComplete");
      events.Add("partially_open", "OnOpenAnimationComplete");
      events.Add("fully_close", "OnCloseAnimationComplete");
      events.Add("partially_close", "OnCloseAnimationComplete");
      filler.Fill(curtains.GetComponent<Curtains>());
      // At rest the curtains frame the menus, partly open.
      curtains.GetComponent<Animator>().Play("partially_open");

      filler.Fill(canvas.GetComponent<RootCanvasController>());
      return canvas;
    }

    // --- The fab scenes ---

    /// <summary>
    /// The template of a fab scene "NAME_scene": FabScene and the screen's class on its root,
    /// which is tagged "scene_root" (the screen is hidden, its class with it, while a dialog
    /// covers it); under it "scene_root" holding the screen's canvas (tagged "scene_canvas")
    /// where the screen's parts go.
    /// </summary>
    GameObject BuildFabScene(string name) {
      GameObject scene = GameObject.create_prefab(name + "_scene", typeof(FabScene), typeof(CanvasGroup));
      scene.tag = "scene_root";
      GameObject scene_root = Filler.Child("scene_root", scene.transform, Type.EmptyTypes);
      GameObject canvas = Filler.Child("canvas", scene_root.transform, new[] {
        typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster), typeof(CanvasController),
      });
      canvas.tag = "scene_canvas";
      canvas.layer = 4;
      size(canvas, 302f, 480f);

      switch (name) {
        case "intro": BuildIntro(scene, canvas.transform); break;
        case "main_menu": BuildMainMenu(scene, canvas.transform); break;
        case "campaign": BuildCampaign(scene, canvas.transform); break;
        case "cards": BuildCards(scene, canvas.transform); break;
        case "store": BuildStore(scene, canvas.transform); break;
        case "pvp": BuildPVP(scene, canvas.transform); break;
      }
      return scene;
    }

    // Adds a component of type T on a new child of parent and fills it.
    T Part<T>(string name, Transform parent, params Type[] others) where T : Component {
      List<Type> types = new List<Type>(others);
      types.Add(typeof(T));
      GameObject go = Filler.Child(name, parent, types.ToArray());
      foreach (Component c in go.GetComponents<Component>()) {
        if (!(c is Transform)) {
          filler.Fill(c);
        }
      }
      return go.GetComponent<T>();
    }

    void BuildIntro(GameObject scene, Transform canvas) {
      IntroScene intro = scene.AddComponent<IntroScene>();
      intro.bg = Filler.Child("bg", canvas, new[] { typeof(Image) }).GetComponent<Image>();
      intro.logo = Filler.Child("logo", canvas, new[] { typeof(Image) }).GetComponent<Image>();
      // The lines and the skip hint fade in when their time comes.
      intro.text = Filler.Child("text", canvas, new[] { typeof(TextMeshProUGUI) }).GetComponent<TextMeshProUGUI>();
      intro.text.color = new Color(1f, 1f, 1f, 0f);
      intro.skip_text = Filler.Child("skip_text", canvas, new[] { typeof(TextMeshProUGUI) }).GetComponent<TextMeshProUGUI>();
      intro.skip_text.color = new Color(1f, 1f, 1f, 0f);
      filler.Fill(intro, canvas);
    }

    void BuildMainMenu(GameObject scene, Transform canvas) {
      MainMenuScene menu = scene.AddComponent<MainMenuScene>();
      // The content slides left to bring the settings panel in beside the main panel.
      menu.content_container = (RectTransform)Filler.Child("content_container", canvas, Type.EmptyTypes).transform;
      menu.main_container = (RectTransform)Filler.Child("main_container", menu.content_container, Type.EmptyTypes).transform;
      menu.settings_container = (RectTransform)Filler.Child("settings_container", menu.content_container, Type.EmptyTypes).transform;
      menu.settings_container.anchoredPosition = new Vector2(252f, 0f);
      menu.settings_container.gameObject.SetActive(false);
      foreach (string button in new[] { "campaign_button", "cards_button", "store_button", "pvp_button", "settings_button" }) {
        typeof(MainMenuScene).GetField(button).SetValue(menu, Part<PPButton>(button, menu.main_container, filler.extras_for(typeof(MainMenuScene), button)));
      }
      Part<AchievementsListButton>("achievements_button", menu.main_container, typeof(PPButton));
      Part<SettingsModule>("settings_module", menu.settings_container);
      // The settings dialog (reset profile) is reached from the settings panel: its button puts a
      // copy of the dialog on the root canvas, as a click listener wired in the editor would.
      GameObject settings_dialog_button = Filler.Child("settings_dialog_button", menu.settings_container, new[] { typeof(Image), typeof(Button) });
      settings_dialog_button.AddComponent<ClickOpens>().prefab = prefabs.Get("settings_dialog");

      // The back button and the version show only with the settings.
      menu.outliers_group = Filler.Child("outliers_group", canvas, new[] { typeof(CanvasGroup) }).GetComponent<CanvasGroup>();
      menu.settings_back_button = Part<PPButton>("settings_back_button", menu.outliers_group.transform);
      menu.settings_back_button.gameObject.SetActive(false);
      menu.version_go = Filler.Child("version", menu.outliers_group.transform, filler.extras["version_go"]);
      menu.version_go.SetActive(false);
      filler.Fill(menu, canvas);
    }

    void BuildCampaign(GameObject scene, Transform canvas) {
      CampaignScene campaign = scene.AddComponent<CampaignScene>();
      CampaignView view = Filler.Child("campaign_view", canvas, new[] { typeof(CampaignView) }).GetComponent<CampaignView>();
      view.map_defs = new List<MapDef>();
      for (int i = 0; i < 10; i++) {
        view.map_defs.Add(map_def(i));
      }
      filler.Fill(view);
      campaign.campaign_view = view;
      filler.Fill(campaign, canvas);
      Part<HUD>("hud", canvas);
      Part<NewBuyerPromoWatch>("nbp_button", canvas, typeof(Button), typeof(CanvasGroup));
    }

    // A map of five nodes in a column, each joined to the one before by a path.
    static MapDef map_def(int idx) {
      MapDef def = ScriptableObject.CreateInstance<MapDef>();
      def.name = "map_" + idx;
      def.terrain_sprite = Sprite.create_blank("terrain_" + idx);
      def.node_positions = new List<Vector2>();
      def.path_sprites = new List<Sprite>();
      def.path_offsets = new List<Vector2>();
      for (int n = 0; n < 5; n++) {
        def.node_positions.Add(new Vector2(0f, -160f + 80f * n));
        if (n > 0) {
          def.path_sprites.Add(Sprite.create_blank("path_" + idx + "_" + n));
          def.path_offsets.Add(new Vector2(0f, -200f + 80f * n));
        }
      }
      return def;
    }

    void BuildCards(GameObject scene, Transform canvas) {
      CardManagement cards = scene.AddComponent<CardManagement>();
      // The deck: one slot per rank (2 to 14) in the "content" of a scroll view named
      // "deck_container", as the packs tutorial finds them.
      GameObject deck_view = Filler.Child("deck_container", canvas, new[] { typeof(ScrollRect) });
      size(deck_view, 302f, 120f);
      cards.deck_container = (RectTransform)Filler.Child("content", deck_view.transform, Type.EmptyTypes).transform;
      size(cards.deck_container.gameObject, 302f, 120f);
      for (int rank = 2; rank <= 14; rank++) {
        prefabs.BuildInto("empty_list_item", cards.deck_container);
      }
      // The inventory: a grid of pages, as many rows as fit its view ("inventory_container").
      GameObject inventory_view = Filler.Child("inventory_container", canvas, new[] { typeof(ScrollRect) });
      size(inventory_view, 302f, 300f);
      cards.inventory_container = (RectTransform)Filler.Child("content", inventory_view.transform, new[] { typeof(GridLayoutGroup) }).transform;
      filler.Fill(cards, canvas);
      Part<HUD>("hud", canvas);
    }

    void BuildStore(GameObject scene, Transform canvas) {
      StoreScene store = scene.AddComponent<StoreScene>();
      filler.Fill(store, canvas);
      // The lists and the banner point at the store they are part of.
      filler.shared[typeof(StoreScene)] = store;
      Part<PackList>("pack_list", store.packs_tab_content);
      Part<CurrencyList>("currency_list", store.currency_tab_content);
      Part<BundleBanner>("bundle_banner", canvas, typeof(LocalizationParamsManager));
      filler.shared.Remove(typeof(StoreScene));
      Part<GemsDisplay>("gems_display", canvas);
    }

    void BuildPVP(GameObject scene, Transform canvas) {
      PVPScene pvp = scene.AddComponent<PVPScene>();
      filler.Fill(pvp, canvas);
      // The retreat button's price, shown while the player can pay it.
      label(pvp.retreat_button.transform, "price");
      pvp.retreat_button.transform.Find("price").SetAsFirstSibling();
      Part<PVPEnergyBar>("pvp_energy_bar", canvas, typeof(ProgressBar));
    }
  }

  /// <summary>
  /// Stands in for a button's On Click listener wired in the editor to put a copy of a prefab on
  /// the root canvas: it registers the listener in Awake, so every copy made by Instantiate has
  /// its own (listeners added at run time are not copied).
  /// </summary>
  public class ClickOpens : MonoBehaviour {
    public GameObject prefab;

    void Awake() {
      GetComponent<Button>().onClick.AddListener(() => {
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
      });
    }
  }
}
