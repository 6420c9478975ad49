/*
 * Calls Init on every registered card style in Start, so their front sprite lookups are filled
 * before use.
 */
using UnityEngine;

public class CardStyleProvider : ThingProvider<CardStyle>
{
    void Start()
    {
        foreach (var entry in this.things_dict)
        {
            var card_style = entry.Value;
            card_style.Init();
        }
    }
}
