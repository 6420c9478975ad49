using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class KeyEventsTests {
  [Fact]
  public void AKeyReachesHandlersByPriorityUntilOneStopsIt() {
    EngineLoop.Reset();
    var key_events = new GameObject("root").AddComponent<KeyEvents>();
    var calls = new List<string>();
    key_events.AddListener(KeyCode.Escape, () => { calls.Add("low"); return true; }, 0);
    key_events.AddListener(KeyCode.Escape, () => { calls.Add("high"); return true; }, 10);
    System.Func<bool> stopper = () => { calls.Add("middle"); return false; };
    key_events.AddListener(KeyCode.Escape, stopper, 5);

    Input.press_key(KeyCode.Escape);
    EngineLoop.Step();
    Assert.Equal(new List<string> { "high", "middle" }, calls);

    calls.Clear();
    key_events.RemoveListener(KeyCode.Escape, stopper, 5);
    Input.press_key(KeyCode.Escape);
    EngineLoop.Step();
    Assert.Equal(new List<string> { "high", "low" }, calls);
  }
}
