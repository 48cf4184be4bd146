using UnityEngine;

/// <summary>
/// On a tool's draggable parent. Passes NGUI's presses on to the tool script on its child, even
/// while disabled. While enabled, a release sends the tool back to its slot, and so does being
/// enabled again; disabled, a placed tool stays where it was dropped.
/// </summary>
public class ToolController : MonoBehaviour {

	Vector3 slotPosition;

	void Awake()
	{
		slotPosition = transform.position;
	}

	void OnEnable()
	{
		SendToSlot();
	}

	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			BroadcastMessage("OnParentPressed");
		}
		else
		{
			BroadcastMessage("OnParentRelease");
			if(enabled)
				SendToSlot();
		}
	}

	void SendToSlot()
	{
		TweenPosition.Begin(gameObject,0.3f,slotPosition,true);
	}
}
