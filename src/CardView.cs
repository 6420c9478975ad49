/*
 * Shows one card model on screen and keeps it in step with that model. Init wires the view to its
 * model, the game, a state machine, a blackboard and the default card style. It then subscribes to
 * model events that each re-run a sync of sprites, facing or bonus text, and OnDestroy removes
 * those subscriptions. Touches go to the current state and to a long-touch listener, whose hold
 * opens a detail dialog. Update re-derives draw order from the rotation every frame, so a flip
 * swaps the front and back layers.
 */
using System;
using UnityEngine;
using PicaVoxel;
using DG.Tweening;

public class CardView : MonoBehaviour
{
    public delegate void OnStartMoveFun(CardView card);
    public OnStartMoveFun on_start_move;
    public delegate void OnEndMoveFun(CardView card, CardStack dest);
    public OnEndMoveFun on_end_move;

    public GameObject card_details_dialog_fab;
    public GameObject highlight_fab;
    public Sprite identity_hiding_spr;

    public CardModel model;
    public CardStack stack;

    public Transform front_face_trans;
    public Transform level_stars_container;
    public Sprite level_star_common_spr;
    public Sprite level_star_uncommon_spr;
    public Sprite level_star_rare_spr;
    public Gradient clash_gradient;

    public SkillRibbon skill_ribbon;

    public TMPro.TextMeshPro bonus_text;

    public Transform back_face_trans;

    public bool prevent_interaction;

    StateMachine state_machine;
    IGameModel game;
    int sort_order;

    GameObject highlight_go;

    float move_start_time;

    CardStyle cardstyle;

    int last_sorting_order = -1;

    LongTouchListener long_touch_listener = new LongTouchListener();

    Blackboard blackboard;

    public void Init(CardModel data, IGameModel game)
    {
        model = data;
        this.game = game;

        state_machine = GetComponent<StateMachine>();
        blackboard = GetComponent<Blackboard>();

        // The style is fetched once here, and later style events re-sync against this same style.
        this.cardstyle = UnityUtil.GetRoot().GetComponent<CardStyleProvider>().Get("default_card_style");

        blackboard.Set<IGameModel>("game", this.game);
        blackboard.Set<CardModel>("model", model);

        state_machine.SetState<CardStates.Free>();

        this.skill_ribbon.Init(data);

        // Sprites and facing are synced before their listeners are added, so the view starts
        // correct without waiting for a model event.
        SyncSprites();
        data.events.on_set_style += OnModelSetStyleListener;

        SyncFacing();
        data.events.on_flip += OnModelFlipListener;

        data.events.on_change_bonus += OnModelChangeBonusListener;
        data.events.on_change_hiding_identity += this.OnModelChangeHidingIdentity;
        data.events.on_add_skill += OnModelAddSkill;
        data.events.on_remove_skill += OnModelRemoveSkill;

        SyncLevelStars();

        long_touch_listener.on_hold += OnHold;
        // Any state change resets the long-touch timer, so a hold that began in one state can't
        // fire after a transition.
        state_machine.OnChangeState += (new_state, old_state) => { long_touch_listener.Reset(); };

        PPTouchKit.RegisterForEvents(gameObject);
    }

    void OnDestroy()
    {
        PPTouchKit.UnregisterForEvents(this.gameObject);

        if (this.model != null)
        {
            this.model.events.on_flip -= OnModelFlipListener;
            this.model.events.on_set_style -= OnModelSetStyleListener;
            this.model.events.on_change_bonus -= OnModelChangeBonusListener;
            this.model.events.on_change_hiding_identity -= OnModelChangeHidingIdentity;
            this.model.events.on_add_skill -= OnModelAddSkill;
            this.model.events.on_remove_skill -= OnModelRemoveSkill;
        }
    }

    void PPOnPointerDown(TKTouch touch)
    {
        State s = state_machine.GetState();
        s.PPOnPointerDown(touch);

        this.long_touch_listener.OnPointerDown(touch.fingerId);
    }

    void PPOnPointerUp(TKTouch touch)
    {
        State s = state_machine.GetState();
        s.PPOnPointerUp(touch);

        this.long_touch_listener.OnPointerUp(touch.fingerId);
    }

    void PPOnPointerClick(TKTouch touch)
    {
        // prevent_interaction blocks only clicks. Pointer down and up still reach the state and
        // the long-touch listener, so a hold can still open the details dialog.
        if(this.prevent_interaction)
        {
            return;
        }

        State s = state_machine.GetState();
        s.PPOnPointerClick(touch);
    }

    public float GetHeight()
    {
        return front_face_trans.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
    }

    public float GetWidth()
    {
        return front_face_trans.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
    }

    public void SetFacing(Facing facing)
    {
        model.SetFacing(facing);
    }

    public Facing GetFacing()
    {
        return model.facing;
    }

    public void SetSortOrder(int sort_order)
    {
        // Each card reserves three sorting slots. A sort_order of 4 becomes 12: face up, the back
        // is 12, the front 13, and the ribbon, bonus and stars 14. Face down, the front is 12, the
        // back 13 and the overlays 11.
        this.sort_order = sort_order * 3;

        SyncDepth();
    }

    void SyncDepth()
    {
        // A Y rotation between 90 and 270 degrees means the back faces the camera, so the back is
        // drawn above the front and the overlays sink below it. Update calls this every frame, so
        // the order follows the rotation wherever it is set.
        if(transform.localRotation.eulerAngles.y > 90 && transform.localRotation.eulerAngles.y < 270)
        {
            this.front_face_trans.GetComponent<SpriteRenderer>().sortingOrder = this.sort_order;
            this.skill_ribbon.SetDepth(-1 + this.sort_order);
            this.bonus_text.sortingOrder = -1 + this.sort_order;
            this.SetLevelStarsDepth(-1 + this.sort_order);

            this.back_face_trans.GetComponent<SpriteRenderer>().sortingOrder = 1 + this.sort_order;
        }
        else
        {
            this.front_face_trans.GetComponent<SpriteRenderer>().sortingOrder = 1 + this.sort_order;
            this.skill_ribbon.SetDepth(2 + this.sort_order);
            this.bonus_text.sortingOrder = 2 + this.sort_order;
            this.SetLevelStarsDepth(2 + this.sort_order);

            this.back_face_trans.GetComponent<SpriteRenderer>().sortingOrder = 0 + this.sort_order;
        }

        // Local z follows the order, with 12 giving -0.12, so higher orders get a more negative z.
        this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, this.sort_order / -100f);
    }

    public void StartMove()
    {
        SetOutline(true);
        move_start_time = Time.realtimeSinceStartup;

        Util.CallIfNotNull(on_start_move, this);
    }

    public float GetMoveStartTime()
    {
        return move_start_time;
    }

    public void SetOutline(bool on)
    {

    }

    public void EndMove(CardStack stack)
    {
        SetOutline(false);
        Util.CallIfNotNull(on_end_move, this, stack);
    }

    public void CancelMove()
    {
        SetOutline(false);
        // Unlike EndMove, the listener receives the card's current stack rather than a new
        // destination.
        Util.CallIfNotNull(on_end_move, this, stack);
    }

    /// <summary>
    /// These static counters are shared by every CardView, so IsPrettyMoving reports whether any
    /// card is pretty-moving, not just this one.
    /// </summary>
    static int num_active_pretty_moves = 0;
    static int next_pretty_move_idx = 0;

    public void PrettyMoveTo(Vector3 dest, Action on_complete = null, float delay = 0.0f)
    {
        
    }

    public bool IsPrettyMoving()
    {
        return num_active_pretty_moves > 0;
    }

    void Update()
    {
        // With no pretty move active on any card, the shared index restarts at 0.
        if(num_active_pretty_moves == 0)
        {
            next_pretty_move_idx = 0;
        }

        SyncDepth();

        this.long_touch_listener.Step(Time.deltaTime);
    }

    public void SetMaterial(Material mat)
    {
        front_face_trans.GetComponent<SpriteRenderer>().material = mat;
        back_face_trans.GetComponent<SpriteRenderer>().material = mat;
    }

    void SyncSprites()
    {
        var back_sprite = cardstyle.GetBackSprite();
        // A null sprite from the style leaves the sprite already assigned in place.
        if (back_sprite != null)
        {
            back_face_trans.GetComponent<SpriteRenderer>().sprite = back_sprite;
        }

        var front_sprite = cardstyle.GetFrontSprite(model.def);
        if (front_sprite != null)
        {
            front_face_trans.GetComponent<SpriteRenderer>().sprite = front_sprite;
        }

        // A hidden identity replaces the front art with identity_hiding_spr and hides the skills,
        // bonus and level stars. The ribbon is still synced with the skills.
        if (this.model.is_hiding_identity == true)
        {
            this.front_face_trans.GetComponent<SpriteRenderer>().sprite = this.identity_hiding_spr;

            this.skill_ribbon.gameObject.SetActive(false);
            this.bonus_text.gameObject.SetActive(false);
            this.level_stars_container.gameObject.SetActive(false);
        }
        else
        {
            this.skill_ribbon.gameObject.SetActive(true);
            this.bonus_text.gameObject.SetActive(true);
            this.level_stars_container.gameObject.SetActive(true);
        }

        this.skill_ribbon.Sync(this.model.skills);

        // Zero shows no text. A positive bonus gets an explicit plus, while a negative one already
        // carries a minus from ToString: 3 gives "+3" and -2 gives "-2".
        if (this.model.bonus == 0)
        {
            this.bonus_text.text = string.Empty;
        }
        else
        {
            var str = this.model.bonus > 0 ? "+" : string.Empty;
            str += this.model.bonus.ToString();

            this.bonus_text.text = str;
        }
    }

    void SyncFacing()
    {
        OnModelFlipListener(model.facing);
    }

    void SyncLevelStars()
    {
        // The container needs at least four children. Stars with an index below the level are
        // shown, so level 2 shows stars 0 and 1. Any rarity other than COMMON or UNCOMMON gets the
        // rare star sprite, and this runs only from Init.
        for(var i = 0; i < 4; i++)
        {
            var star = this.level_stars_container.GetChild(i);
            star.GetComponent<SpriteRenderer>().sprite = model.def.rarity == Rarity.COMMON ? this.level_star_common_spr : model.def.rarity == Rarity.UNCOMMON ? this.level_star_uncommon_spr : this.level_star_rare_spr;
            star.gameObject.SetActive(i < model.def.level);
        }
    }

    void SetLevelStarsDepth(int depth)
    {
        for (var i = 0; i < 4; i++)
        {
            var star = this.level_stars_container.GetChild(i);
            star.GetComponent<SpriteRenderer>().sortingOrder = depth;
        }
    }

    void OnModelFlipListener(Facing facing)
    {
        // Only UP faces forward. Every other facing turns the card 180 degrees about Y, which
        // SyncDepth reads to reorder the layers.
        if (facing == Facing.UP)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
    }

    void OnModelSetStyleListener(CardStyleID card_style_id)
    {
        SyncSprites();
    }

    void OnModelChangeBonusListener(int nv, int ov, BonusModificationReason reason)
    {
        SyncSprites();

        // Only shelling adds feedback. The front face tweens through clash_gradient over 0.225 s,
        // the card shakes for 0.25 s with strength 0.125, 20 vibrations and fade-out, and the hit
        // sound plays.
        if (reason == BonusModificationReason.SHELLING)
        {
            this.front_face_trans.GetComponent<SpriteRenderer>().DOGradientColor(this.clash_gradient, 0.225f);
            this.transform.DOShakePosition(0.25f, 0.125f, 20, 90, false, true);

            UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(UnityUtil.GetRoot().GetComponent<AudioClipProvider>().Get("shelling_hit"));
        }
    }

    void OnModelChangeHidingIdentity(bool nv, bool ov)
    {
        this.SyncSprites();
    }

    void OnModelAddSkill(CardSkills.Skill skill)
    {
        this.SyncSprites();
    }

    void OnModelRemoveSkill(CardSkills.Skill skill)
    {
        this.SyncSprites();
    }

    void OnHold()
    {
        // Hidden cards can't be inspected. The game is paused while the dialog is open and
        // unpaused from its OnClose handler. The dialog is spawned from a pool and parented to the
        // root canvas without keeping its world position.
        if (this.model.is_hiding_identity == false)
        {
            UnityUtil.SetPause(true);

            var dialog_go = Lean.LeanPool.Spawn(this.card_details_dialog_fab);
            dialog_go.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
            dialog_go.GetComponent<CardDetailDialog>().Init(this.model.instance, this.model.def, false, false);
            dialog_go.GetComponent<Dialog>().Open(new SlideInFlipAndUpScale(dialog_go.GetComponent<Dialog>()));
            dialog_go.GetComponent<Dialog>().OnClose += () =>
            {
                UnityUtil.SetPause(false);
            };
        }
    }
}
