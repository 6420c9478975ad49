/*
 * Holds the localization keys for a skill's name and description plus a token map, stored exactly
 * as passed in.
 */
using System.Collections.Generic;

public class SkillI18NParams {
  public string name_key;
  public string description_key;
  public Dictionary<string, string> tokens;

  public SkillI18NParams(string name_key, string description_key, Dictionary<string, string> tokens) {
    this.name_key = name_key;
    this.description_key = description_key;
    this.tokens = tokens;
  }
}
