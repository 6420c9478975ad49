/*
 * Shows short fading lines about profile changes: currency deltas, cards gained as rewards or
 * upgrades, and unlocked doublers. Start subscribes one listener per profile event and keeps each
 * one in a field, so OnDestroy can remove exactly that delegate. Each message becomes a child line
 * made from a prefab. The line fades in, stays, fades out and is destroyed, and lines added while
 * others are showing wait longer before fading.
 */
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SystemMessages : MonoBehaviour
{
    public GameObject system_message_line_fab;
    /// <summary>
    /// Silences the currency and card messages; the doubler messages do not check it.
    /// </summary>
    public bool is_mute;

    // The listeners given to the profile, taken back when this panel is destroyed.
    WarProfileModel.OnChangeGoldFun on_change_gold_listener;
    WarProfileModel.OnChangeGunpowderFun on_change_gunpowder_listener;
    WarProfileModel.OnChangeEnergyFun on_change_energy_listener;
    WarProfileModel.OnChangeEnergyFun on_change_pvp_energy_listener;
    WarProfileModel.OnChangeGemsFun on_change_gems_listener;
    System.Action<long, WarProfileModel.AddCardReason> on_add_card_to_inventory_listener;
    System.Action on_unlock_energy_doubler_listener;
    System.Action on_unlock_gold_doubler_listener;
    
    private void Start()
    {
        WarProfileModel profile = WarUtil.GetProfile();

        // Assigning inside the += stores the very delegate that is subscribed, which -= needs
        // later. A zero delta is ignored. Delta 50 gives "+50" and the localized name; delta -20
        // gives "-20", since the minus sign comes from the number itself.
        profile.on_change_gold += on_change_gold_listener = (delta, gold) =>
        {
            if (is_mute || delta == 0)
            {
                return;
            }
            AddMessage(string.Format("{0}{1} {2}", delta > 0 ? "+" : string.Empty, delta, ScriptLocalization.Get("GOLD")));
        };
        
        profile.on_change_gunpowder += on_change_gunpowder_listener = (delta, gunpowder) =>
        {
            if (is_mute || delta == 0)
            {
                return;
            }
            AddMessage(string.Format("{0}{1} {2}", delta > 0 ? "+" : string.Empty, delta, ScriptLocalization.Get("GUNPOWDER")));
        };
        
        profile.on_change_energy += on_change_energy_listener = (delta, energy) =>
        {
            if (is_mute || delta == 0)
            {
                return;
            }
            AddMessage(string.Format("{0}{1} {2}", delta > 0 ? "+" : string.Empty, delta, ScriptLocalization.Get("FOOD")));
        };
        
        profile.on_change_pvp_energy += on_change_pvp_energy_listener = (delta, energy) =>
        {
            if (is_mute || delta == 0)
            {
                return;
            }
            AddMessage(string.Format("{0}{1} {2}", delta > 0 ? "+" : string.Empty, delta, ScriptLocalization.Get("AMMO")));
        };
        
        profile.on_change_gems += on_change_gems_listener = (delta, gems) =>
        {
            if (is_mute || delta == 0)
            {
                return;
            }
            AddMessage(string.Format("{0}{1} {2}", delta > 0 ? "+" : string.Empty, delta, ScriptLocalization.Get("GEMS")));
        };

        profile.on_add_card_to_inventory += on_add_card_to_inventory_listener = (encoded_instance, reason) =>
        {
            if (is_mute)
            {
                return;
            }

            // Only cards from rewards or upgrades are announced; other reasons stay silent.
            if (reason != WarProfileModel.AddCardReason.REWARD && reason != WarProfileModel.AddCardReason.UPGRADE)
            {
                return;
            }

            // The card arrives as a long and is decoded by CardInstance to find its definition.
            CardInstance instance = new CardInstance(encoded_instance);
            CardDef def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(instance.def_id);

            // Common and uncommon each get their own color; every other rarity shares the third.
            string color_tag = def.rarity == Rarity.COMMON
                ? "#ab664e"
                : def.rarity == Rarity.UNCOMMON ? "#9a9ab2" : "#ea9b4a";

            // The closing color tag is added to the name before formatting, so only "+1 name" is
            // colored and " (level)" follows in plain text.
            AddMessage("<color=" + color_tag + ">" + string.Format("+1 {0} ({1})", ScriptLocalization.Get(def.personality + "_NAME") + "</color>", def.level));
        };

        // Doubler unlocks are shown even when is_mute is set.
        profile.on_unlock_energy_doubler += on_unlock_energy_doubler_listener = () =>
        {
            AddMessage(string.Format("+1 {0}", ScriptLocalization.Get("ENERGY_DOUBLER")));
        };

        profile.on_unlock_gold_doubler += on_unlock_gold_doubler_listener = () =>
        {
            AddMessage(string.Format("+1 {0}", ScriptLocalization.Get("GOLD_DOUBLER")));
        };
    }

    /// <summary>
    /// Fetches the profile again; the removals work only if it is the same object Start subscribed
    /// to.
    /// </summary>
    private void OnDestroy()
    {
        WarProfileModel profile = WarUtil.GetProfile();

        profile.on_change_gold -= on_change_gold_listener;
        profile.on_change_gunpowder -= on_change_gunpowder_listener;
        profile.on_change_energy -= on_change_energy_listener;
        profile.on_change_pvp_energy -= on_change_pvp_energy_listener;
        profile.on_change_gems -= on_change_gems_listener;
        profile.on_add_card_to_inventory -= on_add_card_to_inventory_listener;
        profile.on_unlock_energy_doubler -= on_unlock_energy_doubler_listener;
        profile.on_unlock_gold_doubler -= on_unlock_gold_doubler_listener;
    }

    public void AddMessage(string message)
    {
        GameObject line = Instantiate(system_message_line_fab);
        // Passing false keeps the prefab's local layout values under this panel.
        line.transform.SetParent(transform, false);

        line.GetComponent<TextMeshProUGUI>().text = message;

        // From() fades the text in from alpha 0. The fade out starts after 4 s plus 0.5 s for each
        // other child present: the third line waits 4 + 2 * 0.5 = 5 s, so lines leave roughly in
        // the order they came.
        line.GetComponent<TextMeshProUGUI>().DOFade(0.0f, 0.25f).From();
        line.GetComponent<TextMeshProUGUI>().DOFade(0.0f, 0.25f).SetDelay(4.0f + (transform.childCount - 1) * 0.5f)
                .OnComplete(() => {
                    Destroy(line.gameObject);
                });
    }
}
