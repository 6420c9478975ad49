/*
 * Plain data holders for a player's name, skill rating and winrate; the vitals type adds a rank
 * and a constructor, the battle type a card personality.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class PlayerVitalsData {
  public string name;
  public uint skill_rating;
  public float winrate;
  public uint rank;
  
  public PlayerVitalsData(string name, uint skill_rating, float winrate, uint rank) {
    this.name = name;
    this.skill_rating = skill_rating;
    this.winrate = winrate;
    this.rank = rank;
  }
}

public class BattleData {
  public string name;
  public int skill_rating;
  public float winrate;
  public CardPersonality personality;
}
