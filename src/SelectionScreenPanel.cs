/*
 * Stores the chosen character as an integer, then pushes StoryBoard after 1.5 s so the selection
 * particles can play.
 */
using UnityEngine;

public class SelectionScreenPanel : BasePanel {

	public GameObject selectionGrid;

	public void OnCharacterSelection(string characterName)
	{
		EmitSlectionParticle.Instance.EmitTheParticles();

		// int.Parse throws FormatException when the name is not an integer.
		Singleton<GameManager>.Instance.characterSelectedNumebr = int.Parse(characterName);

		Invoke("SwitchPanel", 1.5f);
	}

	public void SwitchPanel()
	{
		//Navigate
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.StoryBoard);
	}

	public void ActiveCenterOnChild()
	{
		selectionGrid.GetComponent<UICenterOnChild>().enabled = true;
	}
}
