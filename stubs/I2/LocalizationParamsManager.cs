// Stand-in for the I2 Localization runtime's LocalizationParamsManager: a named list of values
// that fill the {[NAME]} tokens of texts localized on the same GameObject.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc {
  public class LocalizationParamsManager : MonoBehaviour {
    [Serializable]
    public struct ParamValue {
      public string Name;
      public string Value;
    }

    public List<ParamValue> _Params = new List<ParamValue>();

    public string GetParameterValue(string ParamName) {
      foreach (var p in _Params) {
        if (p.Name == ParamName) return p.Value;
      }
      return null;
    }

    // Sets or adds the value; with localize, the Localize components here show it at once.
    public void SetParameterValue(string ParamName, string ParamValue, bool localize = true) {
      int idx = _Params.FindIndex(p => p.Name == ParamName);
      var entry = new ParamValue { Name = ParamName, Value = ParamValue };
      if (idx >= 0) _Params[idx] = entry;
      else _Params.Add(entry);
      if (localize) {
        foreach (var loc in GetComponents<Localize>()) loc.OnLocalize(true);
      }
    }
  }
}
