/*
 * Star rating panel. Clicking a star fills it and every star before it. Rate sends ratings of two
 * or fewer to a feedback email and higher ones to the store page.
 */
using UnityEngine;
using System.Collections.Generic;

public class RateScript : BasePanel {

	public Texture emptyStar;
	public Texture fullStar;


	List<GameObject> stars;
	
	public GameObject starsRoot;
	
	private string rateUsURL = "market://details?id=" + Constants.GAME_BUNDLE_ID;
	
	int currentStars = 1;
	// Use this for initialization
	void Start () {
		
		stars = new List<GameObject>();
		
		// Stars are collected in hierarchy order, so child order decides which stars fill first.
		foreach(Transform starT in starsRoot.transform)
		{
			stars.Add(starT.gameObject);
		}
		
		currentStars = 1;
		
	}
	
	void DisableAll()
	{
		foreach(GameObject star in stars)
			
		{
			star.GetComponent<UITexture>().mainTexture = emptyStar;
		}
	}
	
	void Enable(int count)
	{
		
		DisableAll();
		for(int i = 0 ; i < count; i++)
		{
			
			stars[i].GetComponent<UITexture>().mainTexture = fullStar;
		}
		
		
	}
	
	public void btnStarClicked(GameObject star)
	{
		
		SoundManager.Instance.PlayButtonClickSound();
		
		// The star object's name is its count: a star named "3" fills stars 0 to 2. A non-numeric
		// name throws FormatException.
		int starUID = int.Parse(star.gameObject.name);
		
		Enable(starUID);
		currentStars = starUID;
	}
	
	
	public void btnNotNow()
	{
		SoundManager.Instance.PlayButtonClickSound();
		
		GoogleAnalytics.LogEvent("Feedback", "Not Now", "Button Clicked", 0);
		
		GameNavigationController.Instance.PopMenu ();
	}
	
	public void btnRate()
	{
		SoundManager.Instance.PlayButtonClickSound();
		
		GameNavigationController.Instance.PopMenu ();
		
		// currentStars starts at 1, so rating without clicking a star takes the email path.
		if(currentStars <= 2)
		{
			GoogleAnalytics.LogEvent("Feedback", "Rate", "Email", 0);
			
			SendEmail();
		}
		else
		{
			GoogleAnalytics.LogEvent("Feedback", "Rate", "Store", 0);
			
			Application.OpenURL(rateUsURL);
		}
	}
	
	private void SendEmail()
	{
		string email = "feedback@gamestudio.example";
		string subject = MyEscapeURL("Deficiencies in " + Constants.GAME_NAME);
		string body = MyEscapeURL("Hello! Following is what I think can improve the game "+ Constants.GAME_NAME + "\n");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	private string MyEscapeURL (string url)
	{
		// EscapeURL encodes spaces as "+", which is swapped for %20 so the mailto subject and body
		// keep their spaces.
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
