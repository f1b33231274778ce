/*
 * Runs a timed checkpoint level on a single moving trigger. Start picks this run's money rewards
 * and places the point at the first spawn. Each trigger entry counts one point down and moves the
 * point to the next spawn. Update counts the timer down and refreshes the labels. When the count
 * reaches zero, Update pays out money, grades stars by the time left and shows the result panels.
 * When the timer reaches zero, it shows the timeout panels instead. The end flag stops the
 * countdown and keeps the reward from being paid again.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Point : MonoBehaviour
{
	[Header ("перемешаемый объект")]
	public GameObject point;
	[Header ("писок спавнов точки")]
	public GameObject[] spawnPoints;
	[Header ("массив активных окон")]
	public GameObject[] menu;
	[Header ("звезды")]
	public GameObject[] stars;
	[Header ("денюжные коэффиценты")]
	public int[] moneyRandomCoef;

	[Header ("миниекранная таймер анлайн")]
	public UILabel timer;
	public UILabel points;
	public UILabel money;
	public UILabel myTime;
	public UILabel complite;

	[Header ("кастомный таймер на уровне")]
	public float myTimer;
	[Space(10)]
	[Header ("текущий уровень")]
	public string myLevel;
	public string loadLevel;
	public string complete;
	public int time1, time2, time3, time4, time5;
	/// <summary>
	/// Five reward tiers rolled once per run in Start, one for each star band.
	/// </summary>
	private int moneyCoef1, moneyCoef2, moneyCoef3, moneyCoef4, moneyCoef5;

	[Header ("points count")]
	public int pointCount;
	[Header ("maxPointsCount")]
	public int maxPointCount;

	/// <summary>
	/// Money balance read at Start; each payout writes this value plus the reward.
	/// </summary>
	private int rcount; 
	/// <summary>
	/// Index into spawnPoints of the spawn currently in use.
	/// </summary>
	private int num;

	private int starsCount;

	private bool end;

	private int bestStars;

	void Start()
	{
		EasyFader.FadeOut(Color.black, 1);
		// The payout later adds to this snapshot, not to a fresh read of the key.
		rcount = ObscuredPrefs.GetInt ("rcount");

		// Tier n uses the range from moneyRandomCoef[n-1] to moneyRandomCoef[n], so the array
		// needs at least six entries. With Unity's int Random.Range the upper bound is excluded,
		// so {50,100,...} gives moneyCoef1 from 50 to 99.
		moneyCoef1 = Random.Range(moneyRandomCoef[0], moneyRandomCoef[1]);
		moneyCoef2 = Random.Range(moneyRandomCoef[1], moneyRandomCoef[2]);
		moneyCoef3 = Random.Range(moneyRandomCoef[2], moneyRandomCoef[3]);
		moneyCoef4 = Random.Range(moneyRandomCoef[3], moneyRandomCoef[4]);
		moneyCoef5 = Random.Range(moneyRandomCoef[4], moneyRandomCoef[5]);

		Spawn();
	}

	void Update()
	{
		if(myTimer >= 0 && !end)
		{
			myTimer -= Time.deltaTime;
			if(myTimer < 0) myTimer = 0;
			// For example, 125.4 seconds left gives minutes = 2 and seconds = 5, shown as "2:05".
			int minutes = Mathf.FloorToInt (myTimer / 60);
			int seconds = Mathf.FloorToInt (myTimer - (60 * minutes));
			string timeText = string.Format ("{0:0}:{1:00}", minutes, seconds);

			string myPoints = string.Format ("{0}/{1}", pointCount, maxPointCount);
			timer.text = timeText;
			points.text = myPoints;
			myTime.text = timeText;
		}

		if(pointCount == 0 && !end)
		{
			// Holds the best star count saved for this level, so the checks below only raise it
			// and never lower it.
			bestStars = ObscuredPrefs.GetInt(myLevel);

			menu [0].SetActive (false);
			menu [2].SetActive (false);
			menu [1].SetActive (true);
			menu [3].SetActive (true);
			complite.text = "уровень пройден";

			PlayerPrefsX.SetBool(complete, true);

			// The more time is left, the higher the band. Time at or below time1 earns a fixed 120
			// and no star. Each band from time1 to time5 adds one star, and the matching moneyCoef
			// is paid.
			if(myTimer <= time1)
			{
				ObscuredPrefs.SetInt("rcount", rcount + 120);
				money.text = "120";

				Debug.Log("viplatil 0");
				end = true;
			}
			if(myTimer >= time1 && myTimer <= time2)
			{
				ObscuredPrefs.SetInt("rcount", rcount + moneyCoef1);
				money.text = string.Empty + moneyCoef1;
				if(bestStars <= 1)
				{
					ObscuredPrefs.SetInt(myLevel, 1);
				}
				stars[0].SetActive(true);
				stars[1].SetActive(false);
				stars[2].SetActive(false);
				stars[3].SetActive(false);
				stars[4].SetActive(false);

				Debug.Log("viplatil 1");
				end = true;
			}
			if(myTimer >= time2 && myTimer <= time3)
			{
				ObscuredPrefs.SetInt("rcount", rcount + moneyCoef2);
				money.text = string.Empty + moneyCoef2;
				if(bestStars <= 2)
				{
					ObscuredPrefs.SetInt(myLevel, 2);
				}
				stars[0].SetActive(true);
				stars[1].SetActive(true);
				stars[2].SetActive(false);
				stars[3].SetActive(false);
				stars[4].SetActive(false);

				Debug.Log("viplatil 2");
				end = true;
			}
			if(myTimer >= time3 && myTimer <= time4)
			{
				ObscuredPrefs.SetInt("rcount", rcount + moneyCoef3);
				money.text = string.Empty + moneyCoef3;
				if(bestStars <= 3)
				{
					ObscuredPrefs.SetInt(myLevel, 3);
				}
				stars[0].SetActive(true);
				stars[1].SetActive(true);
				stars[2].SetActive(true);
				stars[3].SetActive(false);
				stars[4].SetActive(false);

				Debug.Log("viplatil 3");
				end = true;
			}
			if(myTimer >= time4 && myTimer <= time5)
			{
				ObscuredPrefs.SetInt("rcount", rcount + moneyCoef4);
				money.text = string.Empty + moneyCoef4;
				if(bestStars <= 4)
				{
					ObscuredPrefs.SetInt(myLevel, 4);
				}
				stars[0].SetActive(true);
				stars[1].SetActive(true);
				stars[2].SetActive(true);
				stars[3].SetActive(true);
				stars[4].SetActive(false);

				Debug.Log("viplatil 4");
				end = true;
			}
			if(myTimer >= time5)
			{
				ObscuredPrefs.SetInt("rcount", rcount + moneyCoef5);
				money.text = string.Empty + moneyCoef5;
				if(bestStars <= 5)
				{
					ObscuredPrefs.SetInt(myLevel, 5);
				}
				stars[0].SetActive(true);
				stars[1].SetActive(true);
				stars[2].SetActive(true);
				stars[3].SetActive(true);
				stars[4].SetActive(true);

				Debug.Log("viplatil 5");
				end = true;
			}
		}

		//завершение уровня по времени

		if(myTimer <= 0)
		{

			menu[0].SetActive (false);
			menu[2].SetActive (false);
			menu[3].SetActive (false);
			menu[1].SetActive (true);

			end = true;

			myTime.text = "0";
			complite.text = "ВРЕМЯ ВЫШЛО";
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Once the last point is reached there is no next spawn, so later entries count nothing.
		if(pointCount <= 0) return;
		// Because Start used index 0, spawnPoints needs one entry more than the starting
		// pointCount.
		num++;
		pointCount--;
		Spawn();
	}

	void Spawn()
	{
		point.transform.position = spawnPoints[num].transform.position;
	}

	void ToGarage()
	{
		// The scene loads only in the fade's completion callback, after the screen has gone black.
		EasyFader.FadeIn(Color.black, 1, OnGarage);
	}

	void OnGarage()
	{
		Application.LoadLevel("Garage");
	}

	public void LLevel()
	{
		// Public counterpart of ToGarage; loads the scene named in loadLevel.
		EasyFader.FadeIn(Color.black, 1, OnLoadLevel);
	}

	void OnLoadLevel()
	{
		Application.LoadLevel(loadLevel);
	}
}
