/*
 * Runs the bandage step. Until the tool is done, a press shows the on-screen bandage in place of
 * its grid icon, and a release swaps them back. When the tool touches a trigger tagged "bandage2",
 * it is locked, its parent glides onto the target and is re-parented under it, and it rotates.
 * Timed steps follow: after 1 s the grid fades and the antiseptic bandage appears, and 1 s later
 * both bandages fade out.
 */
using UnityEngine;

public class ApplyBandage2 : MonoBehaviour {

	bool pressed;
	public GameObject guesture;
	public string nextItem;
	bool toolDone;
	public GameObject bandageOnScreen;
	public GameObject bandageinGrid;
	public GameObject grid3;
	public GameObject bandagewithAntiSeptic;
	public GameObject bandage1,bandage2;

	void Start()
	{
		toolDone = false;
	}

	public void OnParentPressed()
	{
		if(!toolDone)
		{
			guesture.SetActive(false);
			bandageOnScreen.SetActive(true);
			bandageinGrid.SetActive(false);
		}

		
	}
	
	public void OnParentRelease()
	{
		if(!toolDone)
		{
			guesture.SetActive(true);
			bandageOnScreen.SetActive(false);
			bandageinGrid.SetActive(true);
		}

		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "bandage2")
		{
			// Set first, so that later press and release calls stop swapping the images.
			toolDone = true;
			bandageOnScreen.SetActive(true);
			bandageinGrid.SetActive(false);
			guesture.SetActive(false);
			// Turning off drag, tool control and both colliders keeps the placed bandage from
			// being picked up again or firing this trigger a second time.
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		    transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;
			transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			Vector3 newPosition = new Vector3(other.transform.position.x,other.transform.position.y,0f);
			TweenPosition.Begin(transform.parent.gameObject,0.7f,newPosition,true);
			// After this re-parent, transform.parent.parent in ActiveNext is the bandage2 target
			// itself.
			transform.parent.parent = other.transform;
			transform.parent.GetComponent<TweenRotation>().PlayForward();
			Invoke("ActiveNext",1f);
		}
	}
	void ActiveNext()
	{
		grid3.gameObject.GetComponent<TweenAlpha>().PlayReverse();
		// Deactivating the target and activating it again runs its OnDisable and OnEnable handlers
		// once more.
		transform.parent.parent.gameObject.SetActive(false);
		transform.parent.parent.gameObject.SetActive(true);
		bandagewithAntiSeptic.gameObject.GetComponent<TweenAlpha>().PlayForward();
		EmitShineParticles.Instance.EmitTheParticles();
		SendMessageUpwards("EnableNextItem",nextItem);
		Invoke("OffBandages",1f);
	}
	void OffBandages()
	{
		bandage1.gameObject.GetComponent<TweenAlpha>().PlayForward();
		bandage2.gameObject.GetComponent<TweenAlpha>().PlayForward();
	}
}
