using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host {
  /// <summary>
  /// The game as the Unity player would run it, headless: Boot builds the first scene and starts
  /// the player loop; Run carries out one typed command (tap, hold, swipe, key, wait, look, quit) and
  /// lets the loop run a little after it. Both return what they printed, the game's own log lines
  /// included.
  /// </summary>
  public partial class Game : IDisposable {
    /// <summary>
    /// Game time run after each command, so its effects show.
    /// </summary>
    public const float settle_seconds = 0.1f;

    /// <summary>
    /// How long a hold keeps the finger down: longer than the game's 0.5 s hold time.
    /// </summary>
    public const float hold_seconds = 0.6f;

    /// <summary>
    /// How far a swipe goes, in centimetres.
    /// </summary>
    public const float swipe_cm = 3f;

    public const string help =
      "commands:\n" +
      "  tap NAME [N]     press the button or touchable object of that name (the N-th one, as `look` numbers them)\n" +
      "  tap              tap the screen\n" +
      "  hold NAME [N]    press it and keep the finger down 0.6 s\n" +
      "  swipe NAME [N] down  swipe from it downwards\n" +
      "  key NAME         press a key (escape, a)\n" +
      "  wait SECONDS     let the game run\n" +
      "  look             show the screen\n" +
      "  quit             stop";

    static Game logging;

    readonly StringBuilder output = new StringBuilder();

    public string data_dir { get; private set; }
    public bool has_quit { get; private set; }

    /// <summary>
    /// The game server stand-in on 127.0.0.1, started with the game, which the game's server host
    /// is pointed at.
    /// </summary>
    public Stubs.GameServer.GameServer server { get; private set; }

    /// <summary>
    /// The default save folder: war_save in the user's home folder, else in the working folder.
    /// </summary>
    public static string DefaultDataDir() {
      string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
      if (string.IsNullOrEmpty(home)) {
        home = Directory.GetCurrentDirectory();
      }
      return Path.Combine(home, "war_save");
    }

    /// <summary>
    /// Starts the game on the save folder data_dir (an empty or new folder is a new player): the
    /// engine is reset, the scenes are registered, the loading scene is built and the loop runs.
    /// </summary>
    public string Boot(string data_dir) {
      EngineLoop.Reset();
      Debug.on_log -= on_log;
      Debug.on_log += on_log;
      logging = this;
      Debug.silent = true;

      // The language table is found from the program's folder up; from elsewhere, in the
      // working folder.
      if (LocalizationManager.table_path == null) {
        string table = Path.Combine(Directory.GetCurrentDirectory(), "data", "languages.csv");
        if (File.Exists(table)) {
          LocalizationManager.table_path = table;
        }
      }

      this.data_dir = Path.GetFullPath(data_dir);
      Directory.CreateDirectory(this.data_dir);
      Application.override_persistent_data_path(this.data_dir);

      if (server == null) {
        server = Stubs.GameServer.GameServer.Start(Path.Combine(Application.streamingAssetsPath, "cards.db"));
        server.game_version = WarCore.CurrentVersion.version.ToString();
      }
      // The host HTTPDaddy's address names.
      UnityEngine.Networking.UnityWebRequest.host_overrides["game-server.example"] = server.address;

      new World().Start();
      EngineLoop.RunFor(settle_seconds);
      return take_output();
    }

    /// <summary>
    /// Stops the game server and taking the game's log lines; they go to the console again.
    /// </summary>
    public void Dispose() {
      server?.Dispose();
      server = null;
      if (logging == this) {
        Debug.on_log -= on_log;
        logging = null;
        Debug.silent = false;
      }
    }

    static void on_log(LogType type, string text) {
      Game game = logging;
      if (game == null) {
        return;
      }
      if (type == LogType.Exception) {
        // The message and where it came from; the rest of the trace is noise here.
        string[] lines = text.Split('\n');
        text = string.Join("\n", lines, 0, Math.Min(lines.Length, 5)).TrimEnd();
      }
      string prefix = type == LogType.Log ? "log" : type.ToString().ToLowerInvariant();
      game.output.Append(prefix).Append(": ").Append(text).Append('\n');
    }

    string take_output() {
      string text = output.ToString();
      output.Clear();
      return text;
    }

    void print(string line) {
      output.Append(line).Append('\n');
    }

    /// <summary>
    /// Carries out one typed command and runs the loop settle_seconds after it.
    /// </summary>
    public string Run(string line) {
      string[] words = (line ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
      if (words.Length == 0 || words[0].StartsWith("#")) {
        return take_output();
      }
      string command = words[0].ToLowerInvariant();
      try {
        switch (command) {
          case "tap":
            if (words.Length == 1) {
              TapScreen();
            } else {
              Tap(target_name(words), target_index(words));
            }
            break;
          case "hold":
            if (words.Length < 2) {
              print("hold what? " + "hold NAME [N]");
              break;
            }
            Hold(target_name(words), target_index(words));
            break;
          case "swipe":
            if (words.Length < 3 || words[words.Length - 1].ToLowerInvariant() != "down") {
              print("swipe NAME [N] down");
              break;
            }
            string[] target = new string[words.Length - 1];
            Array.Copy(words, target, target.Length);
            Swipe(target_name(target), target_index(target));
            break;
          case "key":
            if (words.Length != 2) {
              print("key NAME");
              break;
            }
            Key(words[1]);
            break;
          case "wait":
            float seconds;
            if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f) {
              print("wait SECONDS");
              break;
            }
            EngineLoop.RunFor(seconds);
            break;
          case "look":
            print(Look().TrimEnd('\n'));
            break;
          case "quit":
          case "exit":
            has_quit = true;
            return take_output();
          default:
            print(help);
            return take_output();
        }
      } catch (Exception e) {
        // As the event system does with a handler that throws.
        Debug.LogException(e);
      }
      EngineLoop.RunFor(settle_seconds);
      return take_output();
    }

    // "tap node 2" and "tap node #2" name the second node; names may hold spaces otherwise.
    static string target_name(string[] words) {
      int last = words.Length - 1;
      if (last >= 2 && index_of(words[last]) > 0) {
        return string.Join(" ", words, 1, last - 1);
      }
      return string.Join(" ", words, 1, last);
    }

    static int target_index(string[] words) {
      int last = words.Length - 1;
      return last >= 2 && index_of(words[last]) > 0 ? index_of(words[last]) : 1;
    }

    static int index_of(string word) {
      int n;
      return int.TryParse(word.TrimStart('#'), out n) ? n : -1;
    }

    // --- What is on the screen ---

    /// <summary>
    /// The fab scene on screen ("main_menu", "campaign", ...), or null before the first.
    /// </summary>
    public string CurrentScreen() {
      FabSceneManager scenes = scene_manager();
      if (scenes == null || scenes.current_scene == null) {
        return null;
      }
      return scenes.current_scene.name.Replace("_scene", "");
    }

    static FabSceneManager scene_manager() {
      GameObject root = UnityUtil.GetRoot();
      return root == null ? null : root.GetComponent<FabSceneManager>();
    }

    /// <summary>
    /// The objects shown by `look`, in its order: the loading screen, what sits under the root
    /// (the current fab scene, a battle), then the root canvas (dialogs, dialogue, curtains).
    /// </summary>
    List<GameObject> screen_roots() {
      List<GameObject> shown = new List<GameObject>();
      // The loading screen covers everything while it is up.
      foreach (LoadingScreen loading in UnityEngine.Object.FindObjectsOfType<LoadingScreen>()) {
        shown.Add(loading.gameObject);
      }
      if (shown.Count > 0) {
        return shown;
      }
      FabSceneManager scenes = scene_manager();
      if (scenes != null) {
        foreach (Transform child in scenes.transform) {
          FabScene fab = child.GetComponent<FabScene>();
          if (!child.gameObject.activeInHierarchy || (fab != null && fab != scenes.current_scene && scenes.current_scene != null)) {
            continue;
          }
          shown.Add(child.gameObject);
        }
      }
      Canvas root_canvas = UnityUtil.GetRootCanvas();
      if (root_canvas != null) {
        shown.Add(root_canvas.gameObject);
      }
      return shown;
    }

    /// <summary>
    /// The screen as an indented tree: what the player can read (texts) or touch (buttons, marked
    /// off when not interactable; other touchable objects), under the parts of the game that hold
    /// them. Hidden things (inactive, or faded out) are left out; touchable objects sharing a name
    /// are numbered as `tap` takes them.
    /// </summary>
    public string Look() {
      StringBuilder sb = new StringBuilder();
      string screen = CurrentScreen();
      FabSceneManager scenes = scene_manager();
      sb.Append("screen: ").Append(screen ?? "(none)");
      if (scenes != null) {
        foreach (Transform child in scenes.transform) {
          FabScene fab = child.GetComponent<FabScene>();
          if (fab != null && fab != scenes.current_scene) {
            sb.Append(" (changing to ").Append(fab.name.Replace("_scene", "")).Append(')');
          }
        }
      }
      sb.Append('\n');
      Dictionary<string, int> counts = new Dictionary<string, int>();
      foreach (GameObject go in screen_roots()) {
        write_tree(go, 1, sb, counts, true);
      }
      return sb.ToString();
    }

    static string clean_name(GameObject go) {
      return go.name.Replace("(Clone)", "").Trim();
    }

    // Alpha of the object as drawn: its graphic's times its canvas groups'.
    static float alpha(GameObject go) {
      float a = 1f;
      for (Transform t = go.transform; t != null; t = t.parent) {
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        if (group != null && group.enabled) {
          a *= group.alpha;
        }
      }
      return a;
    }

    static bool visible(GameObject go) {
      return go.activeInHierarchy && alpha(go) > 0.01f;
    }

    static string text_of(GameObject go) {
      string text = null;
      Color color = Color.white;
      TMP_Text tmp = go.GetComponent<TMP_Text>();
      Text label = go.GetComponent<Text>();
      if (tmp != null && tmp.enabled) {
        text = tmp.text;
        color = tmp.color;
      } else if (label != null && label.enabled) {
        text = label.text;
        color = label.color;
      }
      if (text == null || color.a * alpha(go) <= 0.01f) {
        return null;
      }
      return Regex.Replace(text, "<[^>]*>", "").Replace("\n", " / ");
    }

    // How the object takes a tap, for look: null when it doesn't.
    static string touch_of(GameObject go) {
      PPToggle toggle = go.GetComponent<PPToggle>();
      if (toggle != null && toggle.isActiveAndEnabled) {
        return (toggle.isOn ? "toggle on" : "toggle off") + (toggle.IsInteractable() ? "" : ", off");
      }
      Selectable button = (Selectable)go.GetComponent<PPButton>() ?? go.GetComponent<Button>();
      if (button != null && button.isActiveAndEnabled) {
        return button.IsInteractable() ? "button" : "button, off";
      }
      foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
        if (mb is IPointerClickHandler && mb.isActiveAndEnabled && !(mb is Selectable)) {
          return "tap";
        }
      }
      if (PPTouchKit.listeners.Contains(go)) {
        return "tap";
      }
      return null;
    }

    // A line of its own for the parts whose state the player sees without a text.
    static string state_of(GameObject go) {
      LoadingScreen loading = go.GetComponent<LoadingScreen>();
      if (loading != null && loading.progress_bar != null) {
        return "loading " + Mathf.RoundToInt(Mathf.Clamp01(loading.progress_bar.anchorMax.x) * 100f) + "%";
      }
      Curtains curtains = go.GetComponent<Curtains>();
      if (curtains != null) {
        Image image = go.GetComponent<Image>();
        if (image == null || !image.enabled) {
          return null;
        }
        return curtain_state(go.GetComponent<Animator>()) ?? "closed";
      }
      if (go.GetComponent<Blocker>() != null) {
        return "blocking";
      }
      string battle = battle_state_of(go);
      if (battle != null) {
        return battle;
      }
      // A card in the card lists shows which card it is.
      CardListItem item = go.GetComponent<CardListItem>();
      if (item != null && item.inventory_item != null && item.inventory_item.def != null) {
        return item.inventory_item.def.GetPrettyID();
      }
      return null;
    }

    static string curtain_state(Animator animator) {
      AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
      bool done = info.normalizedTime >= 1f;
      foreach (string state in new[] { "fully_open", "partially_open", "fully_close", "partially_close" }) {
        if (info.IsName(state)) {
          string what = state.Replace("_close", done ? " closed" : " closing").Replace("_open", done ? " open" : " opening");
          return what.Replace("fully ", "");
        }
      }
      return null;
    }

    // A part worth a line of its own when something under it shows: it carries game code (other
    // than the canvas sizing every canvas has).
    static bool is_group(GameObject go) {
      foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
        if (Filler.is_game_type(mb.GetType()) && !(mb is CanvasController)) {
          return true;
        }
      }
      return false;
    }

    static string numbered(GameObject go, Dictionary<string, int> counts) {
      string name = clean_name(go);
      int n;
      counts.TryGetValue(name, out n);
      counts[name] = ++n;
      return n > 1 ? name + " #" + n : name;
    }

    // Writes go and what shows under it; returns whether anything was written.
    bool write_tree(GameObject go, int depth, StringBuilder sb, Dictionary<string, int> counts, bool force) {
      if (!visible(go)) {
        return false;
      }
      string text = text_of(go);
      string touch = touch_of(go);
      string state = state_of(go);
      bool own = text != null || touch != null || state != null;

      StringBuilder below = new StringBuilder();
      bool group = own || force || is_group(go);
      // Names are counted in the order they are printed, as tap finds them.
      string line = null;
      if (own) {
        line = describe(go, text, touch, state, counts);
      }
      bool any_below = false;
      // A battle: its summary, then the scene's other parts.
      GameView battle = battle_of(go);
      if (battle != null) {
        write_battle(battle, group ? depth + 1 : depth, below, counts);
        any_below = true;
      }
      foreach (Transform child in go.transform) {
        if (battle != null && is_battle_part(battle, child)) {
          continue;
        }
        if (write_tree(child.gameObject, group ? depth + 1 : depth, below, counts, false)) {
          any_below = true;
        }
      }
      if (!own && !any_below) {
        return false;
      }
      if (group) {
        sb.Append(new string(' ', depth * 2)).Append(line ?? clean_name(go)).Append('\n');
      }
      sb.Append(below);
      return true;
    }

    static string describe(GameObject go, string text, string touch, string state, Dictionary<string, int> counts) {
      StringBuilder sb = new StringBuilder(touch != null ? numbered(go, counts) : clean_name(go));
      if (text != null) {
        sb.Append(" \"").Append(text).Append('"');
      }
      if (touch != null) {
        sb.Append(" [").Append(touch).Append(']');
      }
      if (state != null) {
        sb.Append(" (").Append(state).Append(')');
      }
      return sb.ToString();
    }

    // --- Finding what a command names ---

    // The objects of that name that take touches, in look's order, then any others in the scene.
    List<GameObject> candidates(string name) {
      List<GameObject> found = new List<GameObject>();
      foreach (GameObject root in screen_roots()) {
        collect(root, name, found);
      }
      foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) {
        if (clean_name(go) == name && visible(go) && touch_of(go) != null && !found.Contains(go) && !is_in_battle_view(go)) {
          found.Add(go);
        }
      }
      return found;
    }

    static void collect(GameObject go, string name, List<GameObject> found) {
      if (!visible(go)) {
        return;
      }
      GameView battle = battle_of(go);
      if (battle != null) {
        foreach (GameObject target in battle_targets(battle)) {
          if (clean_name(target) == name) {
            found.Add(target);
          }
        }
      }
      if (clean_name(go) == name && touch_of(go) != null) {
        found.Add(go);
      }
      foreach (Transform child in go.transform) {
        if (battle == null || !is_battle_part(battle, child)) {
          collect(child.gameObject, name, found);
        }
      }
    }

    GameObject find_target(string name, int index) {
      List<GameObject> found = candidates(name);
      if (found.Count == 0) {
        print("nothing named " + name + " to touch here");
        return null;
      }
      if (index > found.Count) {
        print("there are only " + found.Count + " named " + name);
        return null;
      }
      return found[index - 1];
    }

    // A raised blocker drawn over the object keeps touches from it, as it does a finger.
    static bool is_blocked(GameObject go) {
      List<int> target = draw_order(go.transform);
      foreach (Blocker blocker in UnityEngine.Object.FindObjectsOfType<Blocker>()) {
        if (is_under(go.transform, blocker.transform)) {
          continue;
        }
        if (compare(draw_order(blocker.transform), target) > 0) {
          return true;
        }
      }
      return false;
    }

    static bool is_under(Transform t, Transform ancestor) {
      for (; t != null; t = t.parent) {
        if (t == ancestor) {
          return true;
        }
      }
      return false;
    }

    // Canvas sorting order, then sibling indices from the top down, as the event system orders.
    static List<int> draw_order(Transform t) {
      List<int> key = new List<int>();
      int sorting = 0;
      for (Transform at = t; at != null; at = at.parent) {
        key.Insert(0, at.GetSiblingIndex());
        Canvas canvas = at.GetComponent<Canvas>();
        if (canvas != null) {
          sorting = canvas.sortingOrder;
        }
      }
      key.Insert(0, sorting);
      return key;
    }

    static int compare(List<int> a, List<int> b) {
      for (int i = 0; i < Math.Min(a.Count, b.Count); i++) {
        if (a[i] != b[i]) {
          return a[i].CompareTo(b[i]);
        }
      }
      return a.Count.CompareTo(b.Count);
    }

    // --- The commands ---

    /// <summary>
    /// Presses the named object as a finger would: a button or another object with a click handler
    /// gets a click through the event system, an object of the game's own touch kit a touch down
    /// at its place on the screen and up the next frame.
    /// </summary>
    public void Tap(string name, int index = 1) {
      GameObject go = find_target(name, index);
      if (go == null) {
        return;
      }
      if (is_blocked(go)) {
        print(name + " is covered: the game is busy");
        return;
      }
      bool done = true;
      if (is_touch_kit(go, go.GetComponent<IPointerClickHandler>())) {
        touch(go, TouchPhase.Began);
        touch(go, TouchPhase.Ended);
      } else {
        Selectable selectable = go.GetComponent<Selectable>();
        in_frame(() => {
          // A button or toggle that is off takes the click and does nothing with it.
          bool takes = selectable == null || (selectable.isActiveAndEnabled && selectable.IsInteractable());
          done = EventSystem.current.send_click(go) && takes;
        });
      }
      print(done ? "tapped " + name : name + " does not respond");
    }

    static bool is_touch_kit(GameObject go, object handler) {
      return PPTouchKit.listeners.Contains(go) && handler == null;
    }

    // Runs the next frame with action done where the frame's input is handled: after its Start
    // calls, before its Update.
    static void in_frame(Action action) {
      Action handler = null;
      handler = () => {
        EngineLoop.before_update -= handler;
        action();
      };
      EngineLoop.before_update += handler;
      EngineLoop.Step();
    }

    // One frame with a finger at the object's place on the screen, in that phase.
    static void touch(GameObject go, TouchPhase phase) {
      Input.feed_touches(new Touch { fingerId = 0, position = screen_point(go), phase = phase, tapCount = 1 });
      EngineLoop.Step();
    }

    // Where the object lies on the screen: the middle of its collider seen through the main
    // camera, else of its rectangle.
    static Vector2 screen_point(GameObject go) {
      BoxCollider2D box = go.GetComponent<BoxCollider2D>();
      RectTransform rt = go.transform as RectTransform;
      if (box == null && rt != null) {
        Vector3[] corners = new Vector3[4];
        rt.GetWorldCorners(corners);
        return (Vector2)(corners[0] + corners[2]) / 2f;
      }
      Transform t = go.transform;
      Vector3 world = box == null ? t.position : t.position + t.rotation * Vector3.Scale(t.lossyScale, new Vector3(box.offset.x, box.offset.y, 0f));
      Vector3 p = Camera.main != null ? Camera.main.WorldToScreenPoint(world) : world;
      return new Vector2(p.x, p.y);
    }

    /// <summary>
    /// A finger down on the screen and up again the next frame.
    /// </summary>
    public void TapScreen() {
      Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
      Input.feed_touches(new Touch { fingerId = 0, position = center, phase = TouchPhase.Began, tapCount = 1 });
      EngineLoop.Step();
      Input.feed_touches(new Touch { fingerId = 0, position = center, phase = TouchPhase.Ended, tapCount = 1 });
      EngineLoop.Step();
      print("tapped the screen");
    }

    /// <summary>
    /// Presses the named object, keeps the finger down hold_seconds, then lifts it.
    /// </summary>
    public void Hold(string name, int index = 1) {
      GameObject go = find_target(name, index);
      if (go == null) {
        return;
      }
      if (is_blocked(go)) {
        print(name + " is covered: the game is busy");
        return;
      }
      if (is_touch_kit(go, go.GetComponent<IPointerDownHandler>())) {
        touch(go, TouchPhase.Began);
        for (float held = 0f; held < hold_seconds; held += EngineLoop.fixed_step) {
          touch(go, TouchPhase.Stationary);
        }
        touch(go, TouchPhase.Ended);
      } else {
        PointerEventData data = new PointerEventData(EventSystem.current);
        GameObject pressed = null;
        in_frame(() => pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler));
        if (pressed == null) {
          print(name + " can't be held");
          return;
        }
        EngineLoop.RunFor(hold_seconds);
        in_frame(() => ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler));
      }
      print("held " + name);
    }

    /// <summary>
    /// Presses the key for one frame.
    /// </summary>
    public void Key(string name) {
      KeyCode key;
      if (!Enum.TryParse(name, true, out key) || key == KeyCode.None) {
        print("no key named " + name);
        return;
      }
      Input.press_key(key);
      EngineLoop.Step();
      print("pressed " + name);
    }

    /// <summary>
    /// A one-finger swipe from the named object's place on the screen downwards.
    /// </summary>
    public void Swipe(string name, int index = 1) {
      GameObject go = null;
      List<GameObject> found = candidates(name);
      if (found.Count >= index) {
        go = found[index - 1];
      } else if (index == 1) {
        foreach (GameObject candidate in UnityEngine.Object.FindObjectsOfType<GameObject>()) {
          if (clean_name(candidate) == name && candidate.activeInHierarchy) {
            go = candidate;
            break;
          }
        }
      }
      if (go == null) {
        print("nothing named " + name + (index > 1 ? " #" + index : "") + " here");
        return;
      }
      Vector2 start;
      if (go.transform is RectTransform) {
        start = RectTransformUtility.WorldToScreenPoint(UnityUtil.GetGUICamera(), go.transform.position);
      } else {
        Vector3 p = Camera.main != null ? Camera.main.WorldToScreenPoint(go.transform.position) : go.transform.position;
        start = new Vector2(p.x, p.y);
      }
      Vector2 end = start - new Vector2(0f, swipe_cm * TouchKit.pixels_per_cm);
      int recognized = TouchKit.feed_swipe(start, end);
      print(recognized > 0 ? "swiped " + name + " down" : "the swipe on " + name + " did nothing");
    }
  }
}
