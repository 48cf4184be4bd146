using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens and closes the panels as a stack of states. A popup opens over the panel on top and keeps
/// it alive; any other panel replaces it. A panel that comes back is made anew, so its Start runs on
/// every entry.
/// </summary>
public class GameNavigationController : Singleton<GameNavigationController> {

	public enum GameState
	{
		MainMenu,
		StoryBoard,
		PrivacyPolicy,
		RateUsPanel,
		RescueScreen,
		CallingScreen,
		WatchVideoPopUp,
		DinnerDate,
		FinalScreen,
		Store,
		CongratzPopUp,
		StoreCongratzPopUp,
		TryLaterVideoPopUp,
		DailyBonusPopUp,
		SelectionScreen
	}

	// One panel prefab per GameState, in the enum's order.
	public GameObject[] panels;

	List<GameState> states = new List<GameState>();
	List<GameObject> openPanels = new List<GameObject>();

	void Start()
	{
		PushPanel(GameState.MainMenu);
	}

	public void PushPanel(GameState state)
	{
		int top = states.Count - 1;
		if(top >= 0 && !panels[(int)state].GetComponent<BasePanel>().isPopup)
		{
			Destroy(openPanels[top]);
			openPanels[top] = null;
		}
		states.Add(state);
		openPanels.Add(Instantiate(panels[(int)state], transform));
	}

	public void PopMenu()
	{
		RemoveTop();
		ShowTop();
	}

	public void PopMenuToState(GameState state)
	{
		while(states.Count > 1 && states[states.Count - 1] != state)
		{
			RemoveTop();
		}
		ShowTop();
	}

	void RemoveTop()
	{
		int top = states.Count - 1;
		if(openPanels[top] != null)
			Destroy(openPanels[top]);
		states.RemoveAt(top);
		openPanels.RemoveAt(top);
	}

	// The panel now on top is made anew if it was closed on the way up.
	void ShowTop()
	{
		int top = states.Count - 1;
		if(openPanels[top] == null)
			openPanels[top] = Instantiate(panels[(int)states[top]], transform);
	}
}
