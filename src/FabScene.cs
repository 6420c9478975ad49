/*
 * A scene component with empty lifecycle methods, a transitioning flag, and a no-op default
 * transition-complete callback.
 */
using UnityEngine;

public class FabScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

  public delegate void OnTransitionInCompleteFun();

  public OnTransitionInCompleteFun on_transition_in_complete =
      delegate { };

  public bool is_transitioning;
}
