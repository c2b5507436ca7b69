/*
 * Drives a social and rating panel. On wake it destroys several of its button objects, and on
 * start it disables each button whose PlayerPrefs key is already stored. Its public handlers open
 * the matching external page in the browser.
 */
using UnityEngine;

public class SocialNetwork : LostScript {
	public int currentDay;
	public int nextDay;
	
	public GameObject thankYou;
	public UIButton twitterButton;
	public UIButton rateMeButton;
	public UIButton rateMeButton_iOS;
	public UIButton likeButton;
	public UIButton fbButton;
	public UIButton fbButtonIOS;
	public UIButton youtubeButton;
	public UIButton youtubeButton_iOS;
	private byte[] imageBytes;
	public UIButton freeCoinButton;
	public UIButton getInTouchButton;
	public UIButton checkMoreOffers;
	
	public GUISkin skin;
	
	void Awake() {
		Destroy(checkMoreOffers.gameObject);
		Destroy(rateMeButton.gameObject);
		Destroy(youtubeButton.gameObject);
		Destroy(fbButton.gameObject);
		Destroy(freeCoinButton.gameObject);

		Destroy(likeButton.gameObject);
		Destroy(rateMeButton.gameObject);
   	}
	
	// Use this for initialization
	void Start () {
		// Only the presence of the key matters; its stored value is not read here.
		if (PlayerPrefs.HasKey("YouTube")) {
			youtubeButton.controlIsEnabled = false;
		}
	    if (PlayerPrefs.HasKey("FBShare")) {
	        fbButton.controlIsEnabled = false;
	    }
      	if (PlayerPrefs.HasKey("LikeUs")) {
          likeButton.controlIsEnabled = false;
		}
		if (PlayerPrefs.HasKey("RateMeAndroid")) {
          rateMeButton.controlIsEnabled = false;
		}
	}
	
	public void ShareTwitter()
	{
		// Unlike the other handlers, this one opens its page without first checking network
		// reachability.
		Application.OpenURL("https://twitter.com/examplestudio");
	}
	public void ShareYoutube()
	{
		// With no network, the press does nothing and no message is shown.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			 Application.OpenURL("https://www.youtube.com/watch?v=EXAMPLE_VIDEO");
		}
	}

	public void LikePage()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			 Application.OpenURL("https://www.facebook.com/profile.php?id=000000000000000");
		}
	}
	
	void RateMe()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			 Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
		}
	}
}
