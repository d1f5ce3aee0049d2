/*
 * Drives the in-game HUD on the camera object: score, coins, pause, settings and the fail flow.
 * ChangeCounter raises the score and, at every 50-point milestone, speeds up the camera's climb
 * and strengthens jumps. Fail increments a failure count stored in Profile. Below three failures,
 * the boom coroutine shakes the camera and then shows the score screen. From three failures on, it
 * freezes the climb and offers Continue, which RestartAfterAdvs undoes. Start has to run first,
 * because it fetches the Follow and Movement references that the other methods use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GooglePlayGames;


public class GameInterface : MonoBehaviour {
	public GameObject Pause;
	public GameObject dark;
	public GameObject Failscreen;
	public GameObject Continue;
	public GameObject textcool;
	public GameObject newbest;
	public GameObject advs;
	public GameObject adder;
	public GameObject setting;
	public Text score_txt;
	public Text bestscore;
	public Text count_coin;
	public Image settings;
	public Sprite[] activ_settings;
	public Sprite normal_settings;
	public AnimationCurve hlop;
	Follow camfollow;
	float timer;

	public GameObject Player;
	Movement movement;
	int clock;

	public int score;
	public Text counter;
	static GameInterface _instance;
	/// <summary>
	/// Finds the first GameInterface in the scene and caches it. It returns null if the scene has
	/// none.
	/// </summary>
	public static GameInterface instance 
	{
		
		get{
			if (_instance == null)
			{
				
				_instance = GameObject.FindObjectOfType<GameInterface>();
				
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		// The next score milestone. It starts at 50 and grows by 50 each time it is reached.
		clock = 50;
		// Follow must sit on this same GameObject. boom also shakes this transform.
		camfollow = GetComponent<Follow>();
		counter.text = 0.ToString();
		count_coin.text = Profile.instance.getMoney().ToString();
		ChangeInterfaces();
		movement = FindObjectOfType<Movement>();
	}
	public void ChangeInterfaces(){
		foreach (Interface item in FindObjectsOfType<Interface>()) {
			item.ChangeInterface();
		}
	}
	public void ShowADVS()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			if(advs.activeSelf==false)advs.SetActive(true);
			else advs.SetActive(false);
		}
	}
	public void AddCoin(int value){
		Profile.instance.setMoney(Profile.instance.getMoney()+value);
		count_coin.text = Profile.instance.getMoney().ToString();
	}
	/// <summary>
	/// The score only ever rises. Example: score 49 and value 50 set score to 50. Since clock is
	/// 50, this shows "PERFECT", adds 0.5 to upspeed, moves clock to 100 and adds 1 to strongjump.
	/// The camera starts climbing once the score reaches 5.
	/// </summary>
	public void ChangeCounter(int value){
		if(value > score){
			counter.text = value.ToString();
			score = value;
		}
		if(score>=5 && !camfollow.move){
			camfollow.move=true;
		}
		if(score >= clock)
		{
			YOUCOOL("PERFECT");
			camfollow.upspeed+=0.5f;
			clock+=50;
			movement.strongjump++;
		}
	}
	public void Fail(){
		Profile.instance.setFailures(Profile.instance.getFailures()+1);
		if(Profile.instance.getFailures()<3)
		{
			StartCoroutine(boom());
		}
		else
		{
			// Kept so that RestartAfterAdvs can restore the climb speed.
			savedUpspeed = camfollow.upspeed;
			camfollow.upspeed = 0;
			dark.SetActive(true);
			Continue.SetActive(true);
			adder.SetActive(true);
		}
	}
	private float savedUpspeed;
	public void ShowFail(){
		dark.SetActive(true);
		Failscreen.SetActive(true);
		score_txt.text = "Score: " + score.ToString();
		// Shows the stored best before it is updated below, so a new record displays the previous
		// best.
		bestscore.text = "Best Score: " + Profile.instance.getScore();
		if(score > Profile.instance.getScore()){
			Profile.instance.setScore(score);
			// Reports only a new best to the Play Games leaderboard. The callback only prints on
			// success.
			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score,"YOUR_LEADERBOARD_ID",(bool succes) => {
				if(succes) print ("Done");
			});
			newbest.SetActive(true);
			// Invoke finds the method by its string name, so renaming unshowbst breaks this call.
			Invoke("unshowbst",2);
		}
	}
	void unshowbst(){
		newbest.SetActive(false);
	}
	public void RestartAfterAdvs()
	{
		dark.SetActive(false);
		Continue.SetActive(false);
		camfollow.upspeed = savedUpspeed;
		// Puts the player back at x 0, at the camera's current height.
		Player.transform.position = new Vector3(0,transform.position.y,0);
		Player.SetActive(true);
		movement.Restart();
		movement.UPWARD(15);
	}
	/// <summary>
	/// Each step waits about one frame, sets x from hlop at timer and adds ten times deltaTime to
	/// timer, then starts a fresh coroutine for the next step. Once timer reaches 1, which takes
	/// roughly 0.1 s of frames, it shows the fail screen.
	/// </summary>
	IEnumerator boom(){
		
		if(timer<1){
			yield return new WaitForSeconds(Time.deltaTime);
			transform.position = new Vector3(hlop.Evaluate(timer), transform.position.y, transform.position.z);
			timer += Time.deltaTime*10;
			StartCoroutine(boom());
		}
		else
		{
			ShowFail();
		}
	}
	public void YOUCOOL(string whocool){
		GameObject text = Instantiate(textcool);
		text.transform.SetParent(transform);
		// Placed relative to this camera object, at (-5, 3, 10).
		text.transform.localPosition = new Vector3(-5,3,10);
		text.GetComponent<SUPATEXT>().WHATTEXT = whocool;
	}
	public void Home(){
		Application.LoadLevel(0);
	}
	public void Restart(){
		Application.LoadLevel(1);
		LANRIDORFlurry2.Instance.pSetEventStr("Replay");
	}
	/// <summary>
	/// Returns the last of the six themes marked active (value 2), or 0 if none is marked.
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
	public void ShowSetting(){
		if(setting.activeSelf==false){setting.SetActive(true);settings.sprite = activ_settings[theme()];}
		else {settings.sprite = normal_settings;setting.SetActive(false);}
	}
	public void Click()
	{
		Sounds.instance.Play("tap_gui");
	}
	public void Paused(bool onoff = true)
	{
		dark.SetActive(onoff);
		Pause.SetActive(onoff);
		adder.SetActive(onoff);
		if(onoff){
			// Freezing timeScale stops every motion scaled by Time.deltaTime. Paused(false) sets
			// it back to 1.
			Time.timeScale = 0;
			LANRIDORFlurry2.Instance.pSetEventStr("Pause");
		}
		else Time.timeScale = 1;
	}
}
