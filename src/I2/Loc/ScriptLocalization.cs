/*
 * Maps each translation term the game uses to a static string property, so a term can be reached
 * as ScriptLocalization.FOG_NAME instead of by passing its text by hand. Every property getter
 * hands its own term string to Get. Get forwards it, with fixed right-to-left and language
 * defaults, to LocalizationManager.GetTranslation, which performs the lookup. The class holds no
 * fields, so nothing here caches a result and nothing here must be set up before a property is
 * read; any such requirement belongs to LocalizationManager. Terms known only at run time, or
 * lookups that need another language or parameters, go through Get directly.
 */
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Static, so it has no instances and every member is reached through the type name. The
    /// compiler checks each property name but not the literal inside its getter: the name and the
    /// literal are two separate copies, and only the literal decides which entry is fetched.
    /// Renaming a property leaves its lookup unchanged. Editing a literal alone changes which text
    /// appears, and no compile error signals it.
    /// </summary>
    public static class ScriptLocalization
    {
        #region Terms

        /// <summary>
        /// Every property in this region has the same shape: a get-only accessor with no backing
        /// field that calls Get with its term and leaves every other argument at its default.
        /// Reading ADVANTAGE_DESCRIPTION twice performs two lookups, and if the language changes
        /// between the reads the two strings can differ. A caller that stores the returned string
        /// keeps the earlier language's text, because C# strings are immutable and the property is
        /// not re-read.
        /// </summary>
        static public string ADVANTAGE_DESCRIPTION   { get { return Get("ADVANTAGE_DESCRIPTION"); } }
        /// <summary>
        /// Card and modifier texts come as NAME and DESCRIPTION pairs that share a prefix, here
        /// ADVANTAGE. The two are independent terms and nothing in this class ties them together
        /// beyond the shared prefix, so adding an entry of this kind means adding both properties
        /// with literals that match the stored terms.
        /// </summary>
        static public string ADVANTAGE_NAME   { get { return Get("ADVANTAGE_NAME"); } }
        /// <summary>
        /// Rank-specific descriptions end in a spelled-out rank word and are listed in alphabetical
        /// order of that word, not card order: ACE, EIGHT, FIVE, FOUR, JACK, KING, NINE, QUEEN,
        /// SEVEN, SIX, TEN, THREE, TWO. This family covers all thirteen words. To pick a rank at
        /// run time, a caller must build the term, for example ALBION_CAVALRY_DESCRIPTION_ followed
        /// by QUEEN, and pass it to Get, since a property cannot be selected by a value.
        /// </summary>
        static public string ALBION_CAVALRY_DESCRIPTION_ACE   { get { return Get("ALBION_CAVALRY_DESCRIPTION_ACE"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_EIGHT   { get { return Get("ALBION_CAVALRY_DESCRIPTION_EIGHT"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_FIVE   { get { return Get("ALBION_CAVALRY_DESCRIPTION_FIVE"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_FOUR   { get { return Get("ALBION_CAVALRY_DESCRIPTION_FOUR"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_JACK   { get { return Get("ALBION_CAVALRY_DESCRIPTION_JACK"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_KING   { get { return Get("ALBION_CAVALRY_DESCRIPTION_KING"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_NINE   { get { return Get("ALBION_CAVALRY_DESCRIPTION_NINE"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_QUEEN   { get { return Get("ALBION_CAVALRY_DESCRIPTION_QUEEN"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_SEVEN   { get { return Get("ALBION_CAVALRY_DESCRIPTION_SEVEN"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_SIX   { get { return Get("ALBION_CAVALRY_DESCRIPTION_SIX"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_TEN   { get { return Get("ALBION_CAVALRY_DESCRIPTION_TEN"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_THREE   { get { return Get("ALBION_CAVALRY_DESCRIPTION_THREE"); } }
        static public string ALBION_CAVALRY_DESCRIPTION_TWO   { get { return Get("ALBION_CAVALRY_DESCRIPTION_TWO"); } }
        /// <summary>
        /// NAME sorts after every DESCRIPTION entry of the same prefix because D precedes N, so in
        /// each family the name closes the block. It is a single term shared by all the rank
        /// descriptions above, with no rank word of its own.
        /// </summary>
        static public string ALBION_CAVALRY_NAME   { get { return Get("ALBION_CAVALRY_NAME"); } }
        /// <summary>
        /// Single-card entries like this one have one unnumbered DESCRIPTION and one NAME. Because
        /// the term carries no rank or number suffix, one string serves wherever this description
        /// is requested.
        /// </summary>
        static public string ALBION_MASTER_SERGEANT_DESCRIPTION   { get { return Get("ALBION_MASTER_SERGEANT_DESCRIPTION"); } }
        static public string ALBION_MASTER_SERGEANT_NAME   { get { return Get("ALBION_MASTER_SERGEANT_NAME"); } }
        static public string ALBION_NAVY_DESCRIPTION   { get { return Get("ALBION_NAVY_DESCRIPTION"); } }
        static public string ALBION_NAVY_NAME   { get { return Get("ALBION_NAVY_NAME"); } }
        /// <summary>
        /// Another rank family with its own prefix. The rank words it supports are exactly those
        /// with a property in this block, so a term composed for Get should use only those words to
        /// reach an entry this class lists.
        /// </summary>
        static public string ALBION_PAGE_DESCRIPTION_ACE   { get { return Get("ALBION_PAGE_DESCRIPTION_ACE"); } }
        static public string ALBION_PAGE_DESCRIPTION_EIGHT   { get { return Get("ALBION_PAGE_DESCRIPTION_EIGHT"); } }
        static public string ALBION_PAGE_DESCRIPTION_FIVE   { get { return Get("ALBION_PAGE_DESCRIPTION_FIVE"); } }
        static public string ALBION_PAGE_DESCRIPTION_FOUR   { get { return Get("ALBION_PAGE_DESCRIPTION_FOUR"); } }
        static public string ALBION_PAGE_DESCRIPTION_JACK   { get { return Get("ALBION_PAGE_DESCRIPTION_JACK"); } }
        static public string ALBION_PAGE_DESCRIPTION_KING   { get { return Get("ALBION_PAGE_DESCRIPTION_KING"); } }
        static public string ALBION_PAGE_DESCRIPTION_NINE   { get { return Get("ALBION_PAGE_DESCRIPTION_NINE"); } }
        static public string ALBION_PAGE_DESCRIPTION_QUEEN   { get { return Get("ALBION_PAGE_DESCRIPTION_QUEEN"); } }
        static public string ALBION_PAGE_DESCRIPTION_SEVEN   { get { return Get("ALBION_PAGE_DESCRIPTION_SEVEN"); } }
        static public string ALBION_PAGE_DESCRIPTION_SIX   { get { return Get("ALBION_PAGE_DESCRIPTION_SIX"); } }
        static public string ALBION_PAGE_DESCRIPTION_TEN   { get { return Get("ALBION_PAGE_DESCRIPTION_TEN"); } }
        static public string ALBION_PAGE_DESCRIPTION_TWO   { get { return Get("ALBION_PAGE_DESCRIPTION_TWO"); } }
        static public string ALBION_PAGE_NAME   { get { return Get("ALBION_PAGE_NAME"); } }
        static public string ALBION_SERGEANT_FIRST_CLASS_DESCRIPTION   { get { return Get("ALBION_SERGEANT_FIRST_CLASS_DESCRIPTION"); } }
        static public string ALBION_SERGEANT_FIRST_CLASS_NAME   { get { return Get("ALBION_SERGEANT_FIRST_CLASS_NAME"); } }
        static public string ALBION_STAFF_SERGEANT_DESCRIPTION   { get { return Get("ALBION_STAFF_SERGEANT_DESCRIPTION"); } }
        static public string ALBION_STAFF_SERGEANT_NAME   { get { return Get("ALBION_STAFF_SERGEANT_NAME"); } }
        /// <summary>
        /// Numbered descriptions end in a digit instead of a rank word. With single digits,
        /// alphabetical and numeric order agree, so _1 precedes _2. A tenth entry, _10, would sort
        /// between _1 and _2 under ordinal comparison, which matters when scanning the list for the
        /// next free number.
        /// </summary>
        static public string ALDERMAN_GAIN_DESCRIPTION_1   { get { return Get("ALDERMAN_GAIN_DESCRIPTION_1"); } }
        static public string ALDERMAN_GAIN_DESCRIPTION_2   { get { return Get("ALDERMAN_GAIN_DESCRIPTION_2"); } }
        static public string ALDERMAN_GAIN_NAME   { get { return Get("ALDERMAN_GAIN_NAME"); } }
        /// <summary>
        /// Resource words such as AMMO, FOOD, GOLD and GUNPOWDER are bare terms with no NAME or
        /// DESCRIPTION suffix. Each is placed by its whole word in the ordering, so they are
        /// scattered through the list rather than grouped.
        /// </summary>
        static public string AMMO   { get { return Get("AMMO"); } }
        /// <summary>
        /// Some multi-word terms are written without separators, as BAITANDSWITCH is here. The
        /// literal is forwarded to GetTranslation unchanged, so BAIT_AND_SWITCH would be a
        /// different key, not another spelling of this one.
        /// </summary>
        static public string BAITANDSWITCH_DESCRIPTION   { get { return Get("BAITANDSWITCH_DESCRIPTION"); } }
        static public string BAITANDSWITCH_NAME   { get { return Get("BAITANDSWITCH_NAME"); } }
        /// <summary>
        /// These tutorial steps are numbered from zero. A caller iterating steps 0 and 1 can form
        /// BATTLEFIELD_CONDS_TUT_ plus the index and call Get; the properties cover exactly those
        /// two indices.
        /// </summary>
        static public string BATTLEFIELD_CONDS_TUT_0   { get { return Get("BATTLEFIELD_CONDS_TUT_0"); } }
        static public string BATTLEFIELD_CONDS_TUT_1   { get { return Get("BATTLEFIELD_CONDS_TUT_1"); } }
        static public string BIBLE_THUMPER_DESCRIPTION_1   { get { return Get("BIBLE_THUMPER_DESCRIPTION_1"); } }
        static public string BIBLE_THUMPER_DESCRIPTION_2   { get { return Get("BIBLE_THUMPER_DESCRIPTION_2"); } }
        static public string BIBLE_THUMPER_NAME   { get { return Get("BIBLE_THUMPER_NAME"); } }
        static public string BRIGHT_DESCRIPTION   { get { return Get("BRIGHT_DESCRIPTION"); } }
        static public string BRIGHT_NAME   { get { return Get("BRIGHT_NAME"); } }
        /// <summary>
        /// Besides the plain DESCRIPTION, this family has a COLOR_SINGULAR variant. Get takes no
        /// count or color argument, so whoever chooses between the plain text and the
        /// COLOR_SINGULAR text must pick the term itself; the lookup never switches between them.
        /// </summary>
        static public string BULLY_COLOR_SINGULAR_DESCRIPTION   { get { return Get("BULLY_COLOR_SINGULAR_DESCRIPTION"); } }
        static public string BULLY_DESCRIPTION   { get { return Get("BULLY_DESCRIPTION"); } }
        static public string BULLY_NAME   { get { return Get("BULLY_NAME"); } }
        /// <summary>
        /// Texts for one dialog share a prefix and differ only in the last word, BUTTON versus
        /// HEADING. BUTTON sorts first, so the file order of these two says nothing about their
        /// order on screen.
        /// </summary>
        static public string BURN_CONFIRMATION_DIALOG_BUTTON   { get { return Get("BURN_CONFIRMATION_DIALOG_BUTTON"); } }
        static public string BURN_CONFIRMATION_DIALOG_HEADING   { get { return Get("BURN_CONFIRMATION_DIALOG_HEADING"); } }
        static public string CANNONIER_5_FINGERS_DESCRIPTION_1   { get { return Get("CANNONIER_5_FINGERS_DESCRIPTION_1"); } }
        static public string CANNONIER_5_FINGERS_DESCRIPTION_2   { get { return Get("CANNONIER_5_FINGERS_DESCRIPTION_2"); } }
        static public string CANNONIER_5_FINGERS_DESCRIPTION_3   { get { return Get("CANNONIER_5_FINGERS_DESCRIPTION_3"); } }
        static public string CANNONIER_5_FINGERS_NAME   { get { return Get("CANNONIER_5_FINGERS_NAME"); } }
        /// <summary>
        /// CARD_DETAILS holds three rarity words and LEVEL. Alphabetically they run COMMON, LEVEL,
        /// RARE, UNCOMMON, so the rarities are not in ascending order and LEVEL sits between them.
        /// Any mapping from a rarity value to one of these properties has to be written by the
        /// caller.
        /// </summary>
        static public string CARD_DETAILS_COMMON   { get { return Get("CARD_DETAILS_COMMON"); } }
        static public string CARD_DETAILS_LEVEL   { get { return Get("CARD_DETAILS_LEVEL"); } }
        static public string CARD_DETAILS_RARE   { get { return Get("CARD_DETAILS_RARE"); } }
        static public string CARD_DETAILS_UNCOMMON   { get { return Get("CARD_DETAILS_UNCOMMON"); } }
        static public string COERCE_COLOR_SINGULAR_DESCRIPTION   { get { return Get("COERCE_COLOR_SINGULAR_DESCRIPTION"); } }
        static public string COERCE_DESCRIPTION   { get { return Get("COERCE_DESCRIPTION"); } }
        static public string COERCE_NAME   { get { return Get("COERCE_NAME"); } }
        /// <summary>
        /// Only two color terms exist here, BLUE and RED. A term built as COLOR_ plus any other
        /// word would name an entry this class does not list.
        /// </summary>
        static public string COLOR_BLUE   { get { return Get("COLOR_BLUE"); } }
        static public string COLOR_RED   { get { return Get("COLOR_RED"); } }
        static public string COMBAT_MEDIC_BUSH_DESCRIPTION_1   { get { return Get("COMBAT_MEDIC_BUSH_DESCRIPTION_1"); } }
        static public string COMBAT_MEDIC_BUSH_DESCRIPTION_2   { get { return Get("COMBAT_MEDIC_BUSH_DESCRIPTION_2"); } }
        static public string COMBAT_MEDIC_BUSH_DESCRIPTION_3   { get { return Get("COMBAT_MEDIC_BUSH_DESCRIPTION_3"); } }
        static public string COMBAT_MEDIC_BUSH_NAME   { get { return Get("COMBAT_MEDIC_BUSH_NAME"); } }
        static public string COMMANDER_HILL_DESCRIPTION   { get { return Get("COMMANDER_HILL_DESCRIPTION"); } }
        static public string COMMANDER_HILL_NAME   { get { return Get("COMMANDER_HILL_NAME"); } }
        static public string COMMANDO_CALHOUN_DESCRIPTION   { get { return Get("COMMANDO_CALHOUN_DESCRIPTION"); } }
        static public string COMMANDO_CALHOUN_NAME   { get { return Get("COMMANDO_CALHOUN_NAME"); } }
        static public string COMMODORE_HULL_DESCRIPTION   { get { return Get("COMMODORE_HULL_DESCRIPTION"); } }
        static public string COMMODORE_HULL_NAME   { get { return Get("COMMODORE_HULL_NAME"); } }
        static public string CONFIRM_BUTTON   { get { return Get("CONFIRM_BUTTON"); } }
        static public string CORPORAL_BLACKHAND_DESCRIPTION_1   { get { return Get("CORPORAL_BLACKHAND_DESCRIPTION_1"); } }
        static public string CORPORAL_BLACKHAND_DESCRIPTION_2   { get { return Get("CORPORAL_BLACKHAND_DESCRIPTION_2"); } }
        static public string CORPORAL_BLACKHAND_DESCRIPTION_3   { get { return Get("CORPORAL_BLACKHAND_DESCRIPTION_3"); } }
        static public string CORPORAL_BLACKHAND_DESCRIPTION_4   { get { return Get("CORPORAL_BLACKHAND_DESCRIPTION_4"); } }
        static public string CORPORAL_BLACKHAND_NAME   { get { return Get("CORPORAL_BLACKHAND_NAME"); } }
        /// <summary>
        /// CURRENT_FLAG and CURRENT_LANGUAGE are ordinary terms resolved through the same Get call.
        /// Each language holds its own entry for a term, so reading them after a language switch
        /// gives the newly active language's entry, not a value stored in this class.
        /// </summary>
        static public string CURRENT_FLAG   { get { return Get("CURRENT_FLAG"); } }
        static public string CURRENT_LANGUAGE   { get { return Get("CURRENT_LANGUAGE"); } }
        static public string DARKNESS_DESCRIPTION   { get { return Get("DARKNESS_DESCRIPTION"); } }
        static public string DARKNESS_NAME   { get { return Get("DARKNESS_NAME"); } }
        static public string DECOMMISSION_BUTTON   { get { return Get("DECOMMISSION_BUTTON"); } }
        static public string DEJAVU_DESCRIPTION   { get { return Get("DEJAVU_DESCRIPTION"); } }
        static public string DEJAVU_NAME   { get { return Get("DEJAVU_NAME"); } }
        /// <summary>
        /// Credit lines are looked up with FixForRTL left true like every other term, so in a
        /// right-to-left language they receive the same correction as gameplay text.
        /// </summary>
        static public string DESIGN_AND_PUBLISH_CREDIT   { get { return Get("DESIGN_AND_PUBLISH_CREDIT"); } }
        static public string DEVELOP_CREDIT   { get { return Get("DEVELOP_CREDIT"); } }
        static public string DISENCHANT_DESCRIPTION   { get { return Get("DISENCHANT_DESCRIPTION"); } }
        static public string DISENCHANT_NAME   { get { return Get("DISENCHANT_NAME"); } }
        /// <summary>
        /// This family has a NAME and a RANK_PLURAL_DESCRIPTION but no plain DESCRIPTION property,
        /// so the plural-rank text is the only description this class exposes for it.
        /// </summary>
        static public string DOMINANT_NAME   { get { return Get("DOMINANT_NAME"); } }
        static public string DOMINANT_RANK_PLURAL_DESCRIPTION   { get { return Get("DOMINANT_RANK_PLURAL_DESCRIPTION"); } }
        static public string DRAIN_DESCRIPTION   { get { return Get("DRAIN_DESCRIPTION"); } }
        static public string DRAIN_NAME   { get { return Get("DRAIN_NAME"); } }
        /// <summary>
        /// ENSIGN_HULL and COMMODORE_HULL share a word but are unrelated prefixes in the lookup.
        /// Each has its own NAME and DESCRIPTION, and alphabetical order places them far apart.
        /// </summary>
        static public string ENSIGN_HULL_DESCRIPTION   { get { return Get("ENSIGN_HULL_DESCRIPTION"); } }
        static public string ENSIGN_HULL_NAME   { get { return Get("ENSIGN_HULL_NAME"); } }
        /// <summary>
        /// Error texts, like every property, are fetched with applyParameters false, so a
        /// translation comes back without parameter substitution. Showing a message with inserted
        /// values needs a Get call with applyParameters true, plus a localParametersRoot when the
        /// values come from a scene object.
        /// </summary>
        static public string ERROR_CONNECTION_FAILURE   { get { return Get("ERROR_CONNECTION_FAILURE"); } }
        static public string ERROR_NOT_LOGGED_IN   { get { return Get("ERROR_NOT_LOGGED_IN"); } }
        static public string ERROR_PURCHASE_FAILURE   { get { return Get("ERROR_PURCHASE_FAILURE"); } }
        static public string ERROR_SOCIAL_LOGIN   { get { return Get("ERROR_SOCIAL_LOGIN"); } }
        static public string ERROR_UNKNOWN   { get { return Get("ERROR_UNKNOWN"); } }
        static public string ERROR_VERSION_MISMATCH   { get { return Get("ERROR_VERSION_MISMATCH"); } }
        static public string FACTORY_OWNER_HAEBNER_DESCRIPTION_1   { get { return Get("FACTORY_OWNER_HAEBNER_DESCRIPTION_1"); } }
        static public string FACTORY_OWNER_HAEBNER_DESCRIPTION_2   { get { return Get("FACTORY_OWNER_HAEBNER_DESCRIPTION_2"); } }
        static public string FACTORY_OWNER_HAEBNER_DESCRIPTION_3   { get { return Get("FACTORY_OWNER_HAEBNER_DESCRIPTION_3"); } }
        static public string FACTORY_OWNER_HAEBNER_NAME   { get { return Get("FACTORY_OWNER_HAEBNER_NAME"); } }
        static public string FARMER_DESCRIPTION_1   { get { return Get("FARMER_DESCRIPTION_1"); } }
        static public string FARMER_DESCRIPTION_2   { get { return Get("FARMER_DESCRIPTION_2"); } }
        static public string FARMER_NAME   { get { return Get("FARMER_NAME"); } }
        static public string FIGHT_BUTTON   { get { return Get("FIGHT_BUTTON"); } }
        /// <summary>
        /// The first-gameplay tutorial terms carry descriptive suffixes instead of step numbers,
        /// and the file lists them alphabetically. Their order here, from CARD_INFO to WAR_1,
        /// therefore says nothing about the order in which they are shown; whichever code reads
        /// them decides that order.
        /// </summary>
        static public string FIRST_GAMEPLAY_TUT_CARD_INFO   { get { return Get("FIRST_GAMEPLAY_TUT_CARD_INFO"); } }
        static public string FIRST_GAMEPLAY_TUT_CLASH   { get { return Get("FIRST_GAMEPLAY_TUT_CLASH"); } }
        static public string FIRST_GAMEPLAY_TUT_CLASH_EXPLAIN   { get { return Get("FIRST_GAMEPLAY_TUT_CLASH_EXPLAIN"); } }
        static public string FIRST_GAMEPLAY_TUT_CLASH_WIN   { get { return Get("FIRST_GAMEPLAY_TUT_CLASH_WIN"); } }
        static public string FIRST_GAMEPLAY_TUT_DECK_COMP   { get { return Get("FIRST_GAMEPLAY_TUT_DECK_COMP"); } }
        static public string FIRST_GAMEPLAY_TUT_DEFEAT_MCNALLY   { get { return Get("FIRST_GAMEPLAY_TUT_DEFEAT_MCNALLY"); } }
        static public string FIRST_GAMEPLAY_TUT_DICE   { get { return Get("FIRST_GAMEPLAY_TUT_DICE"); } }
        static public string FIRST_GAMEPLAY_TUT_DISCARD   { get { return Get("FIRST_GAMEPLAY_TUT_DISCARD"); } }
        /// <summary>
        /// FIRST_GAMEPLAY_TUT_DISCARD, _DISCARD_0 and _DISCARD_1 are three distinct terms. The
        /// unnumbered one is not an alias for _0, so a caller composing DISCARD_ plus an index
        /// reaches only the numbered pair.
        /// </summary>
        static public string FIRST_GAMEPLAY_TUT_DISCARD_0   { get { return Get("FIRST_GAMEPLAY_TUT_DISCARD_0"); } }
        static public string FIRST_GAMEPLAY_TUT_DISCARD_1   { get { return Get("FIRST_GAMEPLAY_TUT_DISCARD_1"); } }
        static public string FIRST_GAMEPLAY_TUT_DRAW   { get { return Get("FIRST_GAMEPLAY_TUT_DRAW"); } }
        static public string FIRST_GAMEPLAY_TUT_GRAVEYARD   { get { return Get("FIRST_GAMEPLAY_TUT_GRAVEYARD"); } }
        static public string FIRST_GAMEPLAY_TUT_HUD_DECKS   { get { return Get("FIRST_GAMEPLAY_TUT_HUD_DECKS"); } }
        static public string FIRST_GAMEPLAY_TUT_HUD_GRAVEYARDS   { get { return Get("FIRST_GAMEPLAY_TUT_HUD_GRAVEYARDS"); } }
        static public string FIRST_GAMEPLAY_TUT_HUD_SCORES   { get { return Get("FIRST_GAMEPLAY_TUT_HUD_SCORES"); } }
        static public string FIRST_GAMEPLAY_TUT_INFO_MODULE   { get { return Get("FIRST_GAMEPLAY_TUT_INFO_MODULE"); } }
        static public string FIRST_GAMEPLAY_TUT_KEEP_PLAYING   { get { return Get("FIRST_GAMEPLAY_TUT_KEEP_PLAYING"); } }
        static public string FIRST_GAMEPLAY_TUT_MAP   { get { return Get("FIRST_GAMEPLAY_TUT_MAP"); } }
        static public string FIRST_GAMEPLAY_TUT_OPPONENT_OPEN_ROUND   { get { return Get("FIRST_GAMEPLAY_TUT_OPPONENT_OPEN_ROUND"); } }
        static public string FIRST_GAMEPLAY_TUT_OPPONENT_PLAY   { get { return Get("FIRST_GAMEPLAY_TUT_OPPONENT_PLAY"); } }
        static public string FIRST_GAMEPLAY_TUT_PLAY_CARD   { get { return Get("FIRST_GAMEPLAY_TUT_PLAY_CARD"); } }
        /// <summary>
        /// ROUNDS comes before ROUND_OPENER because the ordering is ordinal: S (0x53) is lower than
        /// the underscore (0x5F). The same rule places every letter before an underscore throughout
        /// the list.
        /// </summary>
        static public string FIRST_GAMEPLAY_TUT_ROUNDS   { get { return Get("FIRST_GAMEPLAY_TUT_ROUNDS"); } }
        static public string FIRST_GAMEPLAY_TUT_ROUND_OPENER   { get { return Get("FIRST_GAMEPLAY_TUT_ROUND_OPENER"); } }
        static public string FIRST_GAMEPLAY_TUT_TIMER   { get { return Get("FIRST_GAMEPLAY_TUT_TIMER"); } }
        /// <summary>
        /// WAR, WAR_0 and WAR_1 follow the same pattern as the DISCARD terms: three separate
        /// entries, and the unnumbered one stands on its own.
        /// </summary>
        static public string FIRST_GAMEPLAY_TUT_WAR   { get { return Get("FIRST_GAMEPLAY_TUT_WAR"); } }
        static public string FIRST_GAMEPLAY_TUT_WAR_0   { get { return Get("FIRST_GAMEPLAY_TUT_WAR_0"); } }
        static public string FIRST_GAMEPLAY_TUT_WAR_1   { get { return Get("FIRST_GAMEPLAY_TUT_WAR_1"); } }
        /// <summary>
        /// Short prefixes like FOG pair a NAME and a DESCRIPTION exactly like the card families.
        /// The class does not distinguish kinds of entries, so a term's category is visible only
        /// from its prefix.
        /// </summary>
        static public string FOG_DESCRIPTION   { get { return Get("FOG_DESCRIPTION"); } }
        static public string FOG_NAME   { get { return Get("FOG_NAME"); } }
        static public string FOOD   { get { return Get("FOOD"); } }
        static public string FORCE_DESCRIPTION   { get { return Get("FORCE_DESCRIPTION"); } }
        static public string FORCE_NAME   { get { return Get("FORCE_NAME"); } }
        static public string FUSE_CARSON_DESCRIPTION   { get { return Get("FUSE_CARSON_DESCRIPTION"); } }
        static public string FUSE_CARSON_NAME   { get { return Get("FUSE_CARSON_NAME"); } }
        static public string GOLD   { get { return Get("GOLD"); } }
        static public string GRAVEDIGGER_GRADY_DESCRIPTION_1   { get { return Get("GRAVEDIGGER_GRADY_DESCRIPTION_1"); } }
        static public string GRAVEDIGGER_GRADY_DESCRIPTION_2   { get { return Get("GRAVEDIGGER_GRADY_DESCRIPTION_2"); } }
        static public string GRAVEDIGGER_GRADY_NAME   { get { return Get("GRAVEDIGGER_GRADY_NAME"); } }
        static public string GUNPOWDER   { get { return Get("GUNPOWDER"); } }
        /// <summary>
        /// This prefix has an unnumbered DESCRIPTION as well as numbered _1 and _2, three separate
        /// terms. The unnumbered one sorts first because a string that is a prefix of another comes
        /// before it under ordinal comparison.
        /// </summary>
        static public string HORSEMAN_CARSON_DESCRIPTION   { get { return Get("HORSEMAN_CARSON_DESCRIPTION"); } }
        static public string HORSEMAN_CARSON_DESCRIPTION_1   { get { return Get("HORSEMAN_CARSON_DESCRIPTION_1"); } }
        static public string HORSEMAN_CARSON_DESCRIPTION_2   { get { return Get("HORSEMAN_CARSON_DESCRIPTION_2"); } }
        static public string HORSEMAN_CARSON_NAME   { get { return Get("HORSEMAN_CARSON_NAME"); } }
        /// <summary>
        /// The intro sequence uses indices 0 to 4, five terms. A loop over 0 through 4 that builds
        /// INTRO_ plus the index and calls Get reaches exactly these entries; index 5 names no
        /// property in this class.
        /// </summary>
        static public string INTRO_0   { get { return Get("INTRO_0"); } }
        static public string INTRO_1   { get { return Get("INTRO_1"); } }
        static public string INTRO_2   { get { return Get("INTRO_2"); } }
        static public string INTRO_3   { get { return Get("INTRO_3"); } }
        static public string INTRO_4   { get { return Get("INTRO_4"); } }
        static public string LANDLORD_WALLACE_DESCRIPTION_1   { get { return Get("LANDLORD_WALLACE_DESCRIPTION_1"); } }
        static public string LANDLORD_WALLACE_DESCRIPTION_2   { get { return Get("LANDLORD_WALLACE_DESCRIPTION_2"); } }
        static public string LANDLORD_WALLACE_DESCRIPTION_3   { get { return Get("LANDLORD_WALLACE_DESCRIPTION_3"); } }
        static public string LANDLORD_WALLACE_NAME   { get { return Get("LANDLORD_WALLACE_NAME"); } }
        /// <summary>
        /// Button labels end in _BUTTON (CONFIRM, DECOMMISSION, FIGHT, LEADERBOARDS), so they are
        /// spread through the list by their first word. Searching for the _BUTTON suffix finds them
        /// together.
        /// </summary>
        static public string LEADERBOARDS_BUTTON   { get { return Get("LEADERBOARDS_BUTTON"); } }
        /// <summary>
        /// This family covers the numbered ranks two through ten only: nine rank words and no ACE,
        /// JACK, QUEEN or KING. Alphabetically they run EIGHT, FIVE, FOUR, NINE, SEVEN, SIX, TEN,
        /// THREE, TWO.
        /// </summary>
        static public string LEES_RATS_DESCRIPTION_EIGHT   { get { return Get("LEES_RATS_DESCRIPTION_EIGHT"); } }
        static public string LEES_RATS_DESCRIPTION_FIVE   { get { return Get("LEES_RATS_DESCRIPTION_FIVE"); } }
        static public string LEES_RATS_DESCRIPTION_FOUR   { get { return Get("LEES_RATS_DESCRIPTION_FOUR"); } }
        static public string LEES_RATS_DESCRIPTION_NINE   { get { return Get("LEES_RATS_DESCRIPTION_NINE"); } }
        static public string LEES_RATS_DESCRIPTION_SEVEN   { get { return Get("LEES_RATS_DESCRIPTION_SEVEN"); } }
        static public string LEES_RATS_DESCRIPTION_SIX   { get { return Get("LEES_RATS_DESCRIPTION_SIX"); } }
        static public string LEES_RATS_DESCRIPTION_TEN   { get { return Get("LEES_RATS_DESCRIPTION_TEN"); } }
        static public string LEES_RATS_DESCRIPTION_THREE   { get { return Get("LEES_RATS_DESCRIPTION_THREE"); } }
        static public string LEES_RATS_DESCRIPTION_TWO   { get { return Get("LEES_RATS_DESCRIPTION_TWO"); } }
        static public string LEES_RATS_NAME   { get { return Get("LEES_RATS_NAME"); } }
        static public string LIEUTENANT_STERLING_DESCRIPTION   { get { return Get("LIEUTENANT_STERLING_DESCRIPTION"); } }
        static public string LIEUTENANT_STERLING_NAME   { get { return Get("LIEUTENANT_STERLING_NAME"); } }
        static public string LT_COMMANDER_JONES_DESCRIPTION   { get { return Get("LT_COMMANDER_JONES_DESCRIPTION"); } }
        static public string LT_COMMANDER_JONES_NAME   { get { return Get("LT_COMMANDER_JONES_NAME"); } }
        /// <summary>
        /// Campaign terms form a grid: maps MAP0 to MAP8 and battles BATTLE0 to BATTLE4, each with
        /// four terms, giving 9 × 5 × 4 = 180 properties. For map 3, battle 2 and the pre-battle
        /// text, the term is MAP3_BATTLE2_PRE_BATTLE_DIALOGUE. A caller holding the two indices as
        /// integers must build that string and call Get, because each property fixes both numbers
        /// in its name.
        /// </summary>
        static public string MAP0_BATTLE0_DESCRIPTION   { get { return Get("MAP0_BATTLE0_DESCRIPTION"); } }
        /// <summary>
        /// The four suffixes of each battle sort as DESCRIPTION, POST_BATTLE_LOSE_DIALOGUE,
        /// POST_BATTLE_WIN_DIALOGUE, PRE_BATTLE_DIALOGUE, since O precedes R in POST versus PRE and
        /// L precedes W. Their file order reflects spelling only.
        /// </summary>
        static public string MAP0_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP0_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        /// <summary>
        /// Losing and winning texts are separate terms. The lookup takes no outcome argument, so
        /// the caller makes the choice between them.
        /// </summary>
        static public string MAP0_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP0_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP0_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP0_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP0_BATTLE1_DESCRIPTION   { get { return Get("MAP0_BATTLE1_DESCRIPTION"); } }
        static public string MAP0_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP0_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP0_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP0_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP0_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP0_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP0_BATTLE2_DESCRIPTION   { get { return Get("MAP0_BATTLE2_DESCRIPTION"); } }
        static public string MAP0_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP0_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP0_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP0_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP0_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP0_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP0_BATTLE3_DESCRIPTION   { get { return Get("MAP0_BATTLE3_DESCRIPTION"); } }
        static public string MAP0_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP0_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP0_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP0_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP0_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP0_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP0_BATTLE4_DESCRIPTION   { get { return Get("MAP0_BATTLE4_DESCRIPTION"); } }
        static public string MAP0_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP0_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP0_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP0_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP0_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP0_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        /// <summary>
        /// Each map block runs from BATTLE0 to BATTLE4 before the next map starts. Single-digit
        /// numbers keep alphabetical and numeric order the same, so MAP1 follows MAP0 directly. A
        /// MAP10 term would sort between MAP1 and MAP2 under ordinal comparison.
        /// </summary>
        static public string MAP1_BATTLE0_DESCRIPTION   { get { return Get("MAP1_BATTLE0_DESCRIPTION"); } }
        static public string MAP1_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP1_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP1_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP1_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP1_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP1_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP1_BATTLE1_DESCRIPTION   { get { return Get("MAP1_BATTLE1_DESCRIPTION"); } }
        static public string MAP1_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP1_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP1_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP1_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP1_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP1_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP1_BATTLE2_DESCRIPTION   { get { return Get("MAP1_BATTLE2_DESCRIPTION"); } }
        static public string MAP1_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP1_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP1_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP1_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP1_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP1_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP1_BATTLE3_DESCRIPTION   { get { return Get("MAP1_BATTLE3_DESCRIPTION"); } }
        static public string MAP1_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP1_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP1_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP1_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP1_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP1_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP1_BATTLE4_DESCRIPTION   { get { return Get("MAP1_BATTLE4_DESCRIPTION"); } }
        static public string MAP1_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP1_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP1_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP1_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP1_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP1_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        /// <summary>
        /// Map and battle indices in these terms are zero-based. A count that starts at one, such
        /// as map 3 battle 1, corresponds to MAP2_BATTLE0 here.
        /// </summary>
        static public string MAP2_BATTLE0_DESCRIPTION   { get { return Get("MAP2_BATTLE0_DESCRIPTION"); } }
        static public string MAP2_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP2_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP2_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP2_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP2_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP2_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP2_BATTLE1_DESCRIPTION   { get { return Get("MAP2_BATTLE1_DESCRIPTION"); } }
        static public string MAP2_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP2_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP2_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP2_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP2_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP2_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP2_BATTLE2_DESCRIPTION   { get { return Get("MAP2_BATTLE2_DESCRIPTION"); } }
        static public string MAP2_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP2_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP2_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP2_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP2_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP2_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP2_BATTLE3_DESCRIPTION   { get { return Get("MAP2_BATTLE3_DESCRIPTION"); } }
        static public string MAP2_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP2_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP2_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP2_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP2_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP2_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP2_BATTLE4_DESCRIPTION   { get { return Get("MAP2_BATTLE4_DESCRIPTION"); } }
        static public string MAP2_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP2_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP2_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP2_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP2_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP2_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP3_BATTLE0_DESCRIPTION   { get { return Get("MAP3_BATTLE0_DESCRIPTION"); } }
        static public string MAP3_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP3_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP3_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP3_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP3_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP3_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP3_BATTLE1_DESCRIPTION   { get { return Get("MAP3_BATTLE1_DESCRIPTION"); } }
        static public string MAP3_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP3_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP3_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP3_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP3_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP3_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP3_BATTLE2_DESCRIPTION   { get { return Get("MAP3_BATTLE2_DESCRIPTION"); } }
        static public string MAP3_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP3_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP3_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP3_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP3_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP3_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP3_BATTLE3_DESCRIPTION   { get { return Get("MAP3_BATTLE3_DESCRIPTION"); } }
        static public string MAP3_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP3_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP3_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP3_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP3_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP3_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP3_BATTLE4_DESCRIPTION   { get { return Get("MAP3_BATTLE4_DESCRIPTION"); } }
        static public string MAP3_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP3_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP3_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP3_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP3_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP3_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        /// <summary>
        /// Nothing in the class checks that the grid is complete; each of the 180 entries is an
        /// independent literal. Changing the pattern for one map means editing four properties per
        /// battle, twenty per map.
        /// </summary>
        static public string MAP4_BATTLE0_DESCRIPTION   { get { return Get("MAP4_BATTLE0_DESCRIPTION"); } }
        static public string MAP4_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP4_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP4_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP4_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP4_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP4_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP4_BATTLE1_DESCRIPTION   { get { return Get("MAP4_BATTLE1_DESCRIPTION"); } }
        static public string MAP4_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP4_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP4_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP4_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP4_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP4_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP4_BATTLE2_DESCRIPTION   { get { return Get("MAP4_BATTLE2_DESCRIPTION"); } }
        static public string MAP4_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP4_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP4_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP4_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP4_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP4_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP4_BATTLE3_DESCRIPTION   { get { return Get("MAP4_BATTLE3_DESCRIPTION"); } }
        static public string MAP4_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP4_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP4_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP4_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP4_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP4_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP4_BATTLE4_DESCRIPTION   { get { return Get("MAP4_BATTLE4_DESCRIPTION"); } }
        static public string MAP4_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP4_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP4_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP4_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP4_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP4_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP5_BATTLE0_DESCRIPTION   { get { return Get("MAP5_BATTLE0_DESCRIPTION"); } }
        static public string MAP5_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP5_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP5_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP5_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP5_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP5_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP5_BATTLE1_DESCRIPTION   { get { return Get("MAP5_BATTLE1_DESCRIPTION"); } }
        static public string MAP5_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP5_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP5_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP5_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP5_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP5_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP5_BATTLE2_DESCRIPTION   { get { return Get("MAP5_BATTLE2_DESCRIPTION"); } }
        static public string MAP5_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP5_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP5_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP5_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP5_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP5_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP5_BATTLE3_DESCRIPTION   { get { return Get("MAP5_BATTLE3_DESCRIPTION"); } }
        static public string MAP5_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP5_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP5_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP5_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP5_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP5_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP5_BATTLE4_DESCRIPTION   { get { return Get("MAP5_BATTLE4_DESCRIPTION"); } }
        static public string MAP5_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP5_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP5_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP5_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP5_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP5_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP6_BATTLE0_DESCRIPTION   { get { return Get("MAP6_BATTLE0_DESCRIPTION"); } }
        static public string MAP6_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP6_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP6_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP6_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP6_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP6_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP6_BATTLE1_DESCRIPTION   { get { return Get("MAP6_BATTLE1_DESCRIPTION"); } }
        static public string MAP6_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP6_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP6_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP6_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP6_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP6_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP6_BATTLE2_DESCRIPTION   { get { return Get("MAP6_BATTLE2_DESCRIPTION"); } }
        static public string MAP6_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP6_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP6_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP6_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP6_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP6_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP6_BATTLE3_DESCRIPTION   { get { return Get("MAP6_BATTLE3_DESCRIPTION"); } }
        static public string MAP6_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP6_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP6_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP6_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP6_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP6_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP6_BATTLE4_DESCRIPTION   { get { return Get("MAP6_BATTLE4_DESCRIPTION"); } }
        static public string MAP6_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP6_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP6_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP6_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP6_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP6_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP7_BATTLE0_DESCRIPTION   { get { return Get("MAP7_BATTLE0_DESCRIPTION"); } }
        static public string MAP7_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP7_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP7_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP7_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP7_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP7_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP7_BATTLE1_DESCRIPTION   { get { return Get("MAP7_BATTLE1_DESCRIPTION"); } }
        static public string MAP7_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP7_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP7_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP7_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP7_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP7_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP7_BATTLE2_DESCRIPTION   { get { return Get("MAP7_BATTLE2_DESCRIPTION"); } }
        static public string MAP7_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP7_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP7_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP7_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP7_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP7_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP7_BATTLE3_DESCRIPTION   { get { return Get("MAP7_BATTLE3_DESCRIPTION"); } }
        static public string MAP7_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP7_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP7_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP7_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP7_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP7_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP7_BATTLE4_DESCRIPTION   { get { return Get("MAP7_BATTLE4_DESCRIPTION"); } }
        static public string MAP7_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP7_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP7_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP7_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP7_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP7_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        /// <summary>
        /// MAP8 is the highest map index with properties, and its BATTLE4 entries end the campaign
        /// grid. A composed MAP9 term reaches no entry this class lists.
        /// </summary>
        static public string MAP8_BATTLE0_DESCRIPTION   { get { return Get("MAP8_BATTLE0_DESCRIPTION"); } }
        static public string MAP8_BATTLE0_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP8_BATTLE0_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP8_BATTLE0_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP8_BATTLE0_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP8_BATTLE0_PRE_BATTLE_DIALOGUE   { get { return Get("MAP8_BATTLE0_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP8_BATTLE1_DESCRIPTION   { get { return Get("MAP8_BATTLE1_DESCRIPTION"); } }
        static public string MAP8_BATTLE1_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP8_BATTLE1_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP8_BATTLE1_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP8_BATTLE1_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP8_BATTLE1_PRE_BATTLE_DIALOGUE   { get { return Get("MAP8_BATTLE1_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP8_BATTLE2_DESCRIPTION   { get { return Get("MAP8_BATTLE2_DESCRIPTION"); } }
        static public string MAP8_BATTLE2_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP8_BATTLE2_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP8_BATTLE2_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP8_BATTLE2_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP8_BATTLE2_PRE_BATTLE_DIALOGUE   { get { return Get("MAP8_BATTLE2_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP8_BATTLE3_DESCRIPTION   { get { return Get("MAP8_BATTLE3_DESCRIPTION"); } }
        static public string MAP8_BATTLE3_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP8_BATTLE3_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP8_BATTLE3_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP8_BATTLE3_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP8_BATTLE3_PRE_BATTLE_DIALOGUE   { get { return Get("MAP8_BATTLE3_PRE_BATTLE_DIALOGUE"); } }
        static public string MAP8_BATTLE4_DESCRIPTION   { get { return Get("MAP8_BATTLE4_DESCRIPTION"); } }
        static public string MAP8_BATTLE4_POST_BATTLE_LOSE_DIALOGUE   { get { return Get("MAP8_BATTLE4_POST_BATTLE_LOSE_DIALOGUE"); } }
        static public string MAP8_BATTLE4_POST_BATTLE_WIN_DIALOGUE   { get { return Get("MAP8_BATTLE4_POST_BATTLE_WIN_DIALOGUE"); } }
        static public string MAP8_BATTLE4_PRE_BATTLE_DIALOGUE   { get { return Get("MAP8_BATTLE4_PRE_BATTLE_DIALOGUE"); } }
        static public string MARSHALL_COGBURN_DESCRIPTION_1   { get { return Get("MARSHALL_COGBURN_DESCRIPTION_1"); } }
        static public string MARSHALL_COGBURN_DESCRIPTION_2   { get { return Get("MARSHALL_COGBURN_DESCRIPTION_2"); } }
        static public string MARSHALL_COGBURN_DESCRIPTION_3   { get { return Get("MARSHALL_COGBURN_DESCRIPTION_3"); } }
        static public string MARSHALL_COGBURN_NAME   { get { return Get("MARSHALL_COGBURN_NAME"); } }
        /// <summary>
        /// Numbered descriptions here run from _1 to _4. The count differs per prefix, from two for
        /// some to four for others, so a caller iterating them must know each prefix's upper bound;
        /// this class records it only as the set of properties that exist.
        /// </summary>
        static public string MASTER_HORSEMAN_JOSEFA_DESCRIPTION_1   { get { return Get("MASTER_HORSEMAN_JOSEFA_DESCRIPTION_1"); } }
        static public string MASTER_HORSEMAN_JOSEFA_DESCRIPTION_2   { get { return Get("MASTER_HORSEMAN_JOSEFA_DESCRIPTION_2"); } }
        static public string MASTER_HORSEMAN_JOSEFA_DESCRIPTION_3   { get { return Get("MASTER_HORSEMAN_JOSEFA_DESCRIPTION_3"); } }
        static public string MASTER_HORSEMAN_JOSEFA_DESCRIPTION_4   { get { return Get("MASTER_HORSEMAN_JOSEFA_DESCRIPTION_4"); } }
        static public string MASTER_HORSEMAN_JOSEFA_NAME   { get { return Get("MASTER_HORSEMAN_JOSEFA_NAME"); } }
        static public string MASTER_SERGEANT_MCNALLY_DESCRIPTION   { get { return Get("MASTER_SERGEANT_MCNALLY_DESCRIPTION"); } }
        static public string MASTER_SERGEANT_MCNALLY_NAME   { get { return Get("MASTER_SERGEANT_MCNALLY_NAME"); } }
        static public string MASTER_STALKER_RS_DESCRIPTION_1   { get { return Get("MASTER_STALKER_RS_DESCRIPTION_1"); } }
        static public string MASTER_STALKER_RS_DESCRIPTION_2   { get { return Get("MASTER_STALKER_RS_DESCRIPTION_2"); } }
        static public string MASTER_STALKER_RS_DESCRIPTION_3   { get { return Get("MASTER_STALKER_RS_DESCRIPTION_3"); } }
        static public string MASTER_STALKER_RS_DESCRIPTION_4   { get { return Get("MASTER_STALKER_RS_DESCRIPTION_4"); } }
        static public string MASTER_STALKER_RS_NAME   { get { return Get("MASTER_STALKER_RS_NAME"); } }
        /// <summary>
        /// Another two-to-ten rank family with nine words. Families with and without court ranks
        /// coexist, so the presence of _ACE or _JACK cannot be assumed from the naming pattern
        /// alone.
        /// </summary>
        static public string MCNALLYS_GRUNT_DESCRIPTION_EIGHT   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_EIGHT"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_FIVE   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_FIVE"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_FOUR   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_FOUR"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_NINE   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_NINE"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_SEVEN   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_SEVEN"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_SIX   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_SIX"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_TEN   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_TEN"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_THREE   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_THREE"); } }
        static public string MCNALLYS_GRUNT_DESCRIPTION_TWO   { get { return Get("MCNALLYS_GRUNT_DESCRIPTION_TWO"); } }
        static public string MCNALLYS_GRUNT_NAME   { get { return Get("MCNALLYS_GRUNT_NAME"); } }
        /// <summary>
        /// MORBID has COLOR_SINGULAR, RANK_PLURAL and RANK_SINGULAR variants alongside its NAME. As
        /// in the other modifier families, singular and plural are different terms, and picking one
        /// is left to the caller.
        /// </summary>
        static public string MORBID_COLOR_SINGULAR_DESCRIPTION   { get { return Get("MORBID_COLOR_SINGULAR_DESCRIPTION"); } }
        static public string MORBID_NAME   { get { return Get("MORBID_NAME"); } }
        static public string MORBID_RANK_PLURAL_DESCRIPTION   { get { return Get("MORBID_RANK_PLURAL_DESCRIPTION"); } }
        static public string MORBID_RANK_SINGULAR_DESCRIPTION   { get { return Get("MORBID_RANK_SINGULAR_DESCRIPTION"); } }
        static public string MUDDY_DESCRIPTION   { get { return Get("MUDDY_DESCRIPTION"); } }
        static public string MUDDY_NAME   { get { return Get("MUDDY_NAME"); } }
        static public string MUNITIONS_MANUFACTURER_BATTLES_DESCRIPTION_1   { get { return Get("MUNITIONS_MANUFACTURER_BATTLES_DESCRIPTION_1"); } }
        static public string MUNITIONS_MANUFACTURER_BATTLES_DESCRIPTION_2   { get { return Get("MUNITIONS_MANUFACTURER_BATTLES_DESCRIPTION_2"); } }
        static public string MUNITIONS_MANUFACTURER_BATTLES_NAME   { get { return Get("MUNITIONS_MANUFACTURER_BATTLES_NAME"); } }
        static public string NAVIGATOR_DESCRIPTION_1   { get { return Get("NAVIGATOR_DESCRIPTION_1"); } }
        static public string NAVIGATOR_DESCRIPTION_2   { get { return Get("NAVIGATOR_DESCRIPTION_2"); } }
        static public string NAVIGATOR_DESCRIPTION_3   { get { return Get("NAVIGATOR_DESCRIPTION_3"); } }
        static public string NAVIGATOR_DESCRIPTION_4   { get { return Get("NAVIGATOR_DESCRIPTION_4"); } }
        static public string NAVIGATOR_NAME   { get { return Get("NAVIGATOR_NAME"); } }
        /// <summary>
        /// NEMESIS has both plural and singular color texts. PLURAL precedes SINGULAR
        /// alphabetically, so in every such pair the plural entry is listed first.
        /// </summary>
        static public string NEMESIS_COLOR_PLURAL_DESCRIPTION   { get { return Get("NEMESIS_COLOR_PLURAL_DESCRIPTION"); } }
        static public string NEMESIS_COLOR_SINGULAR_DESCRIPTION   { get { return Get("NEMESIS_COLOR_SINGULAR_DESCRIPTION"); } }
        static public string NEMESIS_NAME   { get { return Get("NEMESIS_NAME"); } }
        static public string NEMESIS_RANK_PLURAL_DESCRIPTION   { get { return Get("NEMESIS_RANK_PLURAL_DESCRIPTION"); } }
        static public string NEMESIS_RANK_SINGULAR_DESCRIPTION   { get { return Get("NEMESIS_RANK_SINGULAR_DESCRIPTION"); } }
        /// <summary>
        /// Besides rank words two through ten, this family has the suffixes MSG, SFC, SGM and SSG,
        /// each with its own DESCRIPTION and NAME. Those suffixes sit between the family prefix and
        /// the DESCRIPTION or NAME word, so their terms read PREFIX_MSG_NAME, not PREFIX_NAME_MSG,
        /// which matters when composing them for Get.
        /// </summary>
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_EIGHT   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_EIGHT"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_FIVE   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_FIVE"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_FOUR   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_FOUR"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_NINE   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_NINE"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_SEVEN   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_SEVEN"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_SIX   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_SIX"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_TEN   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_TEN"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_THREE   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_THREE"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_TWO   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_DESCRIPTION_TWO"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_MSG_DESCRIPTION   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_MSG_DESCRIPTION"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_MSG_NAME   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_MSG_NAME"); } }
        /// <summary>
        /// The family's own NAME falls between MSG_NAME and SFC_DESCRIPTION, because N follows M
        /// and precedes S. The base name term therefore lands in the middle of the suffixed
        /// entries.
        /// </summary>
        static public string NEW_ALBION_ARTILLERY_CORPS_NAME   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_NAME"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_SFC_DESCRIPTION   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_SFC_DESCRIPTION"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_SFC_NAME   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_SFC_NAME"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_SGM_DESCRIPTION   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_SGM_DESCRIPTION"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_SGM_NAME   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_SGM_NAME"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_SSG_DESCRIPTION   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_SSG_DESCRIPTION"); } }
        static public string NEW_ALBION_ARTILLERY_CORPS_SSG_NAME   { get { return Get("NEW_ALBION_ARTILLERY_CORPS_SSG_NAME"); } }
        /// <summary>
        /// A full thirteen-word rank family, court ranks included, listed in the same alphabetical
        /// rank order as ALBION_CAVALRY.
        /// </summary>
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_ACE   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_ACE"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_EIGHT   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_EIGHT"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_FIVE   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_FIVE"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_FOUR   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_FOUR"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_JACK   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_JACK"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_KING   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_KING"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_NINE   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_NINE"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_QUEEN   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_QUEEN"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_SEVEN   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_SEVEN"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_SIX   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_SIX"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_TEN   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_TEN"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_THREE   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_THREE"); } }
        static public string NEW_ALBION_PROSELYTIZERS_DESCRIPTION_TWO   { get { return Get("NEW_ALBION_PROSELYTIZERS_DESCRIPTION_TWO"); } }
        static public string NEW_ALBION_PROSELYTIZERS_NAME   { get { return Get("NEW_ALBION_PROSELYTIZERS_NAME"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_EIGHT   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_EIGHT"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_FIVE   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_FIVE"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_FOUR   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_FOUR"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_NINE   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_NINE"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_SEVEN   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_SEVEN"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_SIX   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_SIX"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_TEN   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_TEN"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_THREE   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_THREE"); } }
        static public string NEW_ALBION_REGULARS_DESCRIPTION_TWO   { get { return Get("NEW_ALBION_REGULARS_DESCRIPTION_TWO"); } }
        static public string NEW_ALBION_REGULARS_NAME   { get { return Get("NEW_ALBION_REGULARS_NAME"); } }
        /// <summary>
        /// NEW_ALBION_SERGEANT_DESCRIPTION and NEW_ALBION_SERGEANT_FIRST_CLASS_DESCRIPTION share a
        /// prefix. The shorter term is not a fallback for the longer one; each resolves on its own.
        /// </summary>
        static public string NEW_ALBION_SERGEANT_DESCRIPTION   { get { return Get("NEW_ALBION_SERGEANT_DESCRIPTION"); } }
        static public string NEW_ALBION_SERGEANT_FIRST_CLASS_DESCRIPTION   { get { return Get("NEW_ALBION_SERGEANT_FIRST_CLASS_DESCRIPTION"); } }
        static public string NEW_ALBION_SERGEANT_FIRST_CLASS_NAME   { get { return Get("NEW_ALBION_SERGEANT_FIRST_CLASS_NAME"); } }
        static public string NEW_ALBION_SERGEANT_NAME   { get { return Get("NEW_ALBION_SERGEANT_NAME"); } }
        /// <summary>
        /// This family combines an unnumbered DESCRIPTION with rank words five through ten, listed
        /// as EIGHT, FIVE, NINE, SEVEN, SIX, TEN, plus the MSG, SFC, SGM and SSG entries. A
        /// composed term with any other rank word names no property here.
        /// </summary>
        static public string NEW_ALBION_SNIPER_CORPS_DESCRIPTION   { get { return Get("NEW_ALBION_SNIPER_CORPS_DESCRIPTION"); } }
        static public string NEW_ALBION_SNIPER_CORPS_DESCRIPTION_EIGHT   { get { return Get("NEW_ALBION_SNIPER_CORPS_DESCRIPTION_EIGHT"); } }
        static public string NEW_ALBION_SNIPER_CORPS_DESCRIPTION_FIVE   { get { return Get("NEW_ALBION_SNIPER_CORPS_DESCRIPTION_FIVE"); } }
        static public string NEW_ALBION_SNIPER_CORPS_DESCRIPTION_NINE   { get { return Get("NEW_ALBION_SNIPER_CORPS_DESCRIPTION_NINE"); } }
        static public string NEW_ALBION_SNIPER_CORPS_DESCRIPTION_SEVEN   { get { return Get("NEW_ALBION_SNIPER_CORPS_DESCRIPTION_SEVEN"); } }
        static public string NEW_ALBION_SNIPER_CORPS_DESCRIPTION_SIX   { get { return Get("NEW_ALBION_SNIPER_CORPS_DESCRIPTION_SIX"); } }
        static public string NEW_ALBION_SNIPER_CORPS_DESCRIPTION_TEN   { get { return Get("NEW_ALBION_SNIPER_CORPS_DESCRIPTION_TEN"); } }
        static public string NEW_ALBION_SNIPER_CORPS_MSG_DESCRIPTION   { get { return Get("NEW_ALBION_SNIPER_CORPS_MSG_DESCRIPTION"); } }
        static public string NEW_ALBION_SNIPER_CORPS_MSG_NAME   { get { return Get("NEW_ALBION_SNIPER_CORPS_MSG_NAME"); } }
        static public string NEW_ALBION_SNIPER_CORPS_NAME   { get { return Get("NEW_ALBION_SNIPER_CORPS_NAME"); } }
        static public string NEW_ALBION_SNIPER_CORPS_SFC_DESCRIPTION   { get { return Get("NEW_ALBION_SNIPER_CORPS_SFC_DESCRIPTION"); } }
        static public string NEW_ALBION_SNIPER_CORPS_SFC_NAME   { get { return Get("NEW_ALBION_SNIPER_CORPS_SFC_NAME"); } }
        static public string NEW_ALBION_SNIPER_CORPS_SGM_DESCRIPTION   { get { return Get("NEW_ALBION_SNIPER_CORPS_SGM_DESCRIPTION"); } }
        static public string NEW_ALBION_SNIPER_CORPS_SGM_NAME   { get { return Get("NEW_ALBION_SNIPER_CORPS_SGM_NAME"); } }
        static public string NEW_ALBION_SNIPER_CORPS_SSG_DESCRIPTION   { get { return Get("NEW_ALBION_SNIPER_CORPS_SSG_DESCRIPTION"); } }
        static public string NEW_ALBION_SNIPER_CORPS_SSG_NAME   { get { return Get("NEW_ALBION_SNIPER_CORPS_SSG_NAME"); } }
        static public string NURSE_DESCRIPTION_1   { get { return Get("NURSE_DESCRIPTION_1"); } }
        static public string NURSE_DESCRIPTION_2   { get { return Get("NURSE_DESCRIPTION_2"); } }
        static public string NURSE_NAME   { get { return Get("NURSE_NAME"); } }
        static public string ONE_THUMB_JONES_DESCRIPTION   { get { return Get("ONE_THUMB_JONES_DESCRIPTION"); } }
        static public string ONE_THUMB_JONES_NAME   { get { return Get("ONE_THUMB_JONES_NAME"); } }
        /// <summary>
        /// The literal and the stored term must match exactly. Changing either one alone breaks the
        /// link between this property and its text.
        /// </summary>
        static public string OUT_OF_ENERGY_CTA   { get { return Get("OUT_OF_ENERGY_CTA"); } }
        /// <summary>
        /// An unnumbered DESCRIPTION followed by _2 forms this family's set, and the first
        /// description has no _1 form. RAT_KING, RAT_QUEEN and SWAMP_RAT use the same pattern, so
        /// composing PREFIX_DESCRIPTION_1 for them names no property here.
        /// </summary>
        static public string PACK_RAT_DESCRIPTION   { get { return Get("PACK_RAT_DESCRIPTION"); } }
        static public string PACK_RAT_DESCRIPTION_2   { get { return Get("PACK_RAT_DESCRIPTION_2"); } }
        static public string PACK_RAT_NAME   { get { return Get("PACK_RAT_NAME"); } }
        static public string PARAGON_DESCRIPTION   { get { return Get("PARAGON_DESCRIPTION"); } }
        static public string PARAGON_NAME   { get { return Get("PARAGON_NAME"); } }
        static public string PATHFINDER_DESCRIPTION_1   { get { return Get("PATHFINDER_DESCRIPTION_1"); } }
        static public string PATHFINDER_DESCRIPTION_2   { get { return Get("PATHFINDER_DESCRIPTION_2"); } }
        static public string PATHFINDER_NAME   { get { return Get("PATHFINDER_NAME"); } }
        static public string PLAGUE_DESCRIPTION   { get { return Get("PLAGUE_DESCRIPTION"); } }
        static public string PLAGUE_NAME   { get { return Get("PLAGUE_NAME"); } }
        static public string PREVENTIVEMEDICINE_DESCRIPTION   { get { return Get("PREVENTIVEMEDICINE_DESCRIPTION"); } }
        static public string PREVENTIVEMEDICINE_NAME   { get { return Get("PREVENTIVEMEDICINE_NAME"); } }
        static public string PRIVATE_BREAKDOWN_DESCRIPTION_1   { get { return Get("PRIVATE_BREAKDOWN_DESCRIPTION_1"); } }
        static public string PRIVATE_BREAKDOWN_DESCRIPTION_2   { get { return Get("PRIVATE_BREAKDOWN_DESCRIPTION_2"); } }
        static public string PRIVATE_BREAKDOWN_NAME   { get { return Get("PRIVATE_BREAKDOWN_NAME"); } }
        static public string PRIVATE_FILMORE_DESCRIPTION_1   { get { return Get("PRIVATE_FILMORE_DESCRIPTION_1"); } }
        static public string PRIVATE_FILMORE_DESCRIPTION_2   { get { return Get("PRIVATE_FILMORE_DESCRIPTION_2"); } }
        static public string PRIVATE_FILMORE_NAME   { get { return Get("PRIVATE_FILMORE_NAME"); } }
        static public string PRIVATE_LONGSHOT_DESCRIPTION_1   { get { return Get("PRIVATE_LONGSHOT_DESCRIPTION_1"); } }
        static public string PRIVATE_LONGSHOT_DESCRIPTION_2   { get { return Get("PRIVATE_LONGSHOT_DESCRIPTION_2"); } }
        static public string PRIVATE_LONGSHOT_NAME   { get { return Get("PRIVATE_LONGSHOT_NAME"); } }
        static public string PRIVATE_TOM_CROCKET_DESCRIPTION   { get { return Get("PRIVATE_TOM_CROCKET_DESCRIPTION"); } }
        static public string PRIVATE_TOM_CROCKET_NAME   { get { return Get("PRIVATE_TOM_CROCKET_NAME"); } }
        static public string PROFESSOR_TUCKER_DESCRIPTION   { get { return Get("PROFESSOR_TUCKER_DESCRIPTION"); } }
        static public string PROFESSOR_TUCKER_NAME   { get { return Get("PROFESSOR_TUCKER_NAME"); } }
        static public string PVP_TUTORIAL   { get { return Get("PVP_TUTORIAL"); } }
        /// <summary>
        /// RANK, SKILL and WINRATE are single-word labels with no suffix. Like the resource words,
        /// each is placed by its whole word in the ordering.
        /// </summary>
        static public string RANK   { get { return Get("RANK"); } }
        static public string RAT_KING_DESCRIPTION   { get { return Get("RAT_KING_DESCRIPTION"); } }
        static public string RAT_KING_DESCRIPTION_2   { get { return Get("RAT_KING_DESCRIPTION_2"); } }
        static public string RAT_KING_NAME   { get { return Get("RAT_KING_NAME"); } }
        static public string RAT_QUEEN_DESCRIPTION   { get { return Get("RAT_QUEEN_DESCRIPTION"); } }
        static public string RAT_QUEEN_DESCRIPTION_2   { get { return Get("RAT_QUEEN_DESCRIPTION_2"); } }
        static public string RAT_QUEEN_NAME   { get { return Get("RAT_QUEEN_NAME"); } }
        static public string REBECCA_THE_HAG_DESCRIPTION_1   { get { return Get("REBECCA_THE_HAG_DESCRIPTION_1"); } }
        static public string REBECCA_THE_HAG_DESCRIPTION_2   { get { return Get("REBECCA_THE_HAG_DESCRIPTION_2"); } }
        static public string REBECCA_THE_HAG_DESCRIPTION_3   { get { return Get("REBECCA_THE_HAG_DESCRIPTION_3"); } }
        static public string REBECCA_THE_HAG_DESCRIPTION_4   { get { return Get("REBECCA_THE_HAG_DESCRIPTION_4"); } }
        static public string REBECCA_THE_HAG_NAME   { get { return Get("REBECCA_THE_HAG_NAME"); } }
        static public string REWARDS   { get { return Get("REWARDS"); } }
        static public string RICHUNCLE_DESCRIPTION   { get { return Get("RICHUNCLE_DESCRIPTION"); } }
        static public string RICHUNCLE_NAME   { get { return Get("RICHUNCLE_NAME"); } }
        /// <summary>
        /// This property passes applyParameters false. If a translation of this label holds a
        /// parameter placeholder, it comes back unfilled; a Get call with applyParameters true is
        /// the route for filling it.
        /// </summary>
        static public string ROUND_DISPLAY_LABEL   { get { return Get("ROUND_DISPLAY_LABEL"); } }
        /// <summary>
        /// SECRETARY_JOHNSON and SECRETARY_OAK_JOHNSON are separate families, one with an
        /// unnumbered description and one with four numbered ones. J precedes O, so the shorter
        /// prefix is listed first.
        /// </summary>
        static public string SECRETARY_JOHNSON_DESCRIPTION   { get { return Get("SECRETARY_JOHNSON_DESCRIPTION"); } }
        static public string SECRETARY_JOHNSON_NAME   { get { return Get("SECRETARY_JOHNSON_NAME"); } }
        static public string SECRETARY_OAK_JOHNSON_DESCRIPTION_1   { get { return Get("SECRETARY_OAK_JOHNSON_DESCRIPTION_1"); } }
        static public string SECRETARY_OAK_JOHNSON_DESCRIPTION_2   { get { return Get("SECRETARY_OAK_JOHNSON_DESCRIPTION_2"); } }
        static public string SECRETARY_OAK_JOHNSON_DESCRIPTION_3   { get { return Get("SECRETARY_OAK_JOHNSON_DESCRIPTION_3"); } }
        static public string SECRETARY_OAK_JOHNSON_DESCRIPTION_4   { get { return Get("SECRETARY_OAK_JOHNSON_DESCRIPTION_4"); } }
        static public string SECRETARY_OAK_JOHNSON_NAME   { get { return Get("SECRETARY_OAK_JOHNSON_NAME"); } }
        /// <summary>
        /// SECRETSANDLIES sorts after the SECRETARY terms because A precedes S at the seventh
        /// character.
        /// </summary>
        static public string SECRETSANDLIES_DESCRIPTION   { get { return Get("SECRETSANDLIES_DESCRIPTION"); } }
        static public string SECRETSANDLIES_NAME   { get { return Get("SECRETSANDLIES_NAME"); } }
        static public string SENATOR_CHANDLER_DESCRIPTION_1   { get { return Get("SENATOR_CHANDLER_DESCRIPTION_1"); } }
        static public string SENATOR_CHANDLER_DESCRIPTION_2   { get { return Get("SENATOR_CHANDLER_DESCRIPTION_2"); } }
        static public string SENATOR_CHANDLER_DESCRIPTION_3   { get { return Get("SENATOR_CHANDLER_DESCRIPTION_3"); } }
        static public string SENATOR_CHANDLER_NAME   { get { return Get("SENATOR_CHANDLER_NAME"); } }
        /// <summary>
        /// SHELLING adds a RARITY_SINGULAR variant to its rank texts. NAME sorts before RANK
        /// because N precedes R. RANK sorts before RARITY because, after the shared RA, N precedes
        /// R.
        /// </summary>
        static public string SHELLING_NAME   { get { return Get("SHELLING_NAME"); } }
        static public string SHELLING_RANK_PLURAL_DESCRIPTION   { get { return Get("SHELLING_RANK_PLURAL_DESCRIPTION"); } }
        static public string SHELLING_RANK_SINGULAR_DESCRIPTION   { get { return Get("SHELLING_RANK_SINGULAR_DESCRIPTION"); } }
        static public string SHELLING_RARITY_SINGULAR_DESCRIPTION   { get { return Get("SHELLING_RARITY_SINGULAR_DESCRIPTION"); } }
        static public string SISTER_MERCY_DESCRIPTION_1   { get { return Get("SISTER_MERCY_DESCRIPTION_1"); } }
        static public string SISTER_MERCY_DESCRIPTION_2   { get { return Get("SISTER_MERCY_DESCRIPTION_2"); } }
        static public string SISTER_MERCY_DESCRIPTION_3   { get { return Get("SISTER_MERCY_DESCRIPTION_3"); } }
        static public string SISTER_MERCY_DESCRIPTION_4   { get { return Get("SISTER_MERCY_DESCRIPTION_4"); } }
        static public string SISTER_MERCY_NAME   { get { return Get("SISTER_MERCY_NAME"); } }
        /// <summary>
        /// SKILL precedes SKILLS_TUT_TAP_AND_HOLD because a string that is a prefix of another
        /// sorts first. The two tutorial terms after it are named by content, not numbered.
        /// </summary>
        static public string SKILL   { get { return Get("SKILL"); } }
        static public string SKILLS_TUT_TAP_AND_HOLD   { get { return Get("SKILLS_TUT_TAP_AND_HOLD"); } }
        static public string SKILLS_TUT_THERES_MORE   { get { return Get("SKILLS_TUT_THERES_MORE"); } }
        /// <summary>
        /// SLAYER has a full grid of variants. Singular or plural rarity combined with singular or
        /// plural rank gives four combined terms; with two rarity-only terms, two rank-only terms
        /// and one color term, that makes nine descriptions plus the NAME. The caller must pick the
        /// exact combination, for example SLAYER_RARITY_PLURAL_RANK_SINGULAR_DESCRIPTION for a
        /// plural rarity and a single rank.
        /// </summary>
        static public string SLAYER_COLOR_SINGULAR_DESCRIPTION   { get { return Get("SLAYER_COLOR_SINGULAR_DESCRIPTION"); } }
        static public string SLAYER_NAME   { get { return Get("SLAYER_NAME"); } }
        static public string SLAYER_RANK_PLURAL_DESCRIPTION   { get { return Get("SLAYER_RANK_PLURAL_DESCRIPTION"); } }
        static public string SLAYER_RANK_SINGULAR_DESCRIPTION   { get { return Get("SLAYER_RANK_SINGULAR_DESCRIPTION"); } }
        /// <summary>
        /// RARITY_PLURAL_DESCRIPTION precedes RARITY_PLURAL_RANK_PLURAL_DESCRIPTION because D
        /// precedes R at the first differing character. Each rarity-only term therefore heads its
        /// own combined terms.
        /// </summary>
        static public string SLAYER_RARITY_PLURAL_DESCRIPTION   { get { return Get("SLAYER_RARITY_PLURAL_DESCRIPTION"); } }
        static public string SLAYER_RARITY_PLURAL_RANK_PLURAL_DESCRIPTION   { get { return Get("SLAYER_RARITY_PLURAL_RANK_PLURAL_DESCRIPTION"); } }
        static public string SLAYER_RARITY_PLURAL_RANK_SINGULAR_DESCRIPTION   { get { return Get("SLAYER_RARITY_PLURAL_RANK_SINGULAR_DESCRIPTION"); } }
        static public string SLAYER_RARITY_SINGULAR_DESCRIPTION   { get { return Get("SLAYER_RARITY_SINGULAR_DESCRIPTION"); } }
        static public string SLAYER_RARITY_SINGULAR_RANK_PLURAL_DESCRIPTION   { get { return Get("SLAYER_RARITY_SINGULAR_RANK_PLURAL_DESCRIPTION"); } }
        static public string SLAYER_RARITY_SINGULAR_RANK_SINGULAR_DESCRIPTION   { get { return Get("SLAYER_RARITY_SINGULAR_RANK_SINGULAR_DESCRIPTION"); } }
        static public string SNAKE_HANDLER_CAYCE_DESCRIPTION_1   { get { return Get("SNAKE_HANDLER_CAYCE_DESCRIPTION_1"); } }
        static public string SNAKE_HANDLER_CAYCE_DESCRIPTION_2   { get { return Get("SNAKE_HANDLER_CAYCE_DESCRIPTION_2"); } }
        static public string SNAKE_HANDLER_CAYCE_DESCRIPTION_3   { get { return Get("SNAKE_HANDLER_CAYCE_DESCRIPTION_3"); } }
        static public string SNAKE_HANDLER_CAYCE_NAME   { get { return Get("SNAKE_HANDLER_CAYCE_NAME"); } }
        static public string SNIPER_MARSHAL_DESCRIPTION_1   { get { return Get("SNIPER_MARSHAL_DESCRIPTION_1"); } }
        static public string SNIPER_MARSHAL_DESCRIPTION_2   { get { return Get("SNIPER_MARSHAL_DESCRIPTION_2"); } }
        static public string SNIPER_MARSHAL_DESCRIPTION_3   { get { return Get("SNIPER_MARSHAL_DESCRIPTION_3"); } }
        static public string SNIPER_MARSHAL_NAME   { get { return Get("SNIPER_MARSHAL_NAME"); } }
        static public string SOOTHSAYER_QUIGLEY_DESCRIPTION_1   { get { return Get("SOOTHSAYER_QUIGLEY_DESCRIPTION_1"); } }
        static public string SOOTHSAYER_QUIGLEY_DESCRIPTION_2   { get { return Get("SOOTHSAYER_QUIGLEY_DESCRIPTION_2"); } }
        static public string SOOTHSAYER_QUIGLEY_NAME   { get { return Get("SOOTHSAYER_QUIGLEY_NAME"); } }
        static public string SPIRITUALIST_DESCRIPTION_1   { get { return Get("SPIRITUALIST_DESCRIPTION_1"); } }
        static public string SPIRITUALIST_DESCRIPTION_2   { get { return Get("SPIRITUALIST_DESCRIPTION_2"); } }
        static public string SPIRITUALIST_NAME   { get { return Get("SPIRITUALIST_NAME"); } }
        static public string SPYMASTER_LAWTON_DESCRIPTION_1   { get { return Get("SPYMASTER_LAWTON_DESCRIPTION_1"); } }
        static public string SPYMASTER_LAWTON_DESCRIPTION_2   { get { return Get("SPYMASTER_LAWTON_DESCRIPTION_2"); } }
        static public string SPYMASTER_LAWTON_DESCRIPTION_3   { get { return Get("SPYMASTER_LAWTON_DESCRIPTION_3"); } }
        static public string SPYMASTER_LAWTON_DESCRIPTION_4   { get { return Get("SPYMASTER_LAWTON_DESCRIPTION_4"); } }
        static public string SPYMASTER_LAWTON_NAME   { get { return Get("SPYMASTER_LAWTON_NAME"); } }
        static public string SPYMISTRESS_HARI_DESCRIPTION_1   { get { return Get("SPYMISTRESS_HARI_DESCRIPTION_1"); } }
        static public string SPYMISTRESS_HARI_DESCRIPTION_2   { get { return Get("SPYMISTRESS_HARI_DESCRIPTION_2"); } }
        static public string SPYMISTRESS_HARI_NAME   { get { return Get("SPYMISTRESS_HARI_NAME"); } }
        static public string SWAMP_RAT_DESCRIPTION   { get { return Get("SWAMP_RAT_DESCRIPTION"); } }
        static public string SWAMP_RAT_DESCRIPTION_2   { get { return Get("SWAMP_RAT_DESCRIPTION_2"); } }
        static public string SWAMP_RAT_NAME   { get { return Get("SWAMP_RAT_NAME"); } }
        /// <summary>
        /// TEAMPLAYER has plural and singular color texts as well as a plain DESCRIPTION. All three
        /// are separate lookups, and the plain one does not stand in for either color form.
        /// </summary>
        static public string TEAMPLAYER_COLOR_PLURAL_DESCRIPTION   { get { return Get("TEAMPLAYER_COLOR_PLURAL_DESCRIPTION"); } }
        static public string TEAMPLAYER_COLOR_SINGULAR_DESCRIPTION   { get { return Get("TEAMPLAYER_COLOR_SINGULAR_DESCRIPTION"); } }
        static public string TEAMPLAYER_DESCRIPTION   { get { return Get("TEAMPLAYER_DESCRIPTION"); } }
        static public string TEAMPLAYER_NAME   { get { return Get("TEAMPLAYER_NAME"); } }
        /// <summary>
        /// TOM_THOMPSON and TOM_TIDE_THOMPSON are distinct prefixes. H precedes I, so the
        /// TOM_THOMPSON entries come first even though TOM_TIDE_THOMPSON is the longer name.
        /// </summary>
        static public string TOM_THOMPSON_DESCRIPTION   { get { return Get("TOM_THOMPSON_DESCRIPTION"); } }
        static public string TOM_THOMPSON_NAME   { get { return Get("TOM_THOMPSON_NAME"); } }
        static public string TOM_TIDE_THOMPSON_DESCRIPTION_1   { get { return Get("TOM_TIDE_THOMPSON_DESCRIPTION_1"); } }
        static public string TOM_TIDE_THOMPSON_DESCRIPTION_2   { get { return Get("TOM_TIDE_THOMPSON_DESCRIPTION_2"); } }
        static public string TOM_TIDE_THOMPSON_DESCRIPTION_3   { get { return Get("TOM_TIDE_THOMPSON_DESCRIPTION_3"); } }
        static public string TOM_TIDE_THOMPSON_DESCRIPTION_4   { get { return Get("TOM_TIDE_THOMPSON_DESCRIPTION_4"); } }
        static public string TOM_TIDE_THOMPSON_NAME   { get { return Get("TOM_TIDE_THOMPSON_NAME"); } }
        static public string TURNTHETABLES_DESCRIPTION   { get { return Get("TURNTHETABLES_DESCRIPTION"); } }
        static public string TURNTHETABLES_NAME   { get { return Get("TURNTHETABLES_NAME"); } }
        static public string UNDERDOG_NAME   { get { return Get("UNDERDOG_NAME"); } }
        static public string UNDERDOG_RANK_PLURAL_DESCRIPTION   { get { return Get("UNDERDOG_RANK_PLURAL_DESCRIPTION"); } }
        static public string UNDERDOG_RANK_SINGULAR_DESCRIPTION   { get { return Get("UNDERDOG_RANK_SINGULAR_DESCRIPTION"); } }
        static public string UNDERTAKER_DESCRIPTION   { get { return Get("UNDERTAKER_DESCRIPTION"); } }
        static public string UNDERTAKER_NAME   { get { return Get("UNDERTAKER_NAME"); } }
        /// <summary>
        /// These are five tutorial steps indexed 0 to 4, like INTRO. UPGRADES_TUT sorts before
        /// UPGRADE_BUTTON because S precedes the underscore.
        /// </summary>
        static public string UPGRADES_TUT_0   { get { return Get("UPGRADES_TUT_0"); } }
        static public string UPGRADES_TUT_1   { get { return Get("UPGRADES_TUT_1"); } }
        static public string UPGRADES_TUT_2   { get { return Get("UPGRADES_TUT_2"); } }
        static public string UPGRADES_TUT_3   { get { return Get("UPGRADES_TUT_3"); } }
        static public string UPGRADES_TUT_4   { get { return Get("UPGRADES_TUT_4"); } }
        /// <summary>
        /// Button labels exist for levels 1, 2 and 3 only, numbered from one unlike the tutorial
        /// indices. A caller building UPGRADE_BUTTON_LVL plus a level must keep the level between 1
        /// and 3 to match a property here; level 0 or 4 falls outside.
        /// </summary>
        static public string UPGRADE_BUTTON_LVL1   { get { return Get("UPGRADE_BUTTON_LVL1"); } }
        static public string UPGRADE_BUTTON_LVL2   { get { return Get("UPGRADE_BUTTON_LVL2"); } }
        static public string UPGRADE_BUTTON_LVL3   { get { return Get("UPGRADE_BUTTON_LVL3"); } }
        static public string UPSTART_DESCRIPTION   { get { return Get("UPSTART_DESCRIPTION"); } }
        static public string UPSTART_NAME   { get { return Get("UPSTART_NAME"); } }
        static public string VETERAN_DESCRIPTION   { get { return Get("VETERAN_DESCRIPTION"); } }
        static public string VETERAN_NAME   { get { return Get("VETERAN_NAME"); } }
        static public string VICTORY_DESCRIPTION   { get { return Get("VICTORY_DESCRIPTION"); } }
        static public string VICTORY_NAME   { get { return Get("VICTORY_NAME"); } }
        static public string WATCH_COMMANDER_DESCRIPTION   { get { return Get("WATCH_COMMANDER_DESCRIPTION"); } }
        static public string WATCH_COMMANDER_NAME   { get { return Get("WATCH_COMMANDER_NAME"); } }
        /// <summary>
        /// WILT has color and rarity variants but no rank ones. Which variants a modifier family
        /// has differs per prefix and is known only from the properties present.
        /// </summary>
        static public string WILT_COLOR_SINGULAR_DESCRIPTION   { get { return Get("WILT_COLOR_SINGULAR_DESCRIPTION"); } }
        static public string WILT_NAME   { get { return Get("WILT_NAME"); } }
        static public string WILT_RARITY_SINGULAR_DESCRIPTION   { get { return Get("WILT_RARITY_SINGULAR_DESCRIPTION"); } }
        /// <summary>
        /// This is the last term in ordinal order. Inserting new terms by the same ordering,
        /// instead of appending them here, keeps families and their variants together.
        /// </summary>
        static public string WINRATE   { get { return Get("WINRATE"); } }
        #endregion

        /// <summary>
        /// Public entry point for any term, including ones composed at run time; UnityEngine is
        /// imported for the GameObject parameter type. Get forwards every argument unchanged and in
        /// the same order, so it adds no checks, caching or fallback; its defaults are the only
        /// behavior it contributes. The properties rely on those defaults: FixForRTL true,
        /// maxLineLengthForRTL 0, ignoreRTLnumbers true, applyParameters false, no parameter root
        /// and no override language. Named arguments change one of them without repeating the rest,
        /// for example Get(term, overrideLanguage: lang).
        /// </summary>
        public static string Get(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            // Whatever GetTranslation returns, including its result for a term it does not know,
            // reaches the caller untouched, because nothing here inspects the value. Changing a
            // default in this signature changes every property at once, since each property passes
            // only its term.
            return LocalizationManager.GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage);
        }
    }
}
