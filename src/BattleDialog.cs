/*
 * Shows the pre-battle dialog for one campaign node and starts that battle. Init clears any
 * previous content through Reset, then fills in the portrait, name, mastery stars, army stamp,
 * description, rewards and energy cost, and opens the dialog. A battlefield condition adds a list
 * item. Without one, the PostInit coroutine places a "no conditions" stamp a few frames later. The
 * fight button checks energy against the node's cost, then either opens an out-of-energy dialog or
 * runs StartBattle, which creates the play scene and deducts the energy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;
using DG.Tweening;

public class BattleDialog : MonoBehaviour {

	public Action on_start_exit;
	public Action on_start_battle;
	public Action on_end_battle;
	public Action on_close;

	public GameObject play_scene_fab;
	public GameObject out_of_energy_dialog_fab;
	public GameObject condition_detail_list_item_fab;
	public GameObject stamp_fab;
	public Sprite no_conditions_stamp_spr;
	public Sprite mastery_star_spr;
	public Sprite albion_stamp_spr;
	public Sprite new_albion_stamp_spr;

	public Image portrait;
	public TextMeshProUGUI soldier_name;
	public RectTransform mastery_stars_container;
	public Image army_stamp;
	public TextMeshProUGUI description;

	public RectTransform bottom_container;
	public TextMeshProUGUI gold;
	public TextMeshProUGUI gems;
	public TextMeshProUGUI gunpowder_reward;
	public TextMeshProUGUI cost;
	public RectTransform card_reward_display;
	public PPButton fight_button;
	public Image overlay;
	public RectTransform conditions_list;

	/// <summary>
	/// Set by Init; the fight button and StartBattle read it, so Init must run before the button is
	/// pressed.
	/// </summary>
	private CampaignNode battle_info;
	private GameObject stamp_go;
	/// <summary>
	/// Star objects built by SetMastery, kept so Reset can destroy them before the next Init adds
	/// new ones.
	/// </summary>
	private List<GameObject> star_gos = new List<GameObject>();

	void Awake() {
		overlay.GetComponent<Button>().onClick.AddListener( delegate() {
			if( on_start_exit != null ) {
				on_start_exit();
			}
			GetComponent<Dialog>().Close();
		} );
		
		fight_button.onClick.AddListener( delegate() {
			// Equal energy is enough: with 5 energy, a cost of 5 starts the battle and a cost of 6
			// opens the out-of-energy dialog.
			if( WarUtil.GetProfile().data.energy >= battle_info.GetEnergyCost() ) { 
				StartBattle();
			} else {
				GameObject out_of_energy_dialog_go = Instantiate( out_of_energy_dialog_fab );
				out_of_energy_dialog_go.transform.SetParent( UnityUtil.GetRootCanvas().transform, false );
			} 
		} );

		GetComponent<Dialog>().OnClose += delegate() {
			if( on_close != null ) {
				on_close();
			}
		};
	}

	/// <summary>
	/// Reset runs first, so a reused dialog drops the previous node's stars, stamp, conditions and
	/// hidden bottom before new content is added.
	/// </summary>
	public void Init( CampaignNode battle_info, bool show_bottom=true ) {
		Reset();
		this.battle_info = battle_info;

		soldier_name.text = ScriptLocalization.Get( battle_info.opponent_id + "_NAME" );
		// Portrait sprites are looked up by the lowercased opponent id plus a suffix; a missing
		// sprite falls back to one fixed default portrait.
		Sprite portrait_sprite = UnityUtil.GetRoot()
			.GetComponent<SpriteProvider>()
			.Find( battle_info.opponent_id.ToString().ToLower() + "_battle_portrait" );
		if( portrait_sprite == null ) {
			portrait_sprite = UnityUtil.GetRoot().GetComponent<SpriteProvider>().Find( "master_sergeant_mcnally_battle_portrait" );
		}
		this.portrait.sprite = portrait_sprite;

		// SetMastery adds one again and clamps to 1..3, so mastery_achieved 0 shows two stars and
		// any value of 1 or more shows three.
		SetMastery( battle_info.mastery_achieved + 1 ); // there is an automatic three star background on the element

		army_stamp.sprite = CardDataHelpers.PersonalityToColor(battle_info.opponent_id) == CardColor.RED
			? new_albion_stamp_spr
			: albion_stamp_spr;	// this only works for now while all enemies use the same AI

		// The key is built from the node's position; map_idx 2 and node_idx 5 give
		// "MAP2_BATTLE5_DESCRIPTION".
		description.text = ScriptLocalization.Get( "MAP"+battle_info.map_idx+"_BATTLE"+battle_info.node_idx+"_DESCRIPTION" );

		SyncRewards( battle_info );
		cost.text = battle_info.GetEnergyCost().ToString();


		if( battle_info.battlefield_condition != null ) {
			GameObject condition_detail_list_item_go = Instantiate( condition_detail_list_item_fab );
			condition_detail_list_item_go.transform.SetParent( conditions_list, false );
			condition_detail_list_item_go
				.GetComponent<ConditionDetailListItem>()
				.Init( battle_info.battlefield_condition );

		} else {
			// The stamp is placed only when there is no battlefield condition.
			StartCoroutine( PostInit() );
		}

		// Reset turns the bottom back on, so hiding it here lasts only until the next Init.
		if( !show_bottom ) {
			bottom_container.gameObject.SetActive( false );
		}

		GetComponent<Dialog>().Open( new SlideInFlipAndUpScale( GetComponent<Dialog>() ) );
	}

	private void SyncRewards( CampaignNode battle_info ) {
		// Gold and gunpowder rows hide their parent when the amount is zero or less; the card
		// display shows for any id of 0 or more.
		BattleRewards rewards = battle_info.GetNextRewards();

	if( rewards.gold > 0 ) {
			gold.text = rewards.gold.ToString();
			gold.transform.parent.gameObject.SetActive( true );
		} else {
			gold.transform.parent.gameObject.SetActive( false );
		}

		if( rewards.gunpowder > 0 ) {
			gunpowder_reward.text = rewards.gunpowder.ToString();
			gunpowder_reward.transform.parent.gameObject.SetActive( true );
		} else {
			gunpowder_reward.transform.parent.gameObject.SetActive( false );
		}

		if( rewards.card_def_id >= 0 ) {
			card_reward_display.gameObject.SetActive( true );
		} else {
			card_reward_display.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Puts the stamp beside the conditions list once its layout has settled.
	/// </summary>
	private IEnumerator PostInit() {
		yield return 0; // wait a frame so that the condition_list renders
		yield return 0; // wait one more to get the new content size

		stamp_go = Instantiate( stamp_fab );
		stamp_go.GetComponent<Image>().sprite = no_conditions_stamp_spr;
		stamp_go.GetComponent<Image>().SetNativeSize();
		stamp_go.transform.SetParent( conditions_list.parent, false );
		// First sibling under the list's parent, so the stamp is drawn behind the other children.
		stamp_go.transform.SetAsFirstSibling();

		// The list position is converted into the stamp's space before the fixed offset is added.
		Vector3 conditions_container_pos = UnityUtil.SwitchToRectTransform( conditions_list, stamp_go.GetComponent<RectTransform>() );
		stamp_go.GetComponent<RectTransform>().anchoredPosition = conditions_container_pos + new Vector3( 60f, -5f );
	}

	void OnDespawn() {
		Reset();
	}

	void Reset() {
		// Reset runs from both Init and OnDespawn, so the z value is set on every reuse.
		transform.position = new Vector3( transform.position.x, transform.position.y, -2f ); // for some reason, OnDespawn seems to be called before OnSpawn, so we need to move this here to keep it in front
		GetComponent<Dialog>().content.anchoredPosition = new Vector2( 0f, 0f );
		UnityUtil.DestroyAllChildren( conditions_list.gameObject, false );

		bottom_container.gameObject.SetActive( true );

		if( stamp_go != null ) {
			Destroy( stamp_go );
		}

		// Star objects are destroyed and the list emptied, so later SetMastery calls never add to
		// stale stars.
		for( int i = star_gos.Count - 1; i >= 0; --i ) {
			Destroy( star_gos[i] );
		}
		star_gos.Clear();


	}

	private void StartBattle() {
		GameObject play_scene_go = Instantiate( play_scene_fab );
		play_scene_go.transform.SetParent( UnityUtil.GetRoot().transform, false );
		play_scene_go.GetComponent<PlayScene>().Init( battle_info );

		GetComponent<Dialog>().Close();

		if( on_start_battle != null ) {
			on_start_battle();	
		}

		// on_end_battle fires only when the play scene raises on_destroy, not when this dialog
		// closes.
		play_scene_go.GetComponent<PlayScene>().on_destroy += delegate() {

			if( on_end_battle != null ) {
				on_end_battle();
			}
		};

		// Silence messages when starting battle
		UnityUtil.GetRootCanvas().GetComponentInChildren<SystemMessages>().is_mute = true;

		// Deplete energy
		WarUtil.GetProfile().AddEnergy( -battle_info.GetEnergyCost() );

		// Unsilence messages after gettting into war scene
		UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed( delegate() {
			UnityUtil.GetRootCanvas().GetComponentInChildren<SystemMessages>().is_mute = false;
		}, 1f );
	}

	public void SetMastery( int level ) {
		List<Vector2> positions = new List<Vector2>() {
			new Vector2( 13.5f, 0f ),
			new Vector2( 45.5f, 0f ),
			new Vector2( 77.5f, 0f )
		};

		// Any value of 0 or less gives one star and any value of 2 or more gives three, so
		// positions[i] never leaves its three entries.
		level = Mathf.Clamp( level + 1, 1, 3 );
		for( int i = 0; i < level; ++i ) {
			GameObject star = new GameObject();
			Image image = star.AddComponent<Image>();
			star.name = "star_" + i;
			image.sprite = mastery_star_spr;
			image.SetNativeSize();
			star.GetComponent<RectTransform>().SetParent( mastery_stars_container, false ); // maintain the native size
			star.GetComponent<RectTransform>().anchorMax = new Vector2( 0f, 0.5f );
			star.GetComponent<RectTransform>().anchorMin = new Vector2( 0f, 0.5f );
			star.GetComponent<RectTransform>().anchoredPosition = positions[i];
			star_gos.Add( star );
		}
	}
}
