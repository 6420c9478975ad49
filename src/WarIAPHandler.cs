/*
 * Registers the game's in-app products with the IAPHandler base and defines what each purchase
 * grants to the player profile. InitializeStore, run once from Start, adds eight consumable
 * products, each with a price label and a delivery callback, and only then calls Init. Plain gem
 * packs add gems at once, while the crate, bundles and nbp product run as coroutines that hand out
 * gems, gunpowder, specific cards and packs one at a time with short waits between grants. The
 * profile comes from WarUtil.GetProfile, and card and pack definitions from providers on the
 * UnityUtil.GetRoot object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class WarIAPHandler : IAPHandler {
    /// <summary>
    /// Product ids passed to AddProduct; each is paired with one delivery callback in
    /// InitializeStore.
    /// </summary>
    public static string gems_0_id = "bag_of_gems"
        , gems_1_id = "pack_of_gems"
        , gems_2_id = "chest_of_gems"
        , gems_3_id = "crate_of_gems"
        , gems_4_id = "pile_of_gems"
        , nbp_id = "nbp"
        , bundle_1_id = "bundle_1"
        , bundle_2_id = "bundle_2";

    private void Start() {
        InitializeStore();
    }
    void InitializeStore() {
        // The price text is only a label passed to AddProduct; what the player gets is fixed by
        // each callback, e.g. 50 gems here and 550 for the last gem pack.
        AddProduct(gems_0_id, "$4.99", ProductType.Consumable, () => DeliverGems(50));
        AddProduct(gems_1_id, "$9.99", ProductType.Consumable, () => DeliverGems(110));
        AddProduct(gems_2_id, "$19.99", ProductType.Consumable, () => DeliverGems(260));
        // Coroutine deliveries keep running only while this component lives, since Unity stops a
        // MonoBehaviour's coroutines when its GameObject is deactivated or the component
        // destroyed.
        AddProduct(gems_3_id, "$29.99", ProductType.Consumable, () => StartCoroutine(DeliverCrateOfGems()));
        AddProduct(gems_4_id, "$49.99", ProductType.Consumable, () => DeliverGems(550));
        AddProduct(nbp_id, "$11.99", ProductType.Consumable, () => StartCoroutine(DeliverNBP()));
        AddProduct(bundle_1_id, "$11.99", ProductType.Consumable, () => StartCoroutine(DeliverBundle1()));
        AddProduct(bundle_2_id, "$19.99", ProductType.Consumable, () => StartCoroutine(DeliverBundle2()));
        Init();
    }

    private IEnumerator DeliverCrateOfGems() {
        // The 500 gems come first; the bonus pack below is given only on the first crate, and the
        // flag is saved locally right after, so a later crate gives gems alone.
        DeliverGems(500);
        yield return new WaitForSeconds(0.25f);
        var profile = WarUtil.GetProfile();
        if(!profile.data.has_purchased_crate) {
            var generator = UnityUtil.GetRoot().GetComponent<CardDefProvider>();
            var generic_pack_def = UnityUtil.GetRoot().GetComponent<CardPackDefProvider>().Get(1);
            var pack = new CardPack(generic_pack_def, null);
            pack.Open(generator.store, profile);
            profile.data.has_purchased_crate = true;
            profile.SaveLocal();
        }

        yield break;
    }

    /// <summary>
    /// Grants in order 110 gems, 20 gunpowder, one named card, two packs of pack def 1, then the
    /// energy doubler, waiting 0.25 + 0.25 + 0.5 + 0.25 + 0.25 = 1.5 s in total before the last
    /// step.
    /// </summary>
    private IEnumerator DeliverBundle1() {
        var profile = WarUtil.GetProfile();
        var card_def_provider = UnityUtil.GetRoot().GetComponent<CardDefProvider>();
        // Add 110 gems
        profile.AddGems(110, SourcesAndSinks.IAP);
        yield return new WaitForSeconds(0.25f);
        // Add 20 gunpowdie
        profile.AddGunpowder(20, SourcesAndSinks.IAP);
        yield return new WaitForSeconds(0.25f);
        // Give Secretary Oak Johnson
        CardInstance johnson_inst = profile.CreateCardInstance(card_def_provider.Get("3B_SECRETARY_OAK_JOHNSON_1").id, 0);
        profile.AddCardToInventory(johnson_inst.Encode(), WarProfileModel.AddCardReason.REWARD, true);
        yield return new WaitForSeconds(0.5f);
        // Premium Packs X 2
        var premium_pack_def = UnityUtil.GetRoot().GetComponent<CardPackDefProvider>().Get(1);
        CardPack premium_pack_0 = new CardPack(premium_pack_def, null);
        premium_pack_0.Open(card_def_provider.store, profile);
        yield return new WaitForSeconds(0.25f);
        CardPack premium_pack_1 = new CardPack(premium_pack_def, null);
        premium_pack_1.Open(card_def_provider.store, profile);
        yield return new WaitForSeconds(0.25f);
        // Unlock Energy doubler
        profile.UnlockEnergyDoubler();
    }
    /// <summary>
    /// Unlike bundle 1 this gives 260 gems, two named cards and a single pack, with no doubler; the
    /// total wait before the pack is 1.25 s.
    /// </summary>
    private IEnumerator DeliverBundle2() {
        var profile = WarUtil.GetProfile();
        var card_def_provider = UnityUtil.GetRoot().GetComponent<CardDefProvider>();
        // Add 260 gems
        profile.AddGems(260, SourcesAndSinks.IAP);
        yield return new WaitForSeconds(0.25f);
        // Add 20 gunpowdie
        profile.AddGunpowder(20, SourcesAndSinks.IAP);
        yield return new WaitForSeconds(0.25f);
        // Give Commodore Hull
        CardInstance commodore_inst = profile.CreateCardInstance(card_def_provider.Get("14B_COMMODORE_HULL_1").id, 0);
        profile.AddCardToInventory(commodore_inst.Encode(), WarProfileModel.AddCardReason.REWARD, true);
        yield return new WaitForSeconds(0.25f);
        // Give Ensign hull
        CardInstance ensign_inst = profile.CreateCardInstance(card_def_provider.Get("13B_ENSIGN_HULL_1").id, 0);
        profile.AddCardToInventory(ensign_inst.Encode(), WarProfileModel.AddCardReason.REWARD, true);
        yield return new WaitForSeconds(0.5f);
        // Premium Pack
        var premium_pack_def = UnityUtil.GetRoot().GetComponent<CardPackDefProvider>().Get(1);
        CardPack premium_pack_0 = new CardPack(premium_pack_def, null);
        premium_pack_0.Open(card_def_provider.store, profile);
    }
    /// <summary>
    /// Same steps and waits as bundle 1 with a different card, ending with the gold doubler instead
    /// of the energy doubler.
    /// </summary>
    private IEnumerator DeliverNBP() {
        var profile = WarUtil.GetProfile();
        var card_def_provider = UnityUtil.GetRoot().GetComponent<CardDefProvider>();
        // Add 110 gems
        profile.AddGems(110, SourcesAndSinks.IAP);
        yield return new WaitForSeconds(0.25f);
        // Add 20 gunpowdie
        profile.AddGunpowder(20, SourcesAndSinks.IAP);
        yield return new WaitForSeconds(0.25f);
        // Give Sister Mercy
        CardInstance mercy_inst = profile.CreateCardInstance(card_def_provider.Get("4B_SISTER_MERCY_1").id, 0);
        profile.AddCardToInventory(mercy_inst.Encode(), WarProfileModel.AddCardReason.REWARD, true);
        yield return new WaitForSeconds(0.5f);
        // Premium Packs X 2
        var premium_pack_def = UnityUtil.GetRoot().GetComponent<CardPackDefProvider>().Get(1);
        CardPack premium_pack_0 = new CardPack(premium_pack_def, null);
        premium_pack_0.Open(card_def_provider.store, profile);
        yield return new WaitForSeconds(0.25f);
        CardPack premium_pack_1 = new CardPack(premium_pack_def, null);
        premium_pack_1.Open(card_def_provider.store, profile);
        yield return new WaitForSeconds(0.25f);
        // Unlock gold doubler
        profile.UnlockGoldDoubler();

    }

    private void DeliverGems(int amount) {
        // Gems from every purchase are tagged with SourcesAndSinks.IAP as their source.
        WarUtil.GetProfile().AddGems(amount, SourcesAndSinks.IAP);
    }
}
