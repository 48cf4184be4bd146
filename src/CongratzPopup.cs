/*
 * Shows the item name and texture held by InAppPurchases and caps the image's longer side at 290
 * pixels. It then fades out after five seconds and pops the navigation stack one second later.
 */
using UnityEngine;

public class CongratzPopup : BasePanel 
{
	public UITexture imageHolder;
	public UILabel imageName;

	void Start () 
	{
		imageName.text = InAppPurchases.Instance.itemToUnlockText;
		imageHolder.mainTexture = InAppPurchases.Instance.itemToUnlockTexture;
		imageHolder.MakePixelPerfect();
		
		// Example: a 400x300 texture is wider than tall, so width becomes 290 and height follows
		// the aspect ratio.
		if(InAppPurchases.Instance.itemToUnlockTexture.height > InAppPurchases.Instance.itemToUnlockTexture.width)
		{
			if(InAppPurchases.Instance.itemToUnlockTexture.height > 290)
			{
				imageHolder.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				imageHolder.height = 290;
			}
		}
		else
		{
			if(InAppPurchases.Instance.itemToUnlockTexture.width > 290)
			{
				imageHolder.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				imageHolder.width = 290;
			}
		}

		Invoke ("HidePopup", 5.0f);
	}

	void HidePopup()
	{
		gameObject.GetComponent<TweenAlpha>().PlayForward();
		Invoke("PopPanel",1.0f);
	}

	void PopPanel()
	{
		GameNavigationController.Instance.PopMenu ();
	}
}
