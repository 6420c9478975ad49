using System.Collections.Generic;
using UnityEngine;

namespace Host {
  /// <summary>
  /// Stands in for the animation clips of an Animator: in Awake it gives the Animator a state
  /// length and registers the clips' animation events (state -> method sent when the state has run
  /// its length). It is a component so that every copy made by Instantiate registers its own.
  /// </summary>
  public class AnimationEvents : MonoBehaviour {
    public float state_length = 0.5f;
    public List<string> states = new List<string>();
    public List<string> methods = new List<string>();

    public void Add(string state, string method) {
      states.Add(state);
      methods.Add(method);
    }

    void Awake() {
      Animator animator = GetComponent<Animator>();
      if (animator == null) {
        return;
      }
      animator.state_length = state_length;
      for (int i = 0; i < states.Count; i++) {
        animator.add_event(states[i], methods[i]);
      }
    }
  }
}
