using System;
using System.Collections.Generic;
using System.Text;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Host {
  /// <summary>
  /// The prefabs the code instantiates: from its prefab fields (`*_fab`, `*_prefab`) and from
  /// Resources ("prefabs/NAME"). Each is a template (GameObject.create_prefab) built once per name
  /// and shared by every field that names it, so prefabs that reach each other (a dialog that
  /// starts a battle whose screen opens the dialog again) close the loop. A prefab's components
  /// come from the table below: the ones the code looks up on an instance; a name missing from it
  /// falls back to the game component named like it (battle_dialog -> BattleDialog), else a plain
  /// image. Their fields are then filled by the Filler; a dialog's own parts go under its content.
  /// </summary>
  public class Prefabs {
    readonly Filler filler;
    readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

    /// <summary>
    /// Prefab name -> the components on its root.
    /// </summary>
    public readonly Dictionary<string, Type[]> components = new Dictionary<string, Type[]> {
      { "audio_emitter", new[] { typeof(AudioSource) } },
      { "stamp", new[] { typeof(Image) } },
      { "hand", new[] { typeof(Image) } },
      { "paper", new[] { typeof(Image), typeof(Button) } },
      { "teleprinter_message", new[] { typeof(TeleprinterMessage) } },
      { "dialogue_message", new[] { typeof(DialogueMessageView) } },
      { "system_message_line", new[] { typeof(TextMeshProUGUI) } },
      { "bundle_dialog", new[] { typeof(IAPInterstitial) } },
      { "nbp_dialog", new[] { typeof(IAPInterstitial) } },
      { "skill_detail", new[] { typeof(SkillDetailListElement), typeof(LocalizationParamsManager) } },
      { "condition_detail_list_item", new[] { typeof(ConditionDetailListItem), typeof(LocalizationParamsManager) } },
      { "out_of_energy_dialog", new[] { typeof(OutOfEnergyDialog), typeof(LocalizationParamsManager) } },
      // The PvP lobby's own variant, which checks and refills PvP energy (its type is set in parts).
      { "pvp_out_of_energy_dialog", new[] { typeof(OutOfEnergyDialog), typeof(LocalizationParamsManager) } },
      { "skill_list_item", new[] { typeof(InterstitialSkillDetailListElement) } },
      { "achievement_banner", new[] { typeof(AchievementNotification) } },
      { "achievement_list_dialog", new[] { typeof(AchievementsListDialog) } },
      { "achievement_list_item", new[] { typeof(AchievementListItem), typeof(Image) } },
      { "banner_item", new[] { typeof(BundleBannerItem), typeof(Image), typeof(PPButton), typeof(CanvasGroup) } },
      { "store_list_item", new[] { typeof(StoreListItem), typeof(Image) } },
      { "card_list_item", new[] { typeof(CardListItem), typeof(Image) } },
      { "empty_list_item", new[] { typeof(CardListItem), typeof(Image) } },
      { "proxy_list_item", new[] { typeof(Image) } },
      // The bundle dialog's card slides fade each item through its canvas group.
      { "interstitial_card_list_item", new[] { typeof(InterstitialCardListItem), typeof(CanvasGroup) } },
      { "card_details_dialog", new[] { typeof(CardDetailDialog) } },
      { "card", new[] { typeof(CardView), typeof(StateMachine), typeof(Blackboard), typeof(SpriteRenderer), typeof(BoxCollider2D) } },
      { "highlight", new[] { typeof(SpriteRenderer) } },
      { "sparkle", new[] { typeof(SpriteRenderer) } },
      { "dice", new[] { typeof(DiceView), typeof(SpriteRenderer), typeof(Animator), typeof(AnimationEvents) } },
      { "node", new[] { typeof(CampaignNodeView), typeof(Image), typeof(Button), typeof(CanvasGroup), typeof(SpriteProvider) } },
      { "entry_view", new[] { typeof(Image) } },
      { "error_dialog", new[] { typeof(ErrorDialog), typeof(Image), typeof(Button) } },
      { "tutorial_pointer", new[] { typeof(TutorialPointer), typeof(Text) } },
      { "play_screen_hud_tutorial", new[] { typeof(PlayScreenHudTutorial), typeof(CanvasGroup) } },
      { "card_glow", new[] { typeof(Image) } },
      // The game view sits on the play scene's own object: it finds the scene as its own component.
      { "play_scene", new[] { typeof(PlayScene), typeof(GameView) } },
      { "war_announcement", new[] { typeof(WarAnnouncement), typeof(Image), typeof(AnimatedImage) } },
    };

    /// <summary>
    /// "Owner.field" or field -> prefab name, where the name isn't the field's less its suffix.
    /// </summary>
    public readonly Dictionary<string, string> names = new Dictionary<string, string> {
      { "Teleprinter.message_fab", "teleprinter_message" },
      { "Dialogue.message_fab", "dialogue_message" },
      { "IAPInterstitial.card_list_item_fab", "interstitial_card_list_item" },
      { "PVPScene.out_of_energy_dialog_fab", "pvp_out_of_energy_dialog" },
    };

    /// <summary>
    /// Prefabs drawn in the world (sprites), not on a canvas: no RectTransform on their root.
    /// </summary>
    public readonly HashSet<string> world = new HashSet<string> { "audio_emitter", "card", "highlight", "sparkle", "dice" };

    /// <summary>
    /// Hand-written parts of a prefab, run after its components are added and before they are
    /// filled: children found by name, values the code needs.
    /// </summary>
    public readonly Dictionary<string, Action<GameObject>> parts = new Dictionary<string, Action<GameObject>>();

    public Prefabs(Filler filler) {
      this.filler = filler;
      filler.prefabs = this;
    }

    public static bool is_prefab_field(string field) {
      return field.EndsWith("_fab") || field.EndsWith("_prefab") || field == "nbp_dialog";
    }

    public static string strip_suffix(string field) {
      if (field.EndsWith("_prefab")) {
        return field.Substring(0, field.Length - "_prefab".Length);
      }
      if (field.EndsWith("_fab")) {
        return field.Substring(0, field.Length - "_fab".Length);
      }
      return field;
    }

    /// <summary>
    /// The prefab a field of owner refers to.
    /// </summary>
    public GameObject For(Type owner, string field) {
      string name;
      if (!names.TryGetValue(owner.Name + "." + field, out name) && !names.TryGetValue(field, out name)) {
        name = strip_suffix(field);
      }
      return Get(name);
    }

    /// <summary>
    /// The prefab of that name, built on first use.
    /// </summary>
    public GameObject Get(string name) {
      GameObject prefab;
      if (built.TryGetValue(name, out prefab) && prefab != null) {
        return prefab;
      }
      Type[] types = components_of(name);
      prefab = world.Contains(name) ? GameObject.create_prefab(name) : GameObject.create_prefab(name, typeof(RectTransform));
      // Registered before filling, so a prefab that reaches itself again gets this one.
      built[name] = prefab;
      Build(prefab, name, types);
      return prefab;
    }

    /// <summary>
    /// The same parts as the prefab of that name, built into an existing object (a template or an
    /// inactive one): for copies saved in a scene.
    /// </summary>
    public GameObject BuildInto(string name, Transform parent) {
      GameObject go = Filler.Child(name, parent, Type.EmptyTypes, !world.Contains(name));
      Build(go, name, components_of(name));
      return go;
    }

    Type[] components_of(string name) {
      Type[] types;
      if (components.TryGetValue(name, out types)) {
        return types;
      }
      Type inferred = typeof(FabScene).Assembly.GetType(pascal(name));
      if (inferred != null && typeof(Component).IsAssignableFrom(inferred) && !inferred.IsAbstract) {
        return new[] { inferred };
      }
      return new[] { typeof(Image) };
    }

    static string pascal(string snake) {
      StringBuilder sb = new StringBuilder();
      foreach (string part in snake.Split('_')) {
        if (part.Length > 0) {
          sb.Append(char.ToUpperInvariant(part[0])).Append(part.Substring(1));
        }
      }
      return sb.ToString();
    }

    static bool is_dialog(Type t) {
      return (t.Name.EndsWith("Dialog") && t != typeof(Dialog)) || t == typeof(IAPInterstitial);
    }

    void Build(GameObject go, string name, Type[] types) {
      bool dialog = false;
      foreach (Type t in types) {
        if (is_dialog(t)) {
          dialog = true;
        }
      }
      // A dialog's content and blocker first; its own parts then go under the content.
      Transform children_parent = null;
      if (dialog) {
        Dialog d = go.GetComponent<Dialog>() ?? go.AddComponent<Dialog>();
        filler.Fill(d);
        children_parent = d.content;
      }
      foreach (Type t in types) {
        if (go.GetComponent(t) == null) {
          go.AddComponent(t);
        }
      }
      Action<GameObject> hand;
      if (parts.TryGetValue(name, out hand)) {
        hand(go);
      }
      // Inside the prefab, fields of the types on its root refer to those.
      Dictionary<Type, Component> outer = new Dictionary<Type, Component>(filler.shared);
      foreach (Component c in go.GetComponents<Component>()) {
        if (Filler.is_game_type(c.GetType())) {
          filler.shared[c.GetType()] = c;
        }
      }
      foreach (Component c in go.GetComponents<Component>()) {
        if (c is Transform || c is Dialog) {
          continue;
        }
        filler.Fill(c, children_parent);
      }
      filler.shared.Clear();
      foreach (KeyValuePair<Type, Component> kv in outer) {
        filler.shared[kv.Key] = kv.Value;
      }
    }
  }
}
