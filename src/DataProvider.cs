using System.Collections.Generic;

/// <summary>
/// The items to unlock, under the keys the scripts read: hand CPR "1", injection "4", violin "0".
/// An item unlocked in an earlier run stays unlocked.
/// </summary>
public class DataProvider {

	public static Dictionary<string, BaseItem> GetHandPushDictionary()
	{
		return Item("1", "HandCPR");
	}

	public static Dictionary<string, BaseItem> GetInjectionDictionary()
	{
		return Item("4", "Injection");
	}

	public static Dictionary<string, BaseItem> GetVoilinDictionary()
	{
		return Item("0", "Voilin");
	}

	static Dictionary<string, BaseItem> Item(string key, string itemName)
	{
		Dictionary<string, BaseItem> items = new Dictionary<string, BaseItem>();
		items.Add(key, new BaseItem(key, itemName, BaseItem.CurrencyType.Default, 0f, true));
		return items;
	}
}
