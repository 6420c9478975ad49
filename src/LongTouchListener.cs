/*
 * Detects a press held longer than 0.5 seconds. OnPointerDown records the real time, and Step,
 * called by the owner, fires on_hold once that time has passed, unless OnPointerUp came first.
 */
using UnityEngine;

class LongTouchListener {
    public delegate void OnHoldFun ();

    const int no_pointer_id = -666;

    public OnHoldFun on_hold = () => { };
    public bool has_triggered;
    int pointer_id;
    float tap_start_time;
    float hold_trigger_time;

    public LongTouchListener() {
        Reset();
    }

    public void Step(float dt) {
        if(pointer_id != no_pointer_id 
            && Time.realtimeSinceStartup - tap_start_time > hold_trigger_time) { 
            // Clearing the pointer before calling on_hold makes it fire only once per press.
            // has_triggered stays true until the next press or Reset.
            pointer_id = no_pointer_id;
            tap_start_time = -1;
            has_triggered = true;
            on_hold();
        }
    }

    public void OnPointerDown(int pointer_id) {
        this.pointer_id = pointer_id;
        this.tap_start_time = Time.realtimeSinceStartup;
        has_triggered = false;
    }

    public void OnPointerUp(int pointer_id) {
        this.pointer_id = no_pointer_id;
        this.tap_start_time = -1;
    }

    public void Reset() {
        pointer_id = no_pointer_id;
        tap_start_time = -1;
        hold_trigger_time = 0.5f;
        has_triggered = false;
    }
}
