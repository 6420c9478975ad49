using System;

///
/// [32 bits]  id
/// [29 bits]  def_id
/// [3  bits]  history
///
[Serializable]
public class CardInstance {
  // this is unique and is used to diff players cards from opponents for animation purposes
  public long id = 0;
  // this points to the card def in the db
  public long def_id = 0;
  /// [1 bit] level_1_upgraded
  /// [1 bit] level_2_upgraded
  /// [1 bit] level_3_upgraded
  public long history = 0;

  public CardInstance() { }

  public CardInstance(long id, long def_id, long history) {
    this.id = id;
    this.def_id = def_id;
    this.history = history;
  }

  /// <summary>
  /// Encoded layout from high bits to low: id in the top 32 bits, def_id in the next 29, history in
  /// the low 3.
  /// </summary>
  public CardInstance(long encoded_instance) {
    this.Decode(encoded_instance);
  }

  public long Encode() {
    long encoded = 0;
    // id is shifted into the upper half, so only its low 32 bits survive.
    encoded = encoded | (this.id << 32);
    // def_id must fit in 29 bits, or it spills into id.
    encoded = encoded | (this.def_id << 3);
    encoded = encoded | this.history;
    return encoded;
  }

  // DO NOT USE, temp backwards compatibility wth existing decks
  public long OldEncode() {
    long encoded = 0;
    encoded = encoded | (this.id << 32);
    encoded = encoded | (this.def_id << 2);
    encoded = encoded | this.history;
    return encoded;
  }

  public void Decode(long encoded_instance) {
    // The arithmetic shift keeps the sign, so an id with bit 31 set comes back negative.
    this.id = encoded_instance >> 32;
    this.def_id = (encoded_instance >> 3) & 0x1fffffff; // 29 bits
    this.history = encoded_instance & 0x7; // 3 bits
  }

  // DO NOT USE, temp backwards compatibility wth existing decks
  public void OldDecode(long encoded_instance) {
    this.id = encoded_instance >> 32;
    this.def_id = (encoded_instance >> 2) & 0x3fffffff; // 30 bits
    this.history = encoded_instance & 0x3; // 2 bits
  }

  /// <summary>
  /// Each set history bit adds the cost of that level's upgrade: all three bits give 5 + 10 + 25 =
  /// 40.
  /// </summary>
  public int GetNumGemsInvested() {
    var num_gems_invested = 0;
    if ((this.history & 0x1) == 0x1) {
      num_gems_invested += CardDataHelpers.LevelToUpgradeCost(1);
    }
    if (((this.history >> 1) & 0x1) == 0x1) {
      num_gems_invested += CardDataHelpers.LevelToUpgradeCost(2);
    }
    if (((this.history >> 2) & 0x1) == 0x1) {
      num_gems_invested += CardDataHelpers.LevelToUpgradeCost(3);
    }
    return num_gems_invested;
  }

  /// <summary>
  /// The burn value returns the gems spent on upgrades plus the rarity base. An uncommon card with
  /// levels 1 and 2 upgraded gives 3 + 15 = 18.
  /// </summary>
  public int GetBurnValue(CardDef def) {
    return this.GetNumGemsInvested() + CardDataHelpers.RarityToBurnValue(def.rarity);
  }
}
