/*
 * Checks two rules: a BaseItem's lock is stored in PlayerPrefs under its id and name and stays off
 * once cleared, and hand CPR unlocked early waits until the oxygen mask.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules the jobs rest on, where no job test takes their path.</summary>
public class RuleTests
{
	[Fact]
	public void BaseItemLockIsKeptUnderIdAndNameAndNeverComesBack()
	{
		// The new Play's own prefs file leaves "7_Test" unset.
		new Play();
		BaseItem item = new BaseItem("7", "Test", BaseItem.CurrencyType.Default, 0f, true);
		Assert.True(item.isLocked);
		Assert.Equal("True", PlayerPrefs.GetString("7_Test"));
		item.isLocked = false;
		item.isLocked = true;
		Assert.False(item.isLocked);
		// The stored "7_Test" value unlocks a new item with the same id and name, while "Other"
		// reads its own key.
		Assert.False(new BaseItem("7", "Test", BaseItem.CurrencyType.Default, 0f, true).isLocked);
		Assert.True(new BaseItem("7", "Other", BaseItem.CurrencyType.Default, 0f, true).isLocked);
	}

	[Fact]
	public void HandCprUnlockedDuringTheTowelStepComesAfterTheOxygenMask()
	{
		Play p = new Play();
		p.Run(ToRescue + "|tap FirstAidBox|wait 1.1|tap OnHandCPRClicked 1|tap OnWatchVideoButtonClicked|wait 6.2");
		Assert.True(Draggable("Towel") && !Draggable("Hands"));
		p.Run("drop Towel Forehead|wait 0.1|drop OxygenMask Mouth|wait 7.2");
		// Hands are draggable only after the mask, and Next2 waits for the presses.
		Assert.True(Draggable("Hands") && Shown("HandsGesture") && !Shown("Next2"));
		p.Run("drop Hands Chest|wait 0.8|press Hands|wait 1.2|press Hands|wait 1.2|press Hands|wait 2");
		Assert.True(Shown("Next2"));
	}
}
