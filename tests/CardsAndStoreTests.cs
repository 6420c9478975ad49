using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine.Purchasing;
using Xunit;
using static HostTests;

/// <summary>
/// The card collection and the store through the host's scenes and typed commands, with billing
/// answering unpaid unless a test says otherwise.
/// </summary>
[Collection("engine")]
public class CardsAndStoreTests {
  static WarProfileModel Profile() {
    return WarUtil.GetProfile();
  }

  static long Give(long def_id) {
    long card = Profile().CreateCardInstance(def_id).Encode();
    Profile().AddCardToInventory(card, WarProfileModel.AddCardReason.REWARD);
    return card;
  }

  static void Open(Game game, string screen) {
    game.Run("tap " + screen + "_button");
    WaitForScreen(game, screen, 5f);
    game.Run("wait 2");
  }

  // The card list item showing that card, as `tap` and `hold` number them.
  static string Item(Game game, string pretty_id) {
    Match m = Regex.Match(game.Run("look"), "card_list_item( #(\\d+))? \\[tap\\] \\(" + pretty_id + "\\)");
    Assert.True(m.Success, pretty_id + " is not listed");
    return "card_list_item " + (m.Groups[2].Success ? m.Groups[2].Value : "1");
  }

  static string Pretty(long card) {
    return new CardInstance(card).def_id == 0 ? "" : UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(new CardInstance(card).def_id).GetPrettyID();
  }

  [Fact]
  public void TappingAnInventoryCardEquipsItInPlaceOfItsRank() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    long nurse = Give(67);
    long fives = Profile().data.deck.Single(c => Pretty(c).StartsWith("5"));
    Open(game, "cards");

    game.Run("tap " + Item(game, "5B_NURSE_1"));
    game.Run("wait 3");
    Assert.Contains(nurse, Profile().data.deck);
    Assert.Equal(new[] { fives }, Profile().data.card_inventory);
    Item(game, Pretty(fives));
  }

  [Fact]
  public void UpgradingPaysGunpowderAndBurningGivesItRefusedWithTooLittle() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    long farmer = Give(473);
    Profile().AddGunpowder(5);
    Open(game, "cards");

    game.Run("hold " + Item(game, "7R_PROFESSOR_TUCKER_1"));
    game.Run("wait 2");
    game.Run("tap upgrade_button");
    // A confirm while the preview still expands is not taken, and the dialog takes the next one.
    game.Run("wait 0.25");
    game.Run("tap confirm_button");
    game.Run("wait 2");
    game.Run("tap confirm_button");
    game.Run("wait 3");
    Assert.Equal(0, Profile().data.gunpowder);
    Assert.Contains(Profile().data.deck, c => Pretty(c) == "7R_PROFESSOR_TUCKER_2");
    // The next level costs 10: the preview's confirm is off.
    game.Run("tap upgrade_button");
    game.Run("wait 2");
    Assert.Contains("confirm_button [button, off]", game.Run("look"));
    game.Run("tap cancel_button");
    game.Run("wait 2");
    game.Run("tap overlay_button");
    game.Run("wait 2");

    game.Run("hold " + Item(game, "6R_FARMER_1"));
    game.Run("wait 2");
    game.Run("tap burn_button");
    game.Run("wait 1");
    Assert.Contains(farmer, Profile().data.card_inventory);
    game.Run("tap burn_button");
    game.Run("wait 2");
    Assert.DoesNotContain(farmer, Profile().data.card_inventory);
    Assert.Equal(new CardInstance(farmer).GetBurnValue(UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(473)), Profile().data.gunpowder);
  }

  [Fact]
  public void APackBoughtWithGoldAddsItsCardsAndTooLittleGoldIsRefused() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    Profile().AddGold(100 - Profile().data.gold);
    Open(game, "store");

    game.Run("tap buy_button");
    game.Run("wait 3");
    Assert.Equal(0, Profile().data.gold);
    Assert.NotEmpty(Profile().data.card_inventory);
    int cards = Profile().data.card_inventory.Count;

    game.Run("tap buy_button");
    game.Run("wait 3");
    Assert.Equal(cards, Profile().data.card_inventory.Count);
    Assert.Contains("currency_list", game.Run("look"));
  }

  [Fact]
  public void AGemPurchaseAnsweredUnpaidDeliversNothing() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    Open(game, "store");
    game.Run("tap currency_tab");
    game.Run("wait 2");
    // Back to the packs and at once to the gems again: the gems stay shown.
    game.Run("tap packs_tab");
    game.Run("tap currency_tab");
    game.Run("wait 2");
    Assert.Contains("currency_list", game.Run("look"));

    game.Run("tap buy_button");
    game.Run("wait 2");
    Assert.Equal(0, Profile().data.gems);
    Assert.DoesNotContain("blocker (blocking)", game.Run("look"));
  }

  [Fact]
  public void EachBannerOfferShowsItsProductsPrice() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    Open(game, "store");
    // A new player's banners: the time-limited offer first, then the two bundles.
    foreach (string id in new[] { WarIAPHandler.nbp_id, WarIAPHandler.bundle_1_id, WarIAPHandler.bundle_2_id }) {
      Assert.Contains("price_text \"" + UnityUtil.GetRoot().GetComponent<WarIAPHandler>().GetProduct(id).local_price_str + "\"", game.Run("look"));
      game.Run("tap right_arrow");
      game.Run("wait 1");
    }
  }

  [Fact]
  public void APaidBundleDeliversItsGemsGunpowderCardsAndDoubler() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    Open(game, "store");
    game.Run("tap banner_item");
    game.Run("wait 2");
    Assert.Contains("bundle_description \"NBP_CARDLESS_DESCRIPTION\"", game.Run("look"));

    UnityPurchasing.test_paid = true;
    try {
      // The dialog's, after the three packs' buttons.
      game.Run("tap buy_button 4");
      game.Run("wait 4");
    } finally {
      UnityPurchasing.test_paid = false;
    }
    Assert.Equal((110, 20, true), (Profile().data.gems, Profile().data.gunpowder, Profile().data.has_gold_doubler));
    Assert.Contains(Profile().data.card_inventory, c => Pretty(c) == "4B_SISTER_MERCY_1");
    Assert.True(Profile().data.card_inventory.Count > 1);
  }

  // The packs and powder tutorial from the campaign map: the pointer leads back to the menu, into
  // the store to buy the gold pack, then to the cards.
  static void BuyThePackInThePacksAndPowderTutorial(Game game) {
    Profile().data.has_completed_gameplay_tut = true;
    Profile().CompleteCampaignNode(new BattleID(0, 0).Encode(), 0);
    Profile().AddGold(100);
    Profile().AddGunpowder(3);
    Open(game, "campaign");
    Assert.Contains("PACKS_AND_POWDER_TUT_0", game.Run("look"));
    foreach (string step in new[] { "tap paper", "tap back_button", "tap store_button", "tap buy_button", "tap back_button", "tap cards_button" }) {
      game.Run(step);
      game.Run("wait 4");
    }
  }

  // The steps of a lesson the tutorial cancelled leave the cards screen as it was without it.
  static void AssertTheCardsAreGivenBack(Game game) {
    string shown = game.Run("look");
    Assert.Contains("back_button [button]", shown);
    Assert.DoesNotContain("tutorial_pointer", shown);
    Assert.False(Profile().data.has_completed_packs_and_powder_tut);
  }

  [Fact]
  public void ThePacksAndPowderTutorialLeadsThroughBuyingEquippingBurningAndUpgrading() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    BuyThePackInThePacksAndPowderTutorial(game);
    long bought = Profile().data.card_inventory.Single();
    // Equip the bought card, burn the card it replaced, upgrade the deck's three.
    foreach (string step in new[] { "tap card_list_item 14", "hold card_list_item 14", "tap burn_button", "tap burn_button", "hold card_list_item 2", "tap upgrade_button", "tap confirm_button" }) {
      game.Run(step);
      game.Run("wait 2");
    }
    Assert.Contains(bought, Profile().data.deck);
    Assert.Empty(Profile().data.card_inventory);
    Assert.Contains(Profile().data.deck, c => Pretty(c) == "3R_PRIVATE_LONGSHOT_2");
    Assert.True(Profile().data.has_completed_packs_and_powder_tut);
  }

  [Fact]
  public void ThePacksAndPowderTutorialGivesTheCardsBackWhenTheBoughtCardIsOffThePage() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    // A first page full of the lowest card: the bought card sorts onto the second page.
    for (int i = 0; i < 9; i++) {
      Give(28);
    }
    long deck_two = Profile().data.deck.Single(c => Pretty(c).StartsWith("2"));
    BuyThePackInThePacksAndPowderTutorial(game);

    AssertTheCardsAreGivenBack(game);
    game.Run("tap card_list_item 14");
    game.Run("wait 3");
    Assert.DoesNotContain(deck_two, Profile().data.deck);
  }

  [Fact]
  public void ThePacksAndPowderTutorialGivesTheCardsBackWhenTheDecksLongshotIsUpgraded() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    // A player who upgraded the deck's longshot before the lesson that upgrades it.
    Profile().UpgradeCard(Profile().data.deck.Single(c => Pretty(c) == "3R_PRIVATE_LONGSHOT_1"), true);
    Profile().AddGunpowder(-Profile().data.gunpowder);
    BuyThePackInThePacksAndPowderTutorial(game);
    foreach (string step in new[] { "tap card_list_item 14", "hold card_list_item 14", "tap burn_button", "tap burn_button" }) {
      game.Run(step);
      game.Run("wait 2");
    }

    game.Run("wait 2");
    AssertTheCardsAreGivenBack(game);
    Assert.Empty(Profile().data.card_inventory);
  }
}
