/*
 * Sets up the campaign screen. On Start it fades in menu music and wires a back button that
 * returns to the main menu behind a curtains transition. In debug builds it also wires a skip
 * button that marks the next campaign node complete. It then builds a CampaignModel from ten
 * hand-written maps, applies the profile's saved progress, and hands the model to the
 * CampaignView. Once the scene's transition in finishes, the view moves to the map the profile
 * last visited. FreezeAndSendToBack and UnfreezeAndBringForward are mirror-image toggles that push
 * the screen behind other content and turn off its input, then restore it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Expects a FabScene component on the same GameObject and a Canvas and GraphicRaycaster on itself
/// or a child. GetComponent and GetComponentInChildren return null when these are missing, so the
/// member accesses below would throw a NullReferenceException.
/// </summary>
public class CampaignScene : MonoBehaviour
{
	/// <summary>
	/// Assigned in the inspector. Start initializes it with the model, the toggle methods freeze
	/// and unfreeze it, and the transition-in handler moves it to a map.
	/// </summary>
	public CampaignView campaign_view;
	public PPButton back_button;
	/// <summary>
	/// Starts in whatever active state the scene gives it. Start sets it active with a listener
	/// only when WarUtil.is_debug is true, and hides it otherwise.
	/// </summary>
	public Button skip_button;
	public AudioClip menu_clip;
	/// <summary>
	/// Written only by FreezeAndSendToBack (true) and UnfreezeAndBringForward (false) in this
	/// class, so it records which of the two ran last.
	/// </summary>
	public bool is_frozen;
	/// <summary>
	/// Null until Start builds it. The skip handler reads it on click, which can only happen after
	/// Start has finished assigning it.
	/// </summary>
	private CampaignModel campaign_model;

	/// <summary>
	/// Unity calls Start once per component lifetime, so each listener and the transition-in
	/// subscription below is registered exactly once.
	/// </summary>
	private void Start()
	{
		// Starts the menu clip on the root object's BGMusic, passing the tuning numbers 3.0 and
		// 1.0 and the "bgm" key to FadeIn.
		UnityUtil.GetRoot().GetComponent<BGMusic>().FadeIn(menu_clip, 3.0f, "bgm", 1.0f);
		// The handler is built here but only reads scene state when the button is clicked.
		back_button.onClick.AddListener(delegate
		{
			// Clicks while the FabScene is already transitioning are dropped, so repeated presses
			// cannot start a second scene change on top of the first.
			if (GetComponent<FabScene>().is_transitioning)
				return;
			// Turns the root canvas blocker on before the scene change starts. Only the completion
			// callback passed to ChangeScene turns it off again.
			UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(true);
			// GameObject.Find only returns active objects, so an active object named "curtains"
			// with a Curtains component must exist at click time. Otherwise GetComponent is called
			// on null and the click throws before ChangeScene runs.
			UnityUtil.GetRoot().GetComponent<FabSceneManager>().ChangeScene("main_menu",
				new FabSceneTransitions.CurtainsTransition(GameObject.Find("curtains").GetComponent<Curtains>(),
					Curtains.Openness.PARTIAL), delegate
					{
						// Runs as the completion callback of ChangeScene. If that callback never
						// fires, the blocker stays on.
						UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(false);
					});
		});
		// The skip button only gets a listener in this branch, so in non-debug builds it is both
		// hidden and inert.
		if (WarUtil.is_debug)
		{
			skip_button.gameObject.SetActive(true);
			skip_button.onClick.AddListener(delegate
			{
				// Blocks input for the duration of the delayed call below, whether or not the node
				// actually changes.
				UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(true);
				// Relies on campaign_model already being built, which holds because clicks come
				// after Start returns.
				var next_campaign_node = campaign_model.GetNextCampaignNode();
				// Only a node whose mastery_achieved is below zero is changed. For example, -1
				// becomes 0 and is recorded in the profile, while a node already at 0 or higher is
				// left as is and only the one-second block happens.
				if (next_campaign_node.mastery_achieved < 0)
				{
					// Updates the in-memory node first, so the model reflects the skip even though
					// the view is not re-initialized here.
					next_campaign_node.SetMasteryAchieved(0);
					// Records the completion in the profile under the node's battle_id with the
					// same 0 value given to the node, so saved progress matches the model.
					WarUtil.GetProfile().CompleteCampaignNode(next_campaign_node.battle_id, 0);
				}
				// Releases the blocker one second after the click via the root FunctionScheduler,
				// independent of anything the profile call does.
				UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(delegate
				{
					UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(false);
				}, 1.0f);
			});
		}
		else
		{
			// Hides the button in non-debug builds. No listener was attached, so reactivating it
			// elsewhere would give a button that does nothing.
			skip_button.gameObject.SetActive(false);
		}
		// The maps are passed in index order; each CreateMapN builds a Map whose first constructor
		// argument is N, so list position and that argument agree from 0 through 9. Reordering
		// this list breaks that agreement.
		campaign_model = new CampaignModel(new List<Map>
		                                   {
			                                   CreateMap0(),
			                                   CreateMap1(),
			                                   CreateMap2(),
			                                   CreateMap3(),
			                                   CreateMap4(),
			                                   CreateMap5(),
			                                   CreateMap6(),
			                                   CreateMap7(),
			                                   CreateMap8(),
			                                   CreateMap9()
		                                   });
		// Applies saved progress after the model is built and before the view is initialized, so
		// the view is handed a model that already carries the player's progress.
		campaign_model.SetProgress(WarUtil.GetProfile().GetCampaignProgress());
		// Must run after campaign_model is assigned and its progress set, since the view receives
		// the model here.
		campaign_view.Init(campaign_model);
		// Subscribes after Init, so the view is initialized before the handler can move it. The
		// index is read from the profile when the event fires, not here, so it reflects the
		// profile at that moment.
		GetComponent<FabScene>().on_transition_in_complete += delegate
		{
			var idx = WarUtil.GetProfile().data.last_visited_map_idx;
			// Passes the stored index straight through without a range check; the ten maps built
			// above cover indices 0 to 9.
			campaign_view.TransitionTo(idx);
		};
	}

	/// <summary>
	/// Paired with UnfreezeAndBringForward, which writes the opposite value for each setting.
	/// Changing one side without the other leaves the screen half restored.
	/// </summary>
	public void FreezeAndSendToBack()
	{
		// GetComponentInChildren is called separately for each setting, so both lines act on the
		// first Canvas found, including one on this object itself.
		GetComponentInChildren<Canvas>().gameObject.layer = 0;
		// Moves the canvas to the "back" sorting layer, which must exist in the project's sorting
		// layers for the assignment to take effect.
		GetComponentInChildren<Canvas>().sortingLayerName = "back";
		// Sets z to 1 here; the unfreeze method puts it back to 0.
		transform.position = new Vector3(0, 0, 1);
		// Disabling the raycaster stops this canvas from receiving UI pointer events, so its
		// buttons cannot be clicked while frozen.
		GetComponentInChildren<GraphicRaycaster>().enabled = false;
		// The view has its own freeze step, undone by UnFreeze in the paired method.
		campaign_view.Freeze();
		is_frozen = true;
	}

	/// <summary>
	/// Reverses each step of FreezeAndSendToBack in the same order: layer, sorting layer, position,
	/// raycaster, view, flag.
	/// </summary>
	public void UnfreezeAndBringForward()
	{
		// Layer 4 here and layer 0 in the freeze method are the pair of values this toggle
		// switches between.
		GetComponentInChildren<Canvas>().gameObject.layer = 4;
		GetComponentInChildren<Canvas>().sortingLayerName = "Default";
		transform.position = new Vector3(0, 0, 0);
		// Turning the raycaster back on makes the canvas clickable again.
		GetComponentInChildren<GraphicRaycaster>().enabled = true;
		campaign_view.UnFreeze();
		// Leaves is_frozen false, matching the state before any freeze call.
		is_frozen = false;
	}

	/// <summary>
	/// Builds map 0 from five 13-entry string lists. It is the only map that sets free_first_level
	/// on every node and the only one that calls SetRewards on more than one node.
	/// </summary>
	private Map CreateMap0()
	{
		// Each row is passed to AddNode in turn; later rows are mostly longer climbs through the
		// same sequence.
		var row_1 = new List<string>
		            {
			            "2B_MCNALLYS_GRUNT_1",
			            "3B_MCNALLYS_GRUNT_1",
			            "3B_MCNALLYS_GRUNT_1",
			            "4B_MCNALLYS_GRUNT_1",
			            "4B_MCNALLYS_GRUNT_1",
			            "5B_MCNALLYS_GRUNT_1",
			            "5B_MCNALLYS_GRUNT_1",
			            "6B_MCNALLYS_GRUNT_1",
			            "7B_MCNALLYS_GRUNT_1",
			            "8B_MCNALLYS_GRUNT_1",
			            "9B_MCNALLYS_GRUNT_1",
			            "10B_MCNALLYS_GRUNT_1",
			            "11B_ALBION_STAFF_SERGEANT_1"
		            };
		var row_2 = new List<string>
		            {
			            "2B_MCNALLYS_GRUNT_1",
			            "3B_MCNALLYS_GRUNT_1",
			            "4B_MCNALLYS_GRUNT_1",
			            "5B_MCNALLYS_GRUNT_1",
			            "5B_MCNALLYS_GRUNT_1",
			            "6B_MCNALLYS_GRUNT_1",
			            "6B_MCNALLYS_GRUNT_1",
			            "7B_MCNALLYS_GRUNT_1",
			            "8B_MCNALLYS_GRUNT_1",
			            "9B_MCNALLYS_GRUNT_1",
			            "10B_MCNALLYS_GRUNT_1",
			            "11B_ALBION_STAFF_SERGEANT_1",
			            "12B_ALBION_SERGEANT_FIRST_CLASS_1"
		            };
		var row_3 = new List<string>
		            {
			            "2B_MCNALLYS_GRUNT_1",
			            "3B_MCNALLYS_GRUNT_1",
			            "4B_MCNALLYS_GRUNT_1",
			            "5B_MCNALLYS_GRUNT_1",
			            "6B_MCNALLYS_GRUNT_1",
			            "7B_MCNALLYS_GRUNT_1",
			            "7B_MCNALLYS_GRUNT_1",
			            "8B_MCNALLYS_GRUNT_1",
			            "9B_MCNALLYS_GRUNT_1",
			            "10B_MCNALLYS_GRUNT_1",
			            "11B_ALBION_STAFF_SERGEANT_1",
			            "12B_ALBION_SERGEANT_FIRST_CLASS_1",
			            "13B_ALBION_MASTER_SERGEANT_1"
		            };
		var row_4 = new List<string>
		            {
			            "2B_MCNALLYS_GRUNT_1",
			            "3B_MCNALLYS_GRUNT_1",
			            "4B_MCNALLYS_GRUNT_1",
			            "5B_MCNALLYS_GRUNT_1",
			            "6B_MCNALLYS_GRUNT_1",
			            "7B_MCNALLYS_GRUNT_1",
			            "8B_MCNALLYS_GRUNT_1",
			            "9B_MCNALLYS_GRUNT_1",
			            "10B_MCNALLYS_GRUNT_1",
			            "11B_ALBION_STAFF_SERGEANT_1",
			            "12B_ALBION_SERGEANT_FIRST_CLASS_1",
			            "13B_ALBION_MASTER_SERGEANT_1",
			            "14B_MASTER_SERGEANT_MCNALLY_1"
		            };
		var row_5 = new List<string>
		            {
			            "2B_MCNALLYS_GRUNT_2",
			            "3B_MCNALLYS_GRUNT_2",
			            "4B_MCNALLYS_GRUNT_2",
			            "5B_MCNALLYS_GRUNT_2",
			            "6B_MCNALLYS_GRUNT_2",
			            "7B_MCNALLYS_GRUNT_2",
			            "8B_MCNALLYS_GRUNT_2",
			            "9B_MCNALLYS_GRUNT_2",
			            "10B_MCNALLYS_GRUNT_2",
			            "11B_ALBION_STAFF_SERGEANT_2",
			            "12B_ALBION_SERGEANT_FIRST_CLASS_2",
			            "13B_ALBION_MASTER_SERGEANT_2",
			            "14B_MASTER_SERGEANT_MCNALLY_2"
		            };
		// The first argument, 0, matches this map's position in the list built in Start.
		var map = new Map(0, CardPersonality.MASTER_SERGEANT_MCNALLY);
		var node_1_1 = map.AddNode(row_1);
		// free_first_level is set on all five nodes of this map, and on no node of the other nine
		// maps.
		node_1_1.free_first_level = true;
		var node_1_2 = map.AddNode(row_2);
		node_1_2.free_first_level = true;
		var node_1_3 = map.AddNode(row_3);
		// Called on the third node with three arguments; the fifth node below uses a four-argument
		// form. Their meaning belongs to SetRewards.
		node_1_3.SetRewards(0, 130, 3);
		node_1_3.free_first_level = true;
		// Uses the longer AddNode form with 13 and a Muddy modifier. The fifth node repeats the
		// form with a different CardRank.
		var node_1_4 = map.AddNode(row_4, 13, new Muddy(1, CardRank.TEN));
		node_1_4.free_first_level = true;
		var node_1_5 = map.AddNode(row_5, 13, new Muddy(1, CardRank.NINE));
		// Rewards are set on the node before free_first_level, and the two calls touch different
		// settings.
		node_1_5.SetRewards(0, 35, 0, 67);
		node_1_5.free_first_level = true;
		return map;
	}

	/// <summary>
	/// Builds map 1 from four lists but adds five nodes, because the fifth node reuses row_4.
	/// </summary>
	private Map CreateMap1()
	{
		// Rows here mix the _1 and _2 id variants within the same list.
		var row_1 = new List<string>
		            {
			            "2R_LEES_RATS_1",
			            "3R_LEES_RATS_1",
			            "3R_LEES_RATS_1",
			            "4R_LEES_RATS_2",
			            "4R_LEES_RATS_2",
			            "5R_LEES_RATS_2",
			            "5R_LEES_RATS_2",
			            "6R_LEES_RATS_1",
			            "7R_LEES_RATS_2",
			            "8R_LEES_RATS_2",
			            "9R_LEES_RATS_1",
			            "10R_LEES_RATS_1",
			            "11R_PACK_RAT_1"
		            };
		var row_2 = new List<string>
		            {
			            "2R_LEES_RATS_1",
			            "3R_LEES_RATS_2",
			            "4R_LEES_RATS_2",
			            "5R_LEES_RATS_2",
			            "6R_LEES_RATS_2",
			            "6R_LEES_RATS_2",
			            "7R_LEES_RATS_2",
			            "7R_LEES_RATS_2",
			            "8R_LEES_RATS_2",
			            "9R_LEES_RATS_2",
			            "10R_LEES_RATS_2",
			            "11R_PACK_RAT_2",
			            "12R_RAT_QUEEN_2"
		            };
		var row_3 = new List<string>
		            {
			            "2R_LEES_RATS_1",
			            "3R_LEES_RATS_2",
			            "4R_LEES_RATS_2",
			            "5R_LEES_RATS_2",
			            "6R_LEES_RATS_2",
			            "7R_LEES_RATS_2",
			            "8R_LEES_RATS_2",
			            "8R_LEES_RATS_2",
			            "9R_LEES_RATS_2",
			            "10R_LEES_RATS_2",
			            "11R_PACK_RAT_2",
			            "12R_RAT_QUEEN_2",
			            "13R_RAT_KING_2"
		            };
		var row_4 = new List<string>
		            {
			            "2R_LEES_RATS_1",
			            "3R_LEES_RATS_2",
			            "4R_LEES_RATS_2",
			            "5R_LEES_RATS_2",
			            "6R_LEES_RATS_2",
			            "7R_LEES_RATS_2",
			            "8R_LEES_RATS_2",
			            "9R_LEES_RATS_2",
			            "10R_LEES_RATS_2",
			            "11R_PACK_RAT_2",
			            "12R_RAT_QUEEN_2",
			            "13R_RAT_KING_2",
			            "14R_SWAMP_RAT_2"
		            };
		// The first argument, 1, matches this map's position in the list built in Start.
		var map = new Map(1, CardPersonality.SWAMP_RAT);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		var node_1_4 = map.AddNode(row_4);
		// Passes the same row_4 list object already given to the fourth node, adding 13 and a Fog
		// modifier. Any change to row_4 after this point would be visible through both calls.
		var node_1_5 = map.AddNode(row_4, 13, new Fog(CardRank.SIX));
		// Only the last node of this map gets SetRewards, using the four-argument form.
		node_1_5.SetRewards(0, 35, 0, 473);
		return map;
	}

	/// <summary>
	/// Builds map 2 with five plain nodes: no modifiers, rewards or free_first_level settings.
	/// </summary>
	private Map CreateMap2()
	{
		// The 13 entries here are not in ascending order by their numeric prefix: a 3 and a 4
		// appear again after the 4.
		var row_1 = new List<string>
		            {
			            "2R_NEW_ALBION_REGULARS_1",
			            "3R_NEW_ALBION_REGULARS_1",
			            "4R_NEW_ALBION_REGULARS_1",
			            "3R_NEW_ALBION_REGULARS_1",
			            "4R_NEW_ALBION_REGULARS_1",
			            "5R_NEW_ALBION_REGULARS_1",
			            "6R_NEW_ALBION_REGULARS_1",
			            "7R_NEW_ALBION_REGULARS_1",
			            "8R_NEW_ALBION_REGULARS_1",
			            "9R_NEW_ALBION_REGULARS_2",
			            "10R_NEW_ALBION_REGULARS_2",
			            "11R_NEW_ALBION_SERGEANT_1",
			            "12R_NEW_ALBION_SERGEANT_FIRST_CLASS_1"
		            };
		var row_2 = new List<string>
		            {
			            "2R_NEW_ALBION_REGULARS_1",
			            "3R_NEW_ALBION_REGULARS_1",
			            "4R_NEW_ALBION_REGULARS_1",
			            "5R_NEW_ALBION_REGULARS_1",
			            "5R_NEW_ALBION_REGULARS_1",
			            "6R_NEW_ALBION_REGULARS_1",
			            "7R_NEW_ALBION_REGULARS_1",
			            "8R_NEW_ALBION_REGULARS_1",
			            "9R_NEW_ALBION_REGULARS_1",
			            "10R_NEW_ALBION_REGULARS_1",
			            "11R_NEW_ALBION_SERGEANT_1",
			            "12R_NEW_ALBION_SERGEANT_FIRST_CLASS_1",
			            "13R_LT_COMMANDER_JONES_1"
		            };
		var row_3 = new List<string>
		            {
			            "2R_NEW_ALBION_REGULARS_1",
			            "3R_NEW_ALBION_REGULARS_1",
			            "4R_NEW_ALBION_REGULARS_1",
			            "5R_NEW_ALBION_REGULARS_1",
			            "6R_NEW_ALBION_REGULARS_1",
			            "7R_NEW_ALBION_REGULARS_1",
			            "8R_NEW_ALBION_REGULARS_1",
			            "9R_NEW_ALBION_REGULARS_1",
			            "10R_NEW_ALBION_REGULARS_1",
			            "11R_NEW_ALBION_SERGEANT_1",
			            "12R_NEW_ALBION_SERGEANT_FIRST_CLASS_1",
			            "13R_LT_COMMANDER_JONES_1",
			            "14R_COMMANDER_HILL_1"
		            };
		var row_4 = new List<string>
		            {
			            "2R_NEW_ALBION_REGULARS_2",
			            "3R_NEW_ALBION_REGULARS_2",
			            "4R_NEW_ALBION_REGULARS_2",
			            "5R_NEW_ALBION_REGULARS_2",
			            "6R_NEW_ALBION_REGULARS_2",
			            "7R_NEW_ALBION_REGULARS_2",
			            "8R_NEW_ALBION_REGULARS_2",
			            "9R_NEW_ALBION_REGULARS_2",
			            "10R_NEW_ALBION_REGULARS_2",
			            "11R_NEW_ALBION_SERGEANT_2",
			            "12R_NEW_ALBION_SERGEANT_FIRST_CLASS_2",
			            "13R_LT_COMMANDER_JONES_2",
			            "14R_COMMANDER_HILL_2"
		            };
		var row_5 = new List<string>
		            {
			            "2R_NEW_ALBION_REGULARS_2",
			            "3R_NEW_ALBION_REGULARS_2",
			            "4R_NEW_ALBION_REGULARS_2",
			            "5R_NEW_ALBION_REGULARS_2",
			            "6R_NEW_ALBION_REGULARS_2",
			            "7R_NEW_ALBION_REGULARS_2",
			            "8R_NEW_ALBION_REGULARS_2",
			            "9R_NEW_ALBION_REGULARS_2",
			            "10R_NEW_ALBION_REGULARS_2",
			            "11R_NEW_ALBION_SERGEANT_2",
			            "12R_NEW_ALBION_SERGEANT_FIRST_CLASS_2",
			            "13R_LT_COMMANDER_JONES_3",
			            "14R_COMMANDER_HILL_3"
		            };
		// The first argument, 2, matches this map's position in the list built in Start.
		var map = new Map(2, CardPersonality.COMMANDER_HILL);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		var node_1_4 = map.AddNode(row_4);
		// Each AddNode call here uses the one-argument form, so every node takes only its row.
		var node_1_5 = map.AddNode(row_5);
		return map;
	}

	/// <summary>
	/// Builds map 3 from four lists. The fifth node reuses row_4 with a Darkness modifier.
	/// </summary>
	private Map CreateMap3()
	{
		// Rows 1 and 2 use _1 ids, row 3 uses _2 ids and row 4 uses _3 ids throughout.
		var row_1 = new List<string>
		            {
			            "2B_ALBION_NAVY_1",
			            "3B_ALBION_NAVY_1",
			            "3B_ALBION_NAVY_1",
			            "4B_ALBION_NAVY_1",
			            "5B_ALBION_NAVY_1",
			            "6B_ALBION_NAVY_1",
			            "7B_ALBION_NAVY_1",
			            "8B_ALBION_NAVY_1",
			            "9B_ALBION_NAVY_1",
			            "10B_ALBION_NAVY_1",
			            "11B_WATCH_COMMANDER_1",
			            "12B_FUSE_CARSON_1",
			            "13B_ENSIGN_HULL_1"
		            };
		var row_2 = new List<string>
		            {
			            "2B_ALBION_NAVY_1",
			            "3B_ALBION_NAVY_1",
			            "4B_ALBION_NAVY_1",
			            "5B_ALBION_NAVY_1",
			            "6B_ALBION_NAVY_1",
			            "7B_ALBION_NAVY_1",
			            "8B_ALBION_NAVY_1",
			            "9B_ALBION_NAVY_1",
			            "10B_ALBION_NAVY_1",
			            "11B_WATCH_COMMANDER_1",
			            "12B_FUSE_CARSON_1",
			            "13B_ENSIGN_HULL_1",
			            "14B_COMMODORE_HULL_1"
		            };
		var row_3 = new List<string>
		            {
			            "2B_ALBION_NAVY_2",
			            "3B_ALBION_NAVY_2",
			            "4B_ALBION_NAVY_2",
			            "5B_ALBION_NAVY_2",
			            "6B_ALBION_NAVY_2",
			            "7B_ALBION_NAVY_2",
			            "8B_ALBION_NAVY_2",
			            "9B_ALBION_NAVY_2",
			            "10B_ALBION_NAVY_2",
			            "11B_WATCH_COMMANDER_2",
			            "12B_FUSE_CARSON_2",
			            "13B_ENSIGN_HULL_2",
			            "14B_COMMODORE_HULL_2"
		            };
		var row_4 = new List<string>
		            {
			            "2B_ALBION_NAVY_3",
			            "3B_ALBION_NAVY_3",
			            "4B_ALBION_NAVY_3",
			            "5B_ALBION_NAVY_3",
			            "6B_ALBION_NAVY_3",
			            "7B_ALBION_NAVY_3",
			            "8B_ALBION_NAVY_3",
			            "9B_ALBION_NAVY_3",
			            "10B_ALBION_NAVY_3",
			            "11B_WATCH_COMMANDER_3",
			            "12B_FUSE_CARSON_3",
			            "13B_ENSIGN_HULL_3",
			            "14B_COMMODORE_HULL_3"
		            };

		// The first argument, 3, matches this map's position in the list built in Start.
		var map = new Map(3, CardPersonality.COMMODORE_HULL);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		var node_1_4 = map.AddNode(row_4);
		// Shares the row_4 list object with the fourth node and adds 13 and Darkness(1). Map 9
		// uses the same pattern with Darkness(1) and Darkness(2).
		var node_1_5 = map.AddNode(row_4, 13, new Darkness(1));
		return map;
	}

	/// <summary>
	/// Builds map 4 with five plain one-argument nodes. The second entry of each row differs from
	/// the repeated entries around it.
	/// </summary>
	private Map CreateMap4()
	{
		// This row lists 4, 5 and 6 twice, out of ascending order. Rows 2 and 3 below also repeat
		// some prefixes.
		var row_1 = new List<string>
		            {
			            "2R_NEW_ALBION_SNIPER_CORPS_1",
			            "3R_PRIVATE_LONGSHOT_2",
			            "4R_NEW_ALBION_SNIPER_CORPS_1",
			            "5R_NEW_ALBION_SNIPER_CORPS_1",
			            "6R_NEW_ALBION_SNIPER_CORPS_1",
			            "4R_NEW_ALBION_SNIPER_CORPS_1",
			            "5R_NEW_ALBION_SNIPER_CORPS_1",
			            "6R_NEW_ALBION_SNIPER_CORPS_1",
			            "7R_NEW_ALBION_SNIPER_CORPS_1",
			            "8R_NEW_ALBION_SNIPER_CORPS_1",
			            "9R_NEW_ALBION_SNIPER_CORPS_1",
			            "10R_NEW_ALBION_SNIPER_CORPS_1",
			            "11R_NEW_ALBION_SNIPER_CORPS_SSG_1"
		            };
		var row_2 = new List<string>
		            {
			            "2R_NEW_ALBION_SNIPER_CORPS_1",
			            "3R_SNIPER_MARSHAL_1",
			            "4R_NEW_ALBION_SNIPER_CORPS_1",
			            "5R_NEW_ALBION_SNIPER_CORPS_1",
			            "6R_NEW_ALBION_SNIPER_CORPS_1",
			            "7R_NEW_ALBION_SNIPER_CORPS_1",
			            "6R_NEW_ALBION_SNIPER_CORPS_1",
			            "7R_NEW_ALBION_SNIPER_CORPS_1",
			            "8R_NEW_ALBION_SNIPER_CORPS_1",
			            "9R_NEW_ALBION_SNIPER_CORPS_1",
			            "10R_NEW_ALBION_SNIPER_CORPS_1",
			            "11R_NEW_ALBION_SNIPER_CORPS_SSG_1",
			            "12R_NEW_ALBION_SNIPER_CORPS_SFC_1"
		            };
		var row_3 = new List<string>
		            {
			            "2R_NEW_ALBION_SNIPER_CORPS_1",
			            "3R_MASTER_STALKER_RS_1",
			            "4R_NEW_ALBION_SNIPER_CORPS_1",
			            "5R_NEW_ALBION_SNIPER_CORPS_1",
			            "6R_NEW_ALBION_SNIPER_CORPS_1",
			            "7R_NEW_ALBION_SNIPER_CORPS_1",
			            "8R_NEW_ALBION_SNIPER_CORPS_1",
			            "8R_NEW_ALBION_SNIPER_CORPS_1",
			            "9R_NEW_ALBION_SNIPER_CORPS_1",
			            "10R_NEW_ALBION_SNIPER_CORPS_1",
			            "11R_NEW_ALBION_SNIPER_CORPS_SSG_1",
			            "12R_NEW_ALBION_SNIPER_CORPS_SFC_1",
			            "13R_NEW_ALBION_SNIPER_CORPS_MSG_1"
		            };
		var row_4 = new List<string>
		            {
			            "2R_NEW_ALBION_SNIPER_CORPS_1",
			            "3R_MASTER_STALKER_RS_2",
			            "4R_NEW_ALBION_SNIPER_CORPS_1",
			            "5R_NEW_ALBION_SNIPER_CORPS_1",
			            "6R_NEW_ALBION_SNIPER_CORPS_1",
			            "7R_NEW_ALBION_SNIPER_CORPS_1",
			            "8R_NEW_ALBION_SNIPER_CORPS_1",
			            "9R_NEW_ALBION_SNIPER_CORPS_1",
			            "10R_NEW_ALBION_SNIPER_CORPS_1",
			            "11R_NEW_ALBION_SNIPER_CORPS_SSG_1",
			            "12R_NEW_ALBION_SNIPER_CORPS_SFC_1",
			            "13R_NEW_ALBION_SNIPER_CORPS_MSG_1",
			            "14R_NEW_ALBION_SNIPER_CORPS_SGM_1"
		            };
		var row_5 = new List<string>
		            {
			            "2R_NEW_ALBION_SNIPER_CORPS_2",
			            "3R_MASTER_STALKER_RS_3",
			            "4R_NEW_ALBION_SNIPER_CORPS_2",
			            "5R_NEW_ALBION_SNIPER_CORPS_2",
			            "6R_NEW_ALBION_SNIPER_CORPS_2",
			            "7R_NEW_ALBION_SNIPER_CORPS_2",
			            "8R_NEW_ALBION_SNIPER_CORPS_2",
			            "9R_NEW_ALBION_SNIPER_CORPS_2",
			            "10R_NEW_ALBION_SNIPER_CORPS_2",
			            "11R_NEW_ALBION_SNIPER_CORPS_SSG_2",
			            "12R_NEW_ALBION_SNIPER_CORPS_SFC_2",
			            "13R_NEW_ALBION_SNIPER_CORPS_MSG_2",
			            "14R_NEW_ALBION_SNIPER_CORPS_SGM_2"
		            };
		// The first argument, 4, matches this map's position in the list built in Start.
		var map = new Map(4, CardPersonality.MASTER_STALKER_RS);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		var node_1_4 = map.AddNode(row_4);
		// No node in this map gets a modifier, rewards or free_first_level.
		var node_1_5 = map.AddNode(row_5);

		return map;
	}

	/// <summary>
	/// Builds map 5 with five plain one-argument nodes. Rows 1 to 4 use _1 ids and row 5 uses _2
	/// ids.
	/// </summary>
	private Map CreateMap5()
	{
		// As in map 4, the first row repeats some numeric prefixes out of order while keeping 13
		// entries.
		var row_1 = new List<string>
		            {
			            "2R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "3R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "4R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "5R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "3R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "4R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "5R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "6R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "7R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "8R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "9R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "10R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "11R_PRIVATE_FILMORE_1"
		            };
		var row_2 = new List<string>
		            {
			            "2R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "3R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "4R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "5R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "6R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "7R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "6R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "7R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "8R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "9R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "10R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "11R_PRIVATE_FILMORE_1",
			            "12R_CANNONIER_5_FINGERS_1"
		            };
		var row_3 = new List<string>
		            {
			            "2R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "3R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "4R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "5R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "6R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "7R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "8R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "9R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "9R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "10R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "11R_PRIVATE_FILMORE_1",
			            "12R_CANNONIER_5_FINGERS_1",
			            "13R_TOM_TIDE_THOMPSON_1"
		            };
		var row_4 = new List<string>
		            {
			            "2R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "3R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "4R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "5R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "6R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "7R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "8R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "9R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "10R_NEW_ALBION_ARTILLERY_CORPS_1",
			            "11R_PRIVATE_FILMORE_1",
			            "12R_CANNONIER_5_FINGERS_1",
			            "13R_TOM_TIDE_THOMPSON_1",
			            "14R_NEW_ALBION_ARTILLERY_CORPS_SGM_1"
		            };
		var row_5 = new List<string>
		            {
			            "2R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "3R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "4R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "5R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "6R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "7R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "8R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "9R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "10R_NEW_ALBION_ARTILLERY_CORPS_2",
			            "11R_PRIVATE_FILMORE_2",
			            "12R_CANNONIER_5_FINGERS_2",
			            "13R_TOM_TIDE_THOMPSON_2",
			            "14R_NEW_ALBION_ARTILLERY_CORPS_SGM_2"
		            };
		// The first argument, 5, matches this map's position in the list built in Start.
		var map = new Map(5, CardPersonality.TOM_TIDE_THOMPSON);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		var node_1_4 = map.AddNode(row_4);
		// All five AddNode calls use the one-argument form.
		var node_1_5 = map.AddNode(row_5);
		return map;
	}

	/// <summary>
	/// Builds map 6 with five plain one-argument nodes, each with a distinct second entry.
	/// </summary>
	private Map CreateMap6()
	{
		// Like maps 4 and 5, the first row repeats some prefixes, including its second entry, out
		// of order.
		var row_1 = new List<string>
		            {
			            "2B_ALBION_CAVALRY_1",
			            "3B_HORSEMAN_CARSON_2",
			            "4B_ALBION_CAVALRY_1",
			            "5B_ALBION_CAVALRY_1",
			            "3B_HORSEMAN_CARSON_2",
			            "4B_ALBION_CAVALRY_1",
			            "5B_ALBION_CAVALRY_1",
			            "6B_ALBION_CAVALRY_1",
			            "7B_ALBION_CAVALRY_1",
			            "8B_ALBION_CAVALRY_1",
			            "9B_ALBION_CAVALRY_1",
			            "10B_ALBION_CAVALRY_1",
			            "11B_ALBION_CAVALRY_1"
		            };
		var row_2 = new List<string>
		            {
			            "2B_ALBION_CAVALRY_1",
			            "3B_MARSHALL_COGBURN_1",
			            "4B_ALBION_CAVALRY_1",
			            "5B_ALBION_CAVALRY_1",
			            "6B_ALBION_CAVALRY_1",
			            "7B_ALBION_CAVALRY_1",
			            "6B_ALBION_CAVALRY_1",
			            "7B_ALBION_CAVALRY_1",
			            "8B_ALBION_CAVALRY_1",
			            "9B_ALBION_CAVALRY_1",
			            "10B_ALBION_CAVALRY_1",
			            "11B_ALBION_CAVALRY_1",
			            "12B_ALBION_CAVALRY_1"
		            };
		var row_3 = new List<string>
		            {
			            "2B_ALBION_CAVALRY_1",
			            "3B_MARSHALL_COGBURN_2",
			            "4B_ALBION_CAVALRY_1",
			            "5B_ALBION_CAVALRY_1",
			            "6B_ALBION_CAVALRY_1",
			            "7B_ALBION_CAVALRY_1",
			            "8B_ALBION_CAVALRY_1",
			            "8B_ALBION_CAVALRY_1",
			            "9B_ALBION_CAVALRY_1",
			            "10B_ALBION_CAVALRY_1",
			            "11B_ALBION_CAVALRY_1",
			            "12B_ALBION_CAVALRY_1",
			            "13B_ALBION_CAVALRY_1"
		            };
		var row_4 = new List<string>
		            {
			            "2B_ALBION_CAVALRY_1",
			            "3B_MARSHALL_COGBURN_2",
			            "4B_ALBION_CAVALRY_1",
			            "5B_ALBION_CAVALRY_1",
			            "6B_ALBION_CAVALRY_1",
			            "7B_ALBION_CAVALRY_1",
			            "8B_ALBION_CAVALRY_1",
			            "9B_ALBION_CAVALRY_1",
			            "10B_ALBION_CAVALRY_1",
			            "11B_ALBION_CAVALRY_1",
			            "12B_ALBION_CAVALRY_1",
			            "13B_ALBION_CAVALRY_1",
			            "14B_ALBION_CAVALRY_1"
		            };
		var row_5 = new List<string>
		            {
			            "2B_ALBION_CAVALRY_2",
			            "3B_MARSHALL_COGBURN_3",
			            "4B_ALBION_CAVALRY_2",
			            "5B_ALBION_CAVALRY_2",
			            "6B_ALBION_CAVALRY_2",
			            "7B_ALBION_CAVALRY_2",
			            "8B_ALBION_CAVALRY_2",
			            "9B_ALBION_CAVALRY_1",
			            "10B_ALBION_CAVALRY_2",
			            "11B_ALBION_CAVALRY_2",
			            "12B_ALBION_CAVALRY_2",
			            "13B_ALBION_CAVALRY_2",
			            "14B_ALBION_CAVALRY_2"
		            };
		// The first argument, 6, matches this map's position in the list built in Start.
		var map = new Map(6, CardPersonality.MASTER_HORSEMAN_JOSEFA);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		var node_1_4 = map.AddNode(row_4);
		// The last node takes row_5, which is mostly made of _2 ids.
		var node_1_5 = map.AddNode(row_5);
		return map;
	}

	/// <summary>
	/// Builds map 7 with five plain one-argument nodes. Here the distinct entry sits at prefix 7
	/// instead of second place.
	/// </summary>
	private Map CreateMap7()
	{
		var row_1 = new List<string>
		            {
			            "2R_NEW_ALBION_PROSELYTIZERS_1",
			            "3R_NEW_ALBION_PROSELYTIZERS_1",
			            "4R_NEW_ALBION_PROSELYTIZERS_1",
			            "5R_NEW_ALBION_PROSELYTIZERS_1",
			            "3R_NEW_ALBION_PROSELYTIZERS_1",
			            "4R_NEW_ALBION_PROSELYTIZERS_1",
			            "5R_NEW_ALBION_PROSELYTIZERS_1",
			            "6R_NEW_ALBION_PROSELYTIZERS_1",
			            "7R_SOOTHSAYER_QUIGLEY_1",
			            "8R_NEW_ALBION_PROSELYTIZERS_1",
			            "9R_NEW_ALBION_PROSELYTIZERS_1",
			            "10R_NEW_ALBION_PROSELYTIZERS_1",
			            "11R_NEW_ALBION_PROSELYTIZERS_1"
		            };
		// The prefix-7 entry appears twice in this row, at the sixth and eighth positions.
		var row_2 = new List<string>
		            {
			            "2R_NEW_ALBION_PROSELYTIZERS_1",
			            "3R_NEW_ALBION_PROSELYTIZERS_1",
			            "4R_NEW_ALBION_PROSELYTIZERS_1",
			            "5R_NEW_ALBION_PROSELYTIZERS_1",
			            "6R_NEW_ALBION_PROSELYTIZERS_1",
			            "7R_SOOTHSAYER_QUIGLEY_2",
			            "6R_NEW_ALBION_PROSELYTIZERS_1",
			            "7R_SOOTHSAYER_QUIGLEY_2",
			            "8R_NEW_ALBION_PROSELYTIZERS_1",
			            "9R_NEW_ALBION_PROSELYTIZERS_1",
			            "10R_NEW_ALBION_PROSELYTIZERS_1",
			            "11R_NEW_ALBION_PROSELYTIZERS_1",
			            "12R_NEW_ALBION_PROSELYTIZERS_1"
		            };
		var row_3 = new List<string>
		            {
			            "2R_NEW_ALBION_PROSELYTIZERS_1",
			            "3R_NEW_ALBION_PROSELYTIZERS_1",
			            "4R_NEW_ALBION_PROSELYTIZERS_1",
			            "5R_NEW_ALBION_PROSELYTIZERS_1",
			            "6R_NEW_ALBION_PROSELYTIZERS_1",
			            "7R_SNAKE_HANDLER_CAYCE_1",
			            "8R_NEW_ALBION_PROSELYTIZERS_1",
			            "9R_NEW_ALBION_PROSELYTIZERS_1",
			            "9R_NEW_ALBION_PROSELYTIZERS_1",
			            "10R_NEW_ALBION_PROSELYTIZERS_1",
			            "11R_NEW_ALBION_PROSELYTIZERS_1",
			            "12R_NEW_ALBION_PROSELYTIZERS_1",
			            "13R_NEW_ALBION_PROSELYTIZERS_1"
		            };
		var row_4 = new List<string>
		            {
			            "2R_NEW_ALBION_PROSELYTIZERS_1",
			            "3R_NEW_ALBION_PROSELYTIZERS_1",
			            "4R_NEW_ALBION_PROSELYTIZERS_1",
			            "5R_NEW_ALBION_PROSELYTIZERS_1",
			            "6R_NEW_ALBION_PROSELYTIZERS_1",
			            "7R_SNAKE_HANDLER_CAYCE_2",
			            "8R_NEW_ALBION_PROSELYTIZERS_1",
			            "9R_NEW_ALBION_PROSELYTIZERS_1",
			            "10R_NEW_ALBION_PROSELYTIZERS_1",
			            "11R_NEW_ALBION_PROSELYTIZERS_1",
			            "12R_NEW_ALBION_PROSELYTIZERS_1",
			            "13R_NEW_ALBION_PROSELYTIZERS_1",
			            "14R_NEW_ALBION_PROSELYTIZERS_1"
		            };
		var row_5 = new List<string>
		            {
			            "2R_NEW_ALBION_PROSELYTIZERS_2",
			            "3R_NEW_ALBION_PROSELYTIZERS_2",
			            "4R_NEW_ALBION_PROSELYTIZERS_2",
			            "5R_NEW_ALBION_PROSELYTIZERS_2",
			            "6R_NEW_ALBION_PROSELYTIZERS_2",
			            "7R_SNAKE_HANDLER_CAYCE_3",
			            "8R_NEW_ALBION_PROSELYTIZERS_2",
			            "9R_NEW_ALBION_PROSELYTIZERS_2",
			            "10R_NEW_ALBION_PROSELYTIZERS_2",
			            "11R_NEW_ALBION_PROSELYTIZERS_2",
			            "12R_NEW_ALBION_PROSELYTIZERS_2",
			            "13R_NEW_ALBION_PROSELYTIZERS_2",
			            "14R_NEW_ALBION_PROSELYTIZERS_2"
		            };
		// The first argument, 7, matches this map's position in the list built in Start.
		var map = new Map(7, CardPersonality.REBECCA_THE_HAG);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		var node_1_4 = map.AddNode(row_4);
		// No node in this map gets a modifier, rewards or free_first_level.
		var node_1_5 = map.AddNode(row_5);
		return map;
	}

	/// <summary>
	/// Builds map 8 from five lists. Only the last two nodes get the 13-and-modifier form, each
	/// with a Plague modifier.
	/// </summary>
	private Map CreateMap8()
	{
		var row_1 = new List<string>
		            {
			            "2B_ALBION_PAGE_1",
			            "3B_ALDERMAN_GAIN_2",
			            "4B_ALBION_PAGE_1",
			            "5B_ALBION_PAGE_1",
			            "6B_ALBION_PAGE_1",
			            "7B_ALBION_PAGE_1",
			            "8B_ALBION_PAGE_1",
			            "9B_ALBION_PAGE_1",
			            "10B_ALBION_PAGE_1",
			            "11B_ALBION_PAGE_1",
			            "12B_ALBION_PAGE_1",
			            "13B_ALBION_PAGE_1",
			            "14B_ALBION_PAGE_1"
		            };
		var row_2 = new List<string>
		            {
			            "2B_ALBION_PAGE_2",
			            "3B_SENATOR_CHANDLER_1",
			            "4B_ALBION_PAGE_2",
			            "5B_ALBION_PAGE_2",
			            "6B_ALBION_PAGE_2",
			            "7B_ALBION_PAGE_2",
			            "8B_ALBION_PAGE_2",
			            "9B_ALBION_PAGE_2",
			            "10B_ALBION_PAGE_2",
			            "11B_ALBION_PAGE_2",
			            "12B_ALBION_PAGE_2",
			            "13B_ALBION_PAGE_2",
			            "14B_ALBION_PAGE_2"
		            };
		var row_3 = new List<string>
		            {
			            "2B_ALBION_PAGE_3",
			            "3B_SENATOR_CHANDLER_2",
			            "4B_ALBION_PAGE_3",
			            "5B_ALBION_PAGE_3",
			            "6B_ALBION_PAGE_3",
			            "7B_ALBION_PAGE_3",
			            "8B_ALBION_PAGE_3",
			            "9B_ALBION_PAGE_3",
			            "10B_ALBION_PAGE_3",
			            "11B_ALBION_PAGE_3",
			            "12B_ALBION_PAGE_3",
			            "13B_ALBION_PAGE_3",
			            "14B_ALBION_PAGE_3"
		            };
		// row_4 matches row_3 except for its second entry, and row_5 likewise differs from row_4
		// only there.
		var row_4 = new List<string>
		            {
			            "2B_ALBION_PAGE_3",
			            "3B_SENATOR_CHANDLER_3",
			            "4B_ALBION_PAGE_3",
			            "5B_ALBION_PAGE_3",
			            "6B_ALBION_PAGE_3",
			            "7B_ALBION_PAGE_3",
			            "8B_ALBION_PAGE_3",
			            "9B_ALBION_PAGE_3",
			            "10B_ALBION_PAGE_3",
			            "11B_ALBION_PAGE_3",
			            "12B_ALBION_PAGE_3",
			            "13B_ALBION_PAGE_3",
			            "14B_ALBION_PAGE_3"
		            };
		var row_5 = new List<string>
		            {
			            "2B_ALBION_PAGE_3",
			            "3B_SECRETARY_OAK_JOHNSON_2",
			            "4B_ALBION_PAGE_3",
			            "5B_ALBION_PAGE_3",
			            "6B_ALBION_PAGE_3",
			            "7B_ALBION_PAGE_3",
			            "8B_ALBION_PAGE_3",
			            "9B_ALBION_PAGE_3",
			            "10B_ALBION_PAGE_3",
			            "11B_ALBION_PAGE_3",
			            "12B_ALBION_PAGE_3",
			            "13B_ALBION_PAGE_3",
			            "14B_ALBION_PAGE_3"
		            };
		// The first argument, 8, matches this map's position in the list built in Start.
		var map = new Map(8, CardPersonality.SECRETARY_OAK_JOHNSON);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		// Gives Plague a QUEEN rank here and a JACK rank on the next node, with the same second
		// argument of 1.
		var node_1_4 = map.AddNode(row_4, 13, new Plague(CardRank.QUEEN, 1));
		var node_1_5 = map.AddNode(row_5, 13, new Plague(CardRank.JACK, 1));
		return map;
	}

	/// <summary>
	/// Builds map 9 from four lists into five nodes. The fourth node reuses row_3, and the last two
	/// nodes carry Darkness modifiers.
	/// </summary>
	private Map CreateMap9()
	{
		var row_1 = new List<string>
		            {
			            "2B_FLINTHEARTS_FIST_1",
			            "3B_FLINTHEARTS_FIST_1",
			            "4B_FLINTHEARTS_FIST_1",
			            "5B_FLINTHEARTS_FIST_1",
			            "6B_FLINTHEARTS_FIST_1",
			            "7B_FLINTHEARTS_FIST_1",
			            "8B_FLINTHEARTS_FIST_1",
			            "9B_FLINTHEARTS_FIST_1",
			            "10B_FLINTHEARTS_FIST_1",
			            "11B_FLINTHEARTS_FOOT_1",
			            "12B_FLINTHEARTS_VOICE_1",
			            "13B_FLINTHEARTS_EYE_1",
			            "14B_FLINTHEART_1"
		            };
		var row_2 = new List<string>
		            {
			            "2B_FLINTHEARTS_FIST_2",
			            "3B_FLINTHEARTS_FIST_2",
			            "4B_FLINTHEARTS_FIST_2",
			            "5B_FLINTHEARTS_FIST_2",
			            "6B_FLINTHEARTS_FIST_2",
			            "7B_FLINTHEARTS_FIST_2",
			            "8B_FLINTHEARTS_FIST_2",
			            "9B_FLINTHEARTS_FIST_2",
			            "10B_FLINTHEARTS_FIST_2",
			            "11B_FLINTHEARTS_FOOT_2",
			            "12B_FLINTHEARTS_VOICE_2",
			            "13B_FLINTHEARTS_EYE_2",
			            "14B_FLINTHEART_2"
		            };
		var row_3 = new List<string>
		            {
			            "2B_FLINTHEARTS_FIST_3",
			            "3B_FLINTHEARTS_FIST_3",
			            "4B_FLINTHEARTS_FIST_3",
			            "5B_FLINTHEARTS_FIST_3",
			            "6B_FLINTHEARTS_FIST_3",
			            "7B_FLINTHEARTS_FIST_3",
			            "8B_FLINTHEARTS_FIST_3",
			            "9B_FLINTHEARTS_FIST_3",
			            "10B_FLINTHEARTS_FIST_3",
			            "11B_FLINTHEARTS_FOOT_3",
			            "12B_FLINTHEARTS_VOICE_3",
			            "13B_FLINTHEARTS_EYE_3",
			            "14B_FLINTHEART_3"
		            };
		// Identical to row_3 except for its final entry.
		var row_4 = new List<string>
		            {
			            "2B_FLINTHEARTS_FIST_3",
			            "3B_FLINTHEARTS_FIST_3",
			            "4B_FLINTHEARTS_FIST_3",
			            "5B_FLINTHEARTS_FIST_3",
			            "6B_FLINTHEARTS_FIST_3",
			            "7B_FLINTHEARTS_FIST_3",
			            "8B_FLINTHEARTS_FIST_3",
			            "9B_FLINTHEARTS_FIST_3",
			            "10B_FLINTHEARTS_FIST_3",
			            "11B_FLINTHEARTS_FOOT_3",
			            "12B_FLINTHEARTS_VOICE_3",
			            "13B_FLINTHEARTS_EYE_3",
			            "14B_FLINTHEART_4"
		            };
		// The first argument, 9, matches this map's position, the last in the list built in Start.
		var map = new Map(9, CardPersonality.FLINTHEART);
		var node_1_1 = map.AddNode(row_1);
		var node_1_2 = map.AddNode(row_2);
		var node_1_3 = map.AddNode(row_3);
		// Reuses the row_3 list object already given to the third node, adding 13 and Darkness(1).
		var node_1_4 = map.AddNode(row_3, 13, new Darkness(1));
		// The last node pairs the otherwise repeated row_4 with Darkness(2), the only Darkness
		// value other than 1 in these maps.
		var node_1_5 = map.AddNode(row_4, 13, new Darkness(2));
		return map;
	}
}
