/*
 * Privacy policy panel whose OK button pops the navigation stack.
 */
using UnityEngine;

public class PrivacyPolicyPanel : BasePanel 
{	

	void Start () 
	{

	}

	public void OnOkButtonClicked()
	{
		SoundManager.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu ();
	}
}
