using UnityEngine;

public class BasePanel : MonoBehaviour {

	// A popup opens over the panel below and keeps it alive.
	public bool isPopup;
}
