using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillRibbon : MonoBehaviour {

  public GameObject sparkle_fab;
  public List<Transform> skill_slots = new List<Transform>();
  public Sprite lg_spr;
  public Sprite md_spr;
  public Sprite sm_spr;

  private CardModel card;
  private List<CardSkills.Skill> synced_skills = new List<CardSkills.Skill>();
  private List<CardSkills.Skill.OnFlareFun> flare_listeners = new List<CardSkills.Skill.OnFlareFun>();

  public void Init(CardModel card) {
    this.card = card;
  }

  void OnDestroy() {
    UnregisterFlareListeners();
  }

  public void SetDepth(int sort_order) {
    foreach (Transform skill_slot in skill_slots) {
      // Icons sort one above the given card order. Sparkles go one above their icon.
      skill_slot.GetComponent<SpriteRenderer>().sortingOrder = sort_order + 1;
    }
  }

  public void Sync(List<CardSkills.Skill> skills) {
    ResetSkills();
    for (int i = 0; i < skills.Count; i++) {
      CardSkills.Skill skill = skills[i];

      // Need to set flare dummy before registering -- don't ask me why.
      // The skills list may contain duplicate skill objects, e.g. double pierce.  That's why
      // we have a listener per skill instead of a single listener with an on_complete counter.
      skill.on_flare = (Action on_complete_action) => { };

      // One listener per index, so duplicate skill objects each get their own flare, slot and
      // delay.
      int idx_capture = i;  // lambdas capture by ref, so this grabs a copy.
      synced_skills.Add(skill);
      flare_listeners.Add((Action on_complete) => {
        // The card may be gone or have fewer slots than skills. on_complete still fires so the
        // flare chain never stalls.
        if (this.gameObject == null ||
            skill_slots == null ||
            skill_slots.Count-1 < idx_capture ||
            skill_slots[idx_capture] == null
        ) {
          on_complete();
          return;
        }
        GameObject sparkle_go = Instantiate(sparkle_fab);
        sparkle_go.transform.SetParent(skill_slots[idx_capture].transform, false);
        sparkle_go.transform.localPosition = new Vector3(-0.055f, 0.13f, 0);
        sparkle_go.GetComponent<SpriteRenderer>().sortingOrder = skill_slots[idx_capture].GetComponent<SpriteRenderer>().sortingOrder + 1;

        // Not playing for drawn card, because it often ends too quickly between switching players.
        // This will be fixed when we have queued up drawn cards.
        if (card.stack_id != StackID.PLAYER_1_DRAWN) {
          AudioClip clip = UnityUtil.GetRoot().GetComponent<AudioClipProvider>().Find(skill.name);
          if (clip != null) {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(clip, 1f, "sfx", false, false);
          }
        }

        // Over time more skills will generate more blocking time, but not worth complicating
        // at this point.  Just need a small sleep here to separate display of multiple skills.
        UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() => {
          // A one-second delay separates the displays of consecutive skills.
          on_complete();
        }, 1f);
      });

      // Listeners are kept in step with synced_skills by index, so UnregisterFlareListeners
      // removes exactly the handler added here.
      skill.on_flare += flare_listeners[i];
      AddSkillIcon(i, UnityUtil.GetRoot().GetComponent<SpriteProvider>().Find(skill.name));
    }
  }

  void AddSkillIcon(int slot_idx, Sprite sprite) {
    skill_slots[slot_idx].GetComponent<SpriteRenderer>().sprite = sprite;
  }

  void UnregisterFlareListeners() {
    for (int i = 0; i < synced_skills.Count; i++) {
      CardSkills.Skill skill = synced_skills[i];
      if (skill == null) {
        continue;
      }
      skill.on_flare -= flare_listeners[i];
    }
  }

  /// <summary>
  /// Blanks every slot, including those beyond the new skill count.
  /// </summary>
  void ResetSkills() {
    for (int i = 0; i < skill_slots.Count; i++) {
      skill_slots[i].GetComponent<SpriteRenderer>().sprite = null;
    }
    // Unregister before clearing the lists, or the old handlers stay attached to skills that
    // outlive this ribbon.
    UnregisterFlareListeners();
    synced_skills.Clear();
    flare_listeners.Clear();
  }
}
