using System;
using System.IO;
using UnityEngine;

/// <summary>
/// On the root: opens the card database (data/cards.db under the streaming assets) and looks card
/// definitions up in it.
/// </summary>
public class CardDefProvider : MonoBehaviour {
	CardDefStore _store;
	public CardDefStore store {
		get {
			if (_store == null) {
				_store = new CardDefStore(Path.Combine(Application.streamingAssetsPath, "cards.db"));
			}
			return _store;
		}
	}

	public CardDef Get(long id) {
		return store.Get(id);
	}

	public CardDef Get(string pretty_id) {
		return store.Get(pretty_id);
	}

	/// <summary>
	/// The same card one level up, or null at the top level.
	/// </summary>
	public CardDef GetNextLevel(CardDef def) {
		string pretty_id = def.GetPrettyID();
		try {
			return store.Get(pretty_id.Substring(0, pretty_id.LastIndexOf('_') + 1) + (def.level + 1));
		} catch (Exception) {
			return null;
		}
	}
}
