/*
 * Supplies the localized text for one gem product by uppercasing the product id and adding a
 * suffix; an id "abc" would read keys such as "ABC_NAME". Each property looks its key up on every
 * read, so it reflects the current language. bonus_note returns an empty string when hide_bonus is
 * set.
 */
using System;

using I2.Loc;

public class CurrencyListItem 
{
    public string product_id;
    public bool hide_bonus;

    public CurrencyListItem (string product_id, bool hide_bonus) 
    {
        this.product_id = product_id;
        this.hide_bonus = hide_bonus;
    }

    public string name 
    {
        get 
        {
            return ScriptLocalization.Get(product_id.ToUpper() + "_NAME");
        }
    }

    public string description 
    {
        get 
        {
            return ScriptLocalization.Get(product_id.ToUpper() + "_DESCRIPTION");
        }
    }

    public string special_note 
    {
        get 
        {
            return ScriptLocalization.Get(product_id.ToUpper() + "_SPECIAL_NOTE");
        }
    }

    public string bonus_note 
    {
        get 
        {
            return (hide_bonus ? string.Empty : ScriptLocalization.Get(product_id.ToUpper() + "_BONUS_NOTE"));
        }
    }

}
