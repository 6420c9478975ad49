/*
 * Per-map art: terrain sprite, node positions, and path sprites with their offsets, indexed by
 * node.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapDef : ScriptableObject {

	public Sprite terrain_sprite;
	public List<Vector2> node_positions;
	public List<Sprite> path_sprites;
	public List<Vector2> path_offsets;
}
