/*
 * Pairs a card instance with its definition, looked up once by def_id.
 */
using UnityEngine;

public class InventoryItem
{
  public CardInstance card;
  public CardDef def;

  public InventoryItem(CardInstance card_instance)
  {
    card = card_instance;
    def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(card_instance.def_id);
  }
}
