/*
 * Runs one level by counting the time down and counting picked-up coins against the Coin-tagged
 * objects found at start. LevelCleared ends the round once every coin is collected, and GameOver
 * ends it when time reaches zero. Each ending adds its own menu and, when util.amazon is false,
 * spawns the promo. Both then share EndGame, which stops the car, shows an interstitial and
 * removes the mobile controls.
 */
using UnityEngine;

public class DGameManager : MonoBehaviour
{
	public static DGameManager instance;
	
	public AudioClip coinPickupSound;
	public GameObject crossPromo;
	
	public GameObject pointer;
	public Vector3 pointerOffset = new Vector3();
	
	public bool playing;
	
	void Awake()
	{
		instance = this; 
		playing = true;
	}
	
	private Utility util;
	
	private Transform car;
	
	private AudioSource m_audio;	
	
	public float time;
	
	[HideInInspector]
	public int currentCoins;
	
	public int maxCoins;

	public GameObject[] coins;
	
	void Start()
	{
		util = Utility.instance;
		
		car = GameObject.FindGameObjectWithTag("car").transform;
		
		maxCoins = GameObject.FindGameObjectsWithTag("Coin").Length;

		coins = GameObject.FindGameObjectsWithTag("Coin");

		gameObject.AddComponent<MenuIngame>();
		gameObject.AddComponent<AudioSource>();
		m_audio = gameObject.GetComponent<AudioSource>();

		coinPickupSound = Resources.Load("CoinPickUp",typeof(AudioClip)) as AudioClip;
		crossPromo = Resources.Load("CrossPromo",typeof(GameObject)) as GameObject;
		
	}
	
	void Update()
	{
		if(playing)
		{
			time -= Time.deltaTime;
			// Clamping at zero keeps FormatedTime from showing negative time; EndGame sets playing
			// to false, so this fires only once.
			if(time <= 0)
			{
				time = 0;
				GameOver();
			}
		}
	}
	
	
	private void EndGame()
	{
		gameObject.GetComponent<MenuIngame>().enabled = false;
		
		car.SendMessage("DisableCarScript");
		playing = false;
		util.Interstitial();
		
		Destroy(GameObject.Find("MobileControls"));
	}
	
	public void AddCoin()
	{
		currentCoins += 1;
		m_audio.PlayOneShot(coinPickupSound);
		
		if(currentCoins >= maxCoins)
		{
			LevelCleared();
		}
	}
	
	
	public void GameOver()
	{
		if(playing)
		{
			gameObject.AddComponent<MenuGameOver>();
			
			if(!util.amazon)
			{
				Instantiate(crossPromo);
			}
			
			EndGame();
		}
	}
	
	public void LevelCleared()
	{
		if(playing)
		{
			gameObject.AddComponent<MenuCleared>();
			
			if(!util.amazon)
			{
				Instantiate(crossPromo);
			}
			
			// Keeps only the highest cleared scene index, so replaying an earlier level leaves the
			// stored value unchanged.
			if(Application.loadedLevel > PlayerPrefs.GetInt("level"))
			{
				PlayerPrefs.SetInt("level", Application.loadedLevel);
			}
			
			EndGame();
		}
	}
	
	public string FormatedTime()
	{
		// Shows minutes and zero-padded seconds: 125.7 seconds truncates to 125 and displays as
		// 2:05.
		return string.Format( "{0}:{1:00}",((int)time / 60) , (int)time %60);
	}
	
}
