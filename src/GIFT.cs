/*
 * Runs a timed gift button that grants one random item the player does not own yet, or coins. When
 * the panel is enabled and the Profile bonus timer is at zero, the button calls Gift. Gift
 * rebuilds the unowned lists, lets Randomizer pick a kind, writes the prize to Profile and starts
 * ShowGift. ShowGift reads the prizeId and whichprize fields that Gift sets, waits, then rebinds
 * the button to takegift. takegift restarts the timer. While the timer runs and the network is
 * reachable over LAN, CheckInternet turns the button into Skip instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GIFT : MonoBehaviour {
	/// <summary>
	/// Indices whose Profile value is 0, treated as not owned yet. checkAvaliable rebuilds these
	/// lists.
	/// </summary>
	List<int> skins;
	List<int> themes;
	List<int> music;
	public Sprite[] skine;
	public Sprite[] theme;
	public Sprite[] questigift;
	public Button giftbutt;
	public GameObject Caunter;
	public Image GUFT;
	public GameObject Reward;
	public GameObject skip;
	public GameObject gifter;

	public GameObject forMus;
	public Text forMus_text;
	public string[] musTexts;
	/// <summary>
	/// Set by Gift and Randomizer, then read by ShowGift, so they must be set before ShowGift runs.
	/// </summary>
	int prizeId;
	string whichprize;
	void Start () {
		checkAvaliable();
	}

	void OnEnable () {
		CheckInternet();
		if(Profile.instance.getTimeForBonus()<=0){
			Caunter.SetActive(false);
			GUFT.sprite = questigift[1];
			giftbutt.onClick.RemoveAllListeners();
			giftbutt.onClick.AddListener(() => Gift ());
		}
	
	}
	void ChangeState(bool canskip)
	{
		if(canskip)
		{
			skip.SetActive(true);
			gifter.SetActive(false);
			giftbutt.onClick.RemoveAllListeners();
			giftbutt.onClick.AddListener(() => Skip ());
		}
		else
		{
			skip.SetActive(false);
			gifter.SetActive(true);
			Caunter.SetActive(false);
			GUFT.sprite = questigift[1];
			giftbutt.onClick.RemoveAllListeners();
			giftbutt.onClick.AddListener(() => Gift ());
		}
	}
	void CheckInternet()
	{
		// Skip mode needs both a LAN connection and a running timer. In every other case the
		// button keeps its current binding.
		if((Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)&&(Profile.instance.getTimeForBonus()> 0)){ChangeState(true);}
	}
	void checkAvaliable()
	{
		skins = new List<int>();
		themes = new List<int>();
		music = new List<int>();
		// Checks 32 skin slots, and six slots each for music and themes.
		for(int i = 0; i<32;i++)
		{
			if(Profile.instance.getSkin(i)==0){
				skins.Add(i);
			}
		}
		for(int i = 0; i<6;i++)
		{
			if(Profile.instance.getMusics(i)==0){
				music.Add(i);
			}
		}
		for(int i = 0; i<6;i++)
		{
			if(Profile.instance.getTheme(i)==0){
				themes.Add(i);
			}
		}
	}
	public void ChangeInterfaces(){
		foreach (Interface item in transform.GetComponentsInChildren<Interface>()) {
			item.ChangeInterface();
		}
	}


	public void Skip()
	{
		Profile.instance.SetTimeForBonus(0); 
		Instantiate(Reward);
		ChangeState(false);
	}
	public void Gift(){
		
		checkAvaliable();
		print(Profile.instance.getTimeForBonus());
		// Only exactly zero grants a prize. Skip sets the timer to 0 so that this branch runs.
		if(Profile.instance.getTimeForBonus()==0){
			int rand = Randomizer();
			switch(rand)
			{
			case 0:
				// The integer Random.Range excludes its maximum, so the index stays below Count.
				// Randomizer offers a kind only when its list is non-empty.
				prizeId = skins[Random.Range (0, skins.Count)];
				Profile.instance.setSkin(prizeId , 1);
				break;
			case 1:
				prizeId = themes[Random.Range (0, themes.Count)];
				Profile.instance.setThemes(prizeId,1);
				break;
			case 2:
				prizeId = music[Random.Range (0, music.Count)];
				Profile.instance.setMusics(prizeId,1);
				break;
			case 3:
				Menu.instance.AddCoin(10);
				break;

			}

			print (rand);
			StartCoroutine(ShowGift());
		}
		print("opla");
	}
	IEnumerator ShowGift(){
		giftbutt.interactable = false;
		Caunter.SetActive(false);
		switch(whichprize)
		{
		case "skins":
			GUFT.sprite = skine[prizeId];
			break;
		case "mus":
			GUFT.gameObject.SetActive(false);
			forMus.SetActive(true);
			forMus_text.text = musTexts[prizeId];
			break;
		case "themes":
			GUFT.sprite = theme[prizeId];
			break;
		case "money":
			GUFT.sprite = questigift[2];
			break;
		}
		
		// Keeps the prize on screen with the button disabled for 1.5 s. After that, the next tap
		// goes to takegift.
		yield return new WaitForSeconds(1.5f);
		giftbutt.onClick.RemoveAllListeners();
		giftbutt.onClick.AddListener(() => takegift ());
		giftbutt.interactable = true;
	}

	public void takegift()
	{
		GUFT.gameObject.SetActive(true);
		forMus.SetActive(false);
		GUFT.sprite = questigift[0];
		Caunter.SetActive(true);
		// Sets the timer to 14400, so neither OnEnable nor Gift grants again until Profile reports
		// zero.
		Profile.instance.SetTimeForBonus(14400);
		giftbutt.onClick.RemoveAllListeners();
		// If the Skip condition holds, this rebinds the button to Skip. Otherwise the button is
		// left with no listener.
		CheckInternet();
	}
	/// <summary>
	/// Coins (3) are always a candidate, so kinds is never empty and each available kind is equally
	/// likely. Example: with no skins left, kinds is {3,2,1}, so each has a 1/3 chance. The final
	/// switch sets whichprize from the kind actually drawn.
	/// </summary>
	int Randomizer(){
		List<int> kinds = new List<int>();
		kinds.Add(3);
		if(skins.Count>0)kinds.Add(0);
		if(music.Count>0){kinds.Add(2);whichprize = "mus";}
		if(themes.Count>0){kinds.Add(1);whichprize="themes";}
		int num = kinds[Random.Range(0,kinds.Count)];
		switch(num)
		{
		case 0:whichprize="skins";break;
		case 1:whichprize="themes";break;
		case 2:
			whichprize="mus";
			break;
		case 3:
			whichprize="money";
			break;
		}
		return num;
	}
}
