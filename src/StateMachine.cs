/*
 * Runs one state at a time as a child GameObject named after the state's type, replacing the old
 * child on each SetState and telling subscribers the new and old names.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour
{
	GameObject current_state_go;

	public delegate void OnChangeStateFun(string new_state, string old_state);
	public event OnChangeStateFun OnChangeState;

	public void SetState<T> () where T : Component
	{
		string prev_name = string.Empty;

		if (current_state_go != null)
		{
			prev_name = current_state_go.name;
			// The old state object is destroyed at once rather than at frame end, so the outgoing
			// state and the new one never exist together under this transform.
			DestroyImmediate(current_state_go);
		}
		
		current_state_go = new GameObject();
		current_state_go.transform.SetParent(transform);
		current_state_go.transform.localPosition = new Vector2(0f, 0f);

		string state_name = typeof(T).Name;
		current_state_go.name = state_name;
		current_state_go.AddComponent<T>();

		// The old name is empty on the very first change, when no state existed yet.
		if (OnChangeState != null)
		{
			OnChangeState(state_name, prev_name);
		}
	}

	/// <summary>
	/// Assumes SetState has run; it returns null if the current state's component does not derive
	/// from State.
	/// </summary>
	public State GetState()
	{
		return current_state_go.GetComponent<State>();
	}

	public string GetCurrentStateName()
	{
		if (!current_state_go)
		{
			return string.Empty;
		}

		return current_state_go.name;
	}
}
