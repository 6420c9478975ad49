/*
 * Builds a fixed list of three pack tiers in Start, rising in price and card count, and hands them
 * out by index or as the whole list. Until Start has run, the list is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class CardPackDefProvider : MonoBehaviour
{
    List<CardPackDef> pack_defs = new List<CardPackDef>();

    void Start()
    {
        pack_defs.Add(new CardPackDef("tier_0", new CardPackDroprates(common: 0.895f, uncommon: 0.1f), new Price(CurrencyID.GOLD, 100), 1));
        pack_defs.Add(new CardPackDef("tier_1", new CardPackDroprates(common: 0.80f, uncommon: 0.18f), new Price(CurrencyID.GEMS, 30), 3));
        pack_defs.Add(new CardPackDef("tier_2", new CardPackDroprates(common: 0.75f, uncommon: 0.20f, num_guaranteed_uncommons_or_better: 1), new Price(CurrencyID.GEMS, 75), 5));
    }

    public CardPackDef Get(int idx)
    {
        // Indices follow insertion order, so 0 is tier_0, and an out-of-range index throws.
        return pack_defs[idx];
    }

    public List<CardPackDef> GetDefs()
    {
        return pack_defs;
    }
}
