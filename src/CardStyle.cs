/*
 * Holds one card art style: a shared back sprite and front sprites that Init indexes by sprite
 * name. GetFrontSprite builds a key from the card's personality and rank and falls back to a
 * colour-based key. It returns null when neither name exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CardStyle : ScriptableObject
{
    public CardStyleID id;
	public string friendly_name;
	public string description;
	public Sprite back_sprite;
    public List<Sprite> front_sprites;

    Dictionary<string, Sprite> front_sprites_dict = new Dictionary<string, Sprite>();

    public void Init()
    {
        for(int i = 0; i < this.front_sprites.Count; i++)
        {
            // Dictionary.Add throws on a duplicate sprite name, and so does a second Init call on
            // the same asset.
            this.front_sprites_dict.Add(this.front_sprites[i].name, this.front_sprites[i]);
        }
    }

    public Sprite GetBackSprite()
    {
        return this.back_sprite;
    }

    public Sprite GetFrontSprite(CardDef card)
    {
        var key = (card.personality.ToString().ToLower() + "_" + CardDataHelpers.IndexToString(card.rank)).ToLower();

        if(this.front_sprites_dict.ContainsKey(key))
        {
            return this.front_sprites_dict[key];
        }
        else
        {
            key = ((card.color == CardColor.RED ? "new_albion_deserter" : "albion_deserter") + "_" + CardDataHelpers.IndexToString(card.rank)).ToLower();

            if(this.front_sprites_dict.ContainsKey(key))
            {
                return this.front_sprites_dict[key];
            }

            return null;
        }
    }
}
