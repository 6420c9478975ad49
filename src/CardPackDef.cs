/*
 * Defines card pack tiers and opens a pack into cards. A CardPackDef holds the id, drop rates,
 * price and card count, and CardPackDroprates derives the rare chance from the other two rates.
 * CardPack.Open rolls one rarity per card against those rates and upgrades late commons to meet a
 * guaranteed count. For each card it then asks the store for a definition of that rarity outside
 * the rank blacklist and adds the new card to the profile inventory.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class CardPackDef
{
    public string id;
    public CardPackDroprates droprates;
    public Price price;
    public int quantity;

    public CardPackDef(string id, CardPackDroprates droprates, Price price, int quantity)
    {
        this.id = id;
        this.droprates = droprates;
        this.price = price;
        this.quantity = quantity;
    }
}

public class CardPackDroprates
{
    public float common;
    public float uncommon;
    public float rare;

    public int num_guaranteed_uncommons_or_better;

    /// <summary>
    /// Only the common and uncommon rates are given, and rare takes the remainder so the three sum
    /// to 1. With 0.80 and 0.18, rare is about 0.02, with float rounding. A sum above 1 throws
    /// before rare is set.
    /// </summary>
    public CardPackDroprates(float common, float uncommon, int num_guaranteed_uncommons_or_better = 0)
    {
        this.common = common;
        this.uncommon = uncommon;
        this.num_guaranteed_uncommons_or_better = num_guaranteed_uncommons_or_better;

        if(this.common + this.uncommon > 1.0f)
        {
            throw new System.Exception("Common probability + uncommon probability must be less than or equal to 1.");
        }

        this.rare = 1.0f - (common + uncommon);
    }
}

internal class CardPack
{
    public bool is_open;
    public Price price; // how much it costs to buy this pack
    public CardPackDroprates droprates;
    public List<CardRank> rank_blacklist;

    private CardPackDef def;

    public CardPack(CardPackDef def, List<CardRank> rank_blacklist = null)
    {
        this.droprates = def.droprates;
        this.price = def.price;
        this.def = def;

        // A null blacklist becomes an empty list, so Open can read its Count without a null check.
        this.rank_blacklist = rank_blacklist != null ? rank_blacklist : new List<CardRank>();
    }

    public void Open(CardDefStore card_def_store, WarProfileModel profile)
    {
        if (this.is_open) return;

        var rolled_rarities = new List<Rarity>();

        // roll the card rarities
        for (var i = 0; i < this.def.quantity; i++)
        {
            var considered_rarity = Rarity.NONE;

            var roll = UnityEngine.Random.value;
            // Random.value lies in [0, 1], and the rates split that range into consecutive bands.
            // With common 0.80 and uncommon 0.18, a roll of 0.5 is COMMON, 0.9 is UNCOMMON and
            // 0.99 is RARE.
            if (roll < this.droprates.common)
            {
                considered_rarity = Rarity.COMMON;
            }
            else if (roll < this.droprates.common + this.droprates.uncommon)
            {
                considered_rarity = Rarity.UNCOMMON;
            }
            else
            {
                considered_rarity = Rarity.RARE;
            }

            // enforce the num_guaranteed_uncommons_or_better rule
            if(i >= (this.def.quantity - this.def.droprates.num_guaranteed_uncommons_or_better))
            {
                if(considered_rarity == Rarity.COMMON)
                {
                    var num_uncommons_or_better_so_far = rolled_rarities.Where((r) => r == Rarity.UNCOMMON || r == Rarity.RARE).Count();
                    var uncommon_or_better_will_have_been_realized = num_uncommons_or_better_so_far >= this.def.droprates.num_guaranteed_uncommons_or_better;

                    if (!uncommon_or_better_will_have_been_realized)
                    {
                        considered_rarity = Rarity.UNCOMMON;
                    }
                }
            }

            rolled_rarities.Add(considered_rarity);

            var q = "rarity = '"+ considered_rarity.ToString() + "' AND is_active = 1 ";
            if (this.rank_blacklist.Count > 0)
            {
                q += "AND rank NOT IN (" + Util.ListToString(this.rank_blacklist.Select(rank => "\"" + rank.ToString() + "\"").ToList()) + ")";
            }
            // Each slot draws its own random definition of the chosen rarity, and the blacklist is
            // handed to the store to exclude those ranks.
            var card_def = card_def_store.GetRandomOfRarity(considered_rarity, this.rank_blacklist);
            var card = profile.CreateCardInstance(card_def.id, 0);

            WarUtil.GetProfile().AddCardToInventory(card.Encode(), WarProfileModel.AddCardReason.REWARD, true);
        }
    }
}
