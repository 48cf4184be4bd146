/*
 * Describes a purchasable item whose locked state is stored in PlayerPrefs, so it persists across
 * sessions.
 */
using UnityEngine;

public class BaseItem
{

    public enum CurrencyType
    {
        Default,
        XP,
        Coins,
        Gems
    }


    public string id;

    public string itemName;

    public CurrencyType currencyType;

    public float price;

    public bool isLocked
    {
        get 
        { 
             
            // A missing key defaults to "True", so an item stays locked until something writes
            // "False". For id "a" and name "b" the key is "a_b".
            return (PlayerPrefs.GetString(id + "_" + itemName, "True")).CompareTo("True") == 0; 
        }
        set 
        {
            // Setting true rewrites the key only when the item is already locked, so an unlocked
            // item never relocks.
            if (value && isLocked)
            {
                PlayerPrefs.SetString(id + "_" + itemName, "True");
            }
            else
                if (!value)
                {
                    PlayerPrefs.SetString(id + "_" + itemName, "False");
                }
                   
          
        }
    }
 

    public BaseItem()
    { 

    }
  
    public BaseItem(string id, string itemName, CurrencyType currencyType, float price, bool isLocked)
    {
        this.id = id;
        this.itemName = itemName;
        this.currencyType = currencyType;
        this.price = price;
        this.isLocked = isLocked;
    }
}
