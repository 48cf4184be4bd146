/*
 * Popup with only a close button that pops the navigation stack.
 */
using UnityEngine;

public class DailyBonusPopup : BasePanel 
{
	void Start () 
	{

	}

	public void OnCloseButtonClicked()
	{
		SoundManager.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();
	}
}
