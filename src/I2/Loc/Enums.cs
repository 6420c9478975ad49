/*
 * Defines plain enum value sets for plural categories, spreadsheet update modes and input device
 * kinds.
 */
using UnityEngine;

namespace I2.Loc
{
	public enum ePluralType { Zero, One, Two, Few, Many, Plural }
	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms }
	public enum eTransTag_Input { Any, PC, Touch, VR, XBox, PS4, Controller }
}
