/*
 * Runs the PVP lobby: it loads the player's vitals and current opponent, lets the player pay gold
 * to retreat to a new opponent, and starts and ends a fight by handing off to a spawned play
 * scene. Refresh fetches server data off the main thread and posts the UI updates back through the
 * main-thread dispatcher. current_player and current_opponent are set by Refresh and by retreats,
 * and they feed both rewards and analytics. Curtains are moved between the GUI canvas
 * (TakeCurtains) and the root canvas (ReturnCurtains) around each transition. Freeze and Unfreeze
 * push this scene behind the play scene and bring it back.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;
using System.Threading.Tasks;
using System;

public class PVPScene : MonoBehaviour {

  // fabs
  public GameObject play_scene_fab;
  public GameObject out_of_energy_dialog_fab;
  public GameObject leaderboard_dialog_fab;

  // unity references
  public Blocker scene_blocker;
  public GameObject game_bg_go;
  public PPButton back_button;
  public PlayerStatsModule player_stats_module;
  public PPButton leaderboards_button;
  public PPButton retreat_button;
  public PVPBattleInfoModule battle_info_module;

  // instance vars
  private HTTPDaddy daddy;
  private bool is_game_in_progress;
  private Curtains curtains;
  private Blocker root_blocker;
  private int retreat_price = 10;
  private WarPlayerData current_player;
  private WarPlayerData current_opponent;


  // Boot

  void Start () {

    daddy = UnityUtil.GetRoot().GetComponent<HTTPDaddy>();
    root_blocker = UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker;

    curtains = GameObject.Find("curtains").GetComponent<Curtains>();

    // The root blocker goes up before the curtains open; if opening fails it is lowered again and
    // the scene stays.
    back_button.onClick.AddListener(() => {
      root_blocker.SetBlocking(true);
      curtains.Open(true, (success) => {
        if (!success) {
          root_blocker.SetBlocking(false);
          return;
        }
        ReturnToMainMenu();
      });
    });

    leaderboards_button.onClick.AddListener(() => {
      GameObject leaderboard_dialog_go = LeanPool.Spawn(leaderboard_dialog_fab);
      leaderboard_dialog_go.transform.SetParent(UnityUtil.GetGUICanvas().transform, false);
      leaderboard_dialog_go.GetComponent<LeaderboardDialog>().Init(() => {
      });
      leaderboard_dialog_go.GetComponent<Dialog>().Open(new SlideInFlipAndUpScale(leaderboard_dialog_go.GetComponent<Dialog>()));
    });

    // Set the button state once now, then keep it in step with every gold change; OnDestroy
    // removes the listener.
    SyncRetreatButton();
    WarUtil.GetProfile().on_change_gold += OnChangeGoldListener;
    retreat_button.onClick.AddListener(() => {

      // A retreat is ignored while an opponent is still loading or when gold is below
      // retreat_price, so one tap can't start two requests.
      if (battle_info_module.IsLoading() ||
          WarUtil.GetProfile().data.gold < retreat_price) {
        return;
      }

      scene_blocker.SetBlocking(true);

      retreat_button.GetComponent<AnimatedImage>().Play();
      retreat_button.GetComponent<AnimatedImage>().is_looping = true;

      if (current_player != null && current_opponent != null) {
        WarAnalytics.RefreshPVPOpponent(
          current_player.skill_rating,
          current_opponent.skill_rating
        );
      }

      // The returned count of retreats since the last battle goes to the server, which picks the
      // replacement opponent.
      int num_retreat_attempts = WarUtil.GetProfile().NotePVPRetreat();
      battle_info_module.SetLoading(true);
      // Gold is charged only in the success callback, so a failed retreat costs nothing.
      daddy.CreateGame(num_retreat_attempts, (BattleData battle_data) => {
        current_opponent = new WarPlayerData(battle_data.skill_rating);
        battle_info_module.Init(
            battle_data.name,
            battle_data.personality,
            battle_data.skill_rating,
            battle_data.winrate,
            CalculatePVPReward(current_player, current_opponent));
        battle_info_module.SetLoading(false);
        scene_blocker.SetBlocking(false);
        retreat_button.GetComponent<AnimatedImage>().is_looping = false;
        WarUtil.GetProfile().AddGold(-retreat_price, SourcesAndSinks.RETREAT);
      }, (ErrorID err) => {
        battle_info_module.SetLoading(false);
        retreat_button.GetComponent<AnimatedImage>().is_looping = false;
        scene_blocker.SetBlocking(false);
        ErrorDialog.Create(err);
      });
    });

    // The transition-in handler calls whatever this variable holds when the event fires, so
    // reassigning it below defers the completion action until the transition ends.
    Action on_transition_complete = () => { };
    GetComponent<FabScene>().on_transition_in_complete += () => {
      on_transition_complete();
    };

    Refresh((ErrorID err) => {
      Action on_complete_action = () => {
        if (err == ErrorID.NONE) {
          scene_blocker.SetBlocking(true);
          curtains.Open(true, (success) => {
            TakeCurtains(() => {
              scene_blocker.SetBlocking(false);
            });
          });
        } else {
          ReturnToMainMenu();
        }
      };

      // If Refresh finishes while the scene is still transitioning in, the curtain and blocker
      // work waits for the transition; otherwise it runs at once.
      if (GetComponent<FabScene>().is_transitioning) {
        on_transition_complete = on_complete_action;
      } else {
        on_complete_action();
      }
    });

    battle_info_module.on_click_fight_button += StartFight;
  }

  private void OnDestroy() {
    if (WarUtil.GetProfile() != null) {
      WarUtil.GetProfile().on_change_gold -= OnChangeGoldListener;
    }
  }


  // Flow -- Boundaries

  // Returns curtains and clears root blocker
  void ReturnToMainMenu() {
    root_blocker.SetBlocking(true);
    ReturnCurtains();
    // The scene change is handed the curtains after they are reparented to the root canvas, which
    // keeps them alive across the change.
    UnityUtil.GetRoot().GetComponent<FabSceneManager>().ChangeScene("main_menu", new FabSceneTransitions.CurtainsTransition(curtains, Curtains.Openness.PARTIAL), () => {
      root_blocker.SetBlocking(false);
    });
  }

  /// <summary>
  /// Takes the same steps as the completion in Start, but without waiting for a transition: show
  /// curtains on success, leave to the main menu on error.
  /// </summary>
  void RefreshOrReturnToMain() {
    Refresh((ErrorID err) => {
      if (err == ErrorID.NONE) {
        scene_blocker.SetBlocking(true);
        curtains.Open(true, (success) => {
          TakeCurtains(() => {
            scene_blocker.SetBlocking(false);
          });
        });
      } else {
        ReturnToMainMenu();
      }
    });
  }

  // Parents to GUI, then closes curtains
  void TakeCurtains(Action on_complete) {
    curtains.transform.SetParent(UnityUtil.GetGUICanvas().transform, false);
    // Sibling index 1 places the curtains second among the GUI canvas children, so later siblings
    // draw over them.
    curtains.transform.SetSiblingIndex(1);
    curtains.Close(false, (success) => {
      on_complete();
    });
  }

  void ReturnCurtains() {
    curtains.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
  }


  // Flow -- Internal

  void Update () {
    // Pressing A reloads the lobby data with no completion callback.
    if (Input.GetKeyDown(KeyCode.A)) {
      Refresh();
    }
  }

  void StartFight() {
    // With zero or less energy, the out-of-energy dialog is shown and no game request is sent.
    if (WarUtil.GetProfile().data.pvp_energy <= 0) {
      GameObject out_of_energy_dialog_go = Instantiate(out_of_energy_dialog_fab);
      out_of_energy_dialog_go.transform.SetParent(UnityUtil.GetGUICanvas().transform, false);

      return;
    }

    root_blocker.SetBlocking(true);
    daddy.StartGame(
        UnityUtil.GetRoot().GetComponent<CardDefProvider>().store,
        (LocalGameModel game, WarAI ai) => {
          // The retreat count resets and one energy is spent only once the server has started the
          // game.
          WarUtil.GetProfile().ResetPVPRetreats();
          WarUtil.GetProfile().AddPVPEnergy(-1);

          curtains.Open(true, (success) => {
            ReturnCurtains();
            curtains.Close(true, (success_) => {
              game_bg_go.SetActive(true);
              player_stats_module.gameObject.SetActive(false);
              battle_info_module.gameObject.SetActive(false);
              GameObject play_scene_go = Instantiate(play_scene_fab);
              play_scene_go.transform.SetParent(UnityUtil.GetRoot().transform, false);
              PlayScene play_scene = play_scene_go.GetComponent<PlayScene>();
              play_scene.Init(game, ai);

              is_game_in_progress = true;
              bool has_end_game_returned = false;
              game.events.on_end_game += (int winner_idx) => {
                is_game_in_progress = false;
                // Winner index 0 maps to WIN, 1 to LOSS, and any other value to DRAW.
                Outcome outcome = winner_idx == 0 ? Outcome.WIN : (winner_idx == 1 ? Outcome.LOSS : Outcome.DRAW);
                daddy.EndGame(winner_idx, game.move_list, (int new_sr) => {
                  // The reward uses the ratings set at the last Refresh or retreat, halved when
                  // the outcome is not a win.
                  int reward = CalculatePVPReward(current_player, current_opponent, outcome);
                  WarUtil.GetProfile().AddGold(reward, outcome == Outcome.WIN ? SourcesAndSinks.PVP_WIN : SourcesAndSinks.PVP_LOSS);
                  has_end_game_returned = true;

                  // If player already maximized the game and exited, need to return to main menu here.
                  if (play_scene == null) {
                    LeavePlayScene(game);
                  }
                }, (ErrorID err) => {
                  ErrorDialog.Create(err);
                  has_end_game_returned = true;

                  if (play_scene == null) {
                    LeavePlayScene(game);
                  }
                });

                if (current_player != null && current_opponent != null) {
                  WarAnalytics.EndPVPBattle(
                    outcome,
                    game.game_time_elapsed,
                    current_player.skill_rating,
                    current_opponent.skill_rating,
                    game.GetScore(0),
                    game.GetScore(1)
                  );
                }
              };

              play_scene.on_destroy += () => {
                // This reduces to: leave if the game is still running, which forfeits it, or if
                // EndGame has already replied; otherwise the EndGame callback leaves.
                if (is_game_in_progress || (!is_game_in_progress && has_end_game_returned)) {
                  LeavePlayScene(game);
                }
              };

              curtains.Open(true, (success__) => {
              });
              root_blocker.SetBlocking(false);
            });
          });

          // Called right after the curtain sequence is started, not from inside its callbacks.
          FreezeAndSendToBack();
        }, (ErrorID err) => {
          ErrorDialog.Create(err);
          root_blocker.SetBlocking(false);
        }
    );
  }

  void LeavePlayScene(IGameModel game) {
    curtains.Close(true, (success__) => {
      game_bg_go.SetActive(false);
      player_stats_module.gameObject.SetActive(true);
      battle_info_module.gameObject.SetActive(true);
      // A game still in progress on exit is forfeited on the server before the lobby refreshes; a
      // refresh follows even if the forfeit fails.
      if (is_game_in_progress) {
        is_game_in_progress = false;
        daddy.ForfeitGame((int new_sr) => {
          RefreshOrReturnToMain();
        }, (ErrorID err) => {
          ErrorDialog.Create(err);
          RefreshOrReturnToMain();
        });

        if (current_player != null && current_opponent != null) {
          WarAnalytics.EndPVPBattle(
            Outcome.FORFEIT,
            game.game_time_elapsed,
            current_player.skill_rating,
            current_opponent.skill_rating,
            null,
            null
          );
        }
      } else {
        RefreshOrReturnToMain();
      }
    });
    // Runs as soon as the curtain close is started, ahead of its callback.
    UnfreezeAndBringForward();
  }


  // Sync

  public void Refresh(Action<ErrorID> on_complete=null) {
    // The blocker and loading states are set on the main thread before the background task starts,
    // and they are cleared only by the dispatcher callbacks.
    scene_blocker.SetBlocking(true);
    player_stats_module.SetLoading(true);
    battle_info_module.SetLoading(true);

    Task.Run(async delegate {
      ErrorID maybe_err = ErrorID.NONE;

      try {
        // Vitals and the current game are fetched in parallel; WhenAll throws if either task
        // fails, which skips the UI update and reaches the catch.
        Task[] parallel_tasks = new Task[]{daddy.GetVitalsAsync(), daddy.GetGameAsync()};
        await Task.WhenAll(parallel_tasks);

        PlayerVitalsData vitals_data = ((Task<PlayerVitalsData>)parallel_tasks[0]).Result;
        BattleData game_data = ((Task<BattleData>)parallel_tasks[1]).Result;

        current_player = new WarPlayerData((int)vitals_data.skill_rating);
        current_opponent = new WarPlayerData(game_data.skill_rating);

        UnityMainThreadDispatcher.Instance().Enqueue(() => {
          player_stats_module.Init(vitals_data);
          player_stats_module.SetLoading(false);
          if (game_data != null) {
            battle_info_module.Init(
                game_data.name,
                game_data.personality,
                game_data.skill_rating,
                game_data.winrate,
                CalculatePVPReward(current_player, current_opponent));
          }
          battle_info_module.SetLoading(false);
        });
      }
      catch(Exception e) {
        // An exception message that names an ErrorID member is reported as that error; any other
        // message is reported as UNKNOWN.
        ErrorDialog.Create(Enum.TryParse(e.Message, out maybe_err) ? maybe_err : ErrorID.UNKNOWN);
      }

      // on_complete and the blocker release always run on the main thread after the try/catch,
      // success or failure.
      UnityMainThreadDispatcher.Instance().Enqueue(() => {
        on_complete?.Invoke(maybe_err);
        scene_blocker.SetBlocking(false);
      });
    });
  }

  int CalculatePVPReward(WarPlayerData player, WarPlayerData opponent, Outcome outcome=Outcome.WIN) {
    int sr_diff = opponent.skill_rating - player.skill_rating;
    // Quadratic in the rating gap. For example, an opponent 100 above gives 35 + 13.25 + 2.125 =
    // 50.375, which truncates to 50; a loss halves that to 25.1875, giving 25.
    double value = (35.0d) + (0.1325d * sr_diff) + (0.0002125d * sr_diff * sr_diff);
    if (outcome != Outcome.WIN) {
      value = value / 2.0d;
    }
    // The cast truncates toward zero before clamping to 17..70, so a gap of -200 (35 - 26.5 + 8.5
    // = 17) lands exactly on the floor.
    return Mathf.Clamp((int)value, 17, 70);
  }
  void SyncRetreatButton() {
    if (WarUtil.GetProfile().data.gold < retreat_price) {
      retreat_button.interactable = false;
      // When the player can't afford a retreat, the button's first child is hidden along with the
      // button being disabled.
      retreat_button.transform.GetChild(0).gameObject.SetActive(false);
    } else {
      retreat_button.interactable = true;
      retreat_button.transform.GetChild(0).gameObject.SetActive(true);
    }
  }

  void OnChangeGoldListener(int delta, int absolute) {
    SyncRetreatButton();
  }


  // Helpers

  // sorting layers are not supported in legacy mesh things.
  void FreezeAndSendToBack() {
    // The canvas goes on layer 0 and the "back" sorting layer, moves to z = 1, and loses raycasts,
    // so the play scene draws in front and gets all input.
    GetComponentInChildren<Canvas>().gameObject.layer = 0;
    GetComponentInChildren<Canvas>().sortingLayerName = "back";
    transform.position = new Vector3(0, 0, 1);
    GetComponentInChildren<GraphicRaycaster>().enabled = false;
  }

  void UnfreezeAndBringForward() {
    // Reverses FreezeAndSendToBack: layer 4, the Default sorting layer, z = 0 and raycasting on
    // again.
    GetComponentInChildren<Canvas>().gameObject.layer = 4;
    GetComponentInChildren<Canvas>().sortingLayerName = "Default";
    transform.position = new Vector3(0, 0, 0);
    GetComponentInChildren<GraphicRaycaster>().enabled = true;
  }
}
