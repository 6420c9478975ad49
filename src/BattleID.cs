using System;

/// <summary>
/// Names a campaign battle by map and node. Encoded ids are saved in profiles: the map index sits
/// above bit 16 and the node index below it, so map 1 node 4 encodes as 65540.
/// </summary>
public class BattleID {
	public readonly int map_idx;
	public readonly int node_idx;

	public BattleID(int map_idx, int node_idx) {
		this.map_idx = map_idx;
		this.node_idx = node_idx;
	}

	public int Encode() {
		return (map_idx << 16) | node_idx;
	}

	public static BattleID Decode(int encoded) {
		return new BattleID(encoded >> 16, encoded & 0xffff);
	}

	public static bool operator ==(BattleID a, BattleID b) {
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) {
			return ReferenceEquals(a, b);
		}
		return a.map_idx == b.map_idx && a.node_idx == b.node_idx;
	}

	public static bool operator !=(BattleID a, BattleID b) {
		return !(a == b);
	}

	public override bool Equals(object obj) {
		return this == (obj as BattleID);
	}

	public override int GetHashCode() {
		return Encode();
	}

	public override string ToString() {
		return map_idx + "-" + node_idx;
	}
}
