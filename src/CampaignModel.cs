/*
 * Holds the campaign as an ordered list of maps, each with an ordered node list, and moves between
 * nodes by map and node position. Each node carries its own map_idx, which GetNodeAfter and
 * GetNodePrior use to step within a map or into the neighbouring map.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// State for the campaign logic.
/// </summary>
public class CampaignModel {
	public List<Map> maps;

	public CampaignModel(List<Map> maps) {
		this.maps = maps;	
	}

	/// <summary>
	/// Gets nodes for a map index.
	/// </summary>
	public List<CampaignNode> GetNodesForMapIdx(int map_idx) {
		return maps[map_idx].nodes;
	}

	/// <summary>
	/// Finds the last node with mastery_achieved &gt;= 0 in the highest map that has one and
	/// returns the node after it. At the campaign's end it returns that node itself, and with no
	/// progress it returns the first node of map 0.
	/// </summary>
	public CampaignNode GetNextCampaignNode() {
		for (int i = maps.Count - 1; i >= 0; i--) {
            Map map = maps[i];

			CampaignNode node = map.nodes.FindLast(x => x.mastery_achieved >= 0);
			if (node != null) {
				CampaignNode node_after = GetNodeAfter(node);
				if (node_after == null) {
					return node;
				} 
				return node_after;
			}
		}
		return maps[0].nodes[0];
	}

	public CampaignNode GetNodeAfter(CampaignNode node) {
		int node_idx = maps[node.map_idx].nodes.IndexOf(node);
		if (maps[node.map_idx].nodes.Count > (node_idx + 1)) {
			return maps[node.map_idx].nodes[node_idx + 1];
		} else if (maps.Count > (node.map_idx + 1) && maps[node.map_idx + 1].nodes.Count > 0) {
			return maps[node.map_idx + 1].nodes[0];
		} else {
			return null;
		}
	}

	public CampaignNode GetNodePrior(CampaignNode node) {
		int node_idx = maps[node.map_idx].nodes.IndexOf(node);
		if (node_idx - 1 >= 0) {
			return maps[node.map_idx].nodes[node_idx - 1];
		} else if (node.map_idx - 1 >= 0 && maps[node.map_idx - 1].nodes.Count > 0) {
			return Util.GetLast(maps[node.map_idx - 1].nodes);
		} else {
			return null;
		}		
	}

	public void SetProgress(Dictionary<int, int> progress) {
		// Overwrite the data with the bulk progress data.
		foreach (var entry in progress) {
			// Each key is an encoded battle ID that decodes to a map index and a node index.
			BattleID id = BattleID.Decode(entry.Key);
			maps[id.map_idx].nodes[id.node_idx].mastery_achieved = entry.Value;
		}
	}
}
