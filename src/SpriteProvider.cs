/*
 * Looks up sprites by asset name through the generic ThingProvider lookup.
 */
using UnityEngine;

public class SpriteProvider : ThingProvider<Sprite>
{

}
