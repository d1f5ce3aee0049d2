/*
 * Runs the main menu. Start sets up ads, grants the default items on first launch, spawns the
 * music, sound and timer objects once, and fills in the best-score and coin labels. The shop,
 * viral, settings, gift and ads panels behave as mutually exclusive toggles. Opening one closes
 * the others, resets their button sprites to normal and gives its own button the active-theme
 * sprite. Several actions log Flurry events through LANRIDORFlurry2, and GIFT credits coins here
 * through AddCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class Menu : MonoBehaviour {
	public GameObject shop;
	public GameObject viral;
	public GameObject setting;
	public GameObject dark;
	public GameObject random_gift;
	public GameObject advs;
	public GameObject Musicalit;
	public GameObject Sound;
	public GameObject timaaa;
	public Text Bestscore;
	public Text Coin;
	public Text time;
	public Text time_2;

	public Sprite[] activ_settings;
	public Sprite[] activ_viral;
	public Sprite[] activ_shop;
	public Sprite[] activ_gift;
	public Sprite normal_settings;
	public Sprite normal_viral;
	public Sprite normal_gift;
	public Sprite normal_shop;
	public Image settings;
	public Image virals;
	public Image shops;
	public Image gifts;
		int ourmusic;
	private static Menu _instance;
	public static Menu instance 
	{
		
		get{
			if (_instance == null)
			{
				
				_instance = GameObject.FindObjectOfType<Menu>();
				
			}
			return _instance;
		}
	}
	/// <summary>
	/// Plays the last of six tracks marked active (value 2). If none is marked, it keeps the
	/// previous index.
	/// </summary>
	void ChooseMuslo(){
		for (int i = 0; i<6; i++) {
			if(Profile.instance.getMusics(i) == 2) ourmusic = i;
		}
		Music.instance.ChangeMusic(ourmusic);
	}
	// Use this for initialization
	void Start () {

		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

		// A first-start value of 0 means nothing is set up yet. Index 0 of each kind is then
		// marked active with value 2, and the flag is set so this runs once.
		if(Profile.instance.getFirstStart()==0) // Пробуждение
		{
			Profile.instance.setSkin(0,2);
			Profile.instance.setThemes(0,2);
			Profile.instance.setMusics(0,2);
			Profile.instance.setFirstStart(1);
		} else ChangeInterfaces();
		// Instantiate adds "(Clone)" to the name, so the Musicalit prefab must be named "Musics"
		// for this to spawn the three objects only once across scene loads.
		if(GameObject.Find("Musics(Clone)")==null)
		{
		Instantiate(Musicalit);
		Instantiate(Sound);
		Instantiate(timaaa);
		}
		// Invoke by name runs ChooseMuslo after Start returns, on a later frame.
		Invoke("ChooseMuslo",0.001f);
		// Paused in the game scene sets timeScale to 0, and Home can load this scene while it is
		// still 0.
		Time.timeScale = 1; // Включает Авто - старт врерМени.
		Bestscore.text = "Best score: " + Profile.instance.getScore(); // Установить лучший счет на сцеене
		Coin.text = Profile.instance.getMoney().ToString();	// Установить кол-во монет
	}
	/// <summary>
	/// Returns the active theme index, or 0 if none is active. Every activ_* array needs an entry
	/// at that index.
	/// </summary>
	int theme()
	{
		int ress = 0;
		for(int i = 0; i < 6; i++)
		{
			if(Profile.instance.getTheme(i)==2){
				ress =i;
			}
		}
		return ress;
	}
	/// <summary>
	/// Opening this panel closes all the others. Closing it leaves them as they are.
	/// </summary>
	public void ShowADVS()
	{
		if(advs.activeSelf==false)
		{
			advs.SetActive(true);
			shop.SetActive(false);
			shops.sprite = normal_shop;
			virals.sprite = normal_viral;
			viral.SetActive(false);
			settings.sprite = normal_settings;
			setting.SetActive(false);
			random_gift.SetActive(false);
			gifts.sprite = normal_gift;
		}
		else advs.SetActive(false);
	}
	public void ShowGift()
	{
		if(random_gift.activeSelf==false)
		{
			shop.SetActive(false);
			shops.sprite = normal_shop;
			virals.sprite = normal_viral;
			viral.SetActive(false);
			settings.sprite = normal_settings;
			setting.SetActive(false);
			random_gift.SetActive(true);
			// Must run after SetActive(true), because GetComponentsInChildren skips inactive
			// children by default.
			random_gift.GetComponent<GIFT>().ChangeInterfaces();
			gifts.sprite = activ_gift[theme()];
			Bestscore.gameObject.SetActive(false);
		}
		else {gifts.sprite = normal_gift;random_gift.SetActive(false); Bestscore.gameObject.SetActive(true);}
		// Logged on both opening and closing.
		LANRIDORFlurry2.Instance.pSetEventStr("Present");
	}
	public void ShowShop(){
		
		
		if(shop.activeSelf==false){
			shop.SetActive(true);
			advs.SetActive(false);
			shops.sprite = activ_shop[theme()];
			virals.sprite = normal_viral;
			viral.SetActive(false);
			settings.sprite = normal_settings;
			setting.SetActive(false);
			random_gift.SetActive(false);
			gifts.sprite = normal_gift;
			Bestscore.gameObject.SetActive(false);
			}
		else {shops.sprite = normal_shop;shop.SetActive(false);Bestscore.gameObject.SetActive(true);}
	}
	public void ShowViral(){
		if(viral.activeSelf==false){
			advs.SetActive(false);
			viral.SetActive(true);
			random_gift.SetActive(false);
			gifts.sprite = normal_gift;
			virals.sprite = activ_viral[theme()];
			// viral's first child must carry an Interface.
			viral.transform.GetChild(0).gameObject.GetComponent<Interface>().ChangeInterface();
			settings.sprite = normal_settings;
			setting.SetActive(false);
			shops.sprite = normal_shop;
			shop.SetActive(false);
			Bestscore.gameObject.SetActive(false);
			}
		else {virals.sprite = normal_viral;viral.SetActive(false); Bestscore.gameObject.SetActive(true);}
	}
	public void ChangeInterfaces(){
		foreach (Interface item in FindObjectsOfType<Interface>()) {
			item.ChangeInterface();
		}
	}
	/// <summary>
	/// Logs "Rate us" for every URL opened through this method.
	/// </summary>
	public void URLS(string url){
		Application.OpenURL(url);
		LANRIDORFlurry2.Instance.pSetEventStr("Rate us");
	}
	public void ShowLeaderbord()
	{
		// Signs in first and shows the leaderboard only on success. The event is logged either
		// way.
		if(!PlayGamesPlatform.Instance.localUser.authenticated){
			PlayGamesPlatform.Instance.localUser.Authenticate((bool succes) => {if(succes) PlayGamesPlatform.Instance.ShowLeaderboardUI();});
		}
		else
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		LANRIDORFlurry2.Instance.pSetEventStr("Leaderboard");
	}

	public void ShowSetting(){
		if(setting.activeSelf==false){
			advs.SetActive(false);
			setting.SetActive(true);
			random_gift.SetActive(false);
			gifts.sprite = normal_gift;
			settings.sprite = activ_settings[theme()];
			setting.transform.GetChild(0).gameObject.GetComponent<Interface>().ChangeInterface();
			viral.SetActive(false);
			virals.sprite = normal_viral;
			shops.sprite = normal_shop;
			shop.SetActive(false);
			Bestscore.gameObject.SetActive(false);
		}
		else{settings.sprite = normal_settings;setting.SetActive(false); Bestscore.gameObject.SetActive(true);}
	}
	public void FollowUs()
	{
		// Russian-language systems get a different page and log an event. The other branch logs
		// nothing.
		if(Application.systemLanguage == SystemLanguage.Russian)
		{
		    Application.OpenURL("https://vk.com/example_studio");
			LANRIDORFlurry2.Instance.pSetEventStr("Vk");
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/ExampleStudioGames");
		}
	}
	public void Play()
	{
		// Scene index 1 is the game scene that GameInterface.Restart also loads.
		Application.LoadLevel(1);
	}
	public void Click()
	{
		Sounds.instance.Play("tap_gui");
	}
	/// <summary>
	/// Saves the new total to Profile first, then shows the saved value.
	/// </summary>
	public void AddCoin(int value){
		Profile.instance.setMoney(Profile.instance.getMoney()+value);
		Coin.text = Profile.instance.getMoney().ToString();
	}
}
