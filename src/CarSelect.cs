/*
 * Runs a car-selection screen that loads the saved balance, saved car index and ownership flags
 * from ObscuredPrefs, then shows one car at a time. Init reads that stored state and hands off to
 * SelectCar, which redraws everything from selectedCar: the visible model, the arrows, the name
 * and price, three stat bars, which of three buttons appears, and the chosen/select label. CarPlus
 * and CarMinus move selectedCar and redraw. Select and BuyCar write prefs and update nowSelected.
 * CarSelectMenu and MainMenu swap the two menu roots, move the Menu camera and re-run Init, so
 * browsing always restarts from saved state.
 */
using System;
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
public class CarSelect : MonoBehaviour
{
	/// <summary>
	/// One object per car. Its index is the value stored under "selectedPlayer" and also indexes
	/// buyingCars and toBoolPrefs. Every element needs a CarTuningLoad component, because SelectCar
	/// reads its materials.
	/// </summary>
	public GameObject[] cars;

	public Cubemap cubemap;

	public GameObject carPlus;

	public GameObject carMinus;

	/// <summary>
	/// Index 0 is the car-select root and index 1 is the main-menu root, judging by how
	/// CarSelectMenu and MainMenu toggle them.
	/// </summary>
	public GameObject[] menu;

	/// <summary>
	/// Index 0 is shown for an owned car, index 1 for an affordable unowned car, and index 2 when
	/// the balance is below the price.
	/// </summary>
	public GameObject[] buttons;

	/// <summary>
	/// Ownership flags, refilled from the toBoolPrefs keys by UpdateBuyinCars. That loop runs to
	/// this array's length, so toBoolPrefs must be at least as long.
	/// </summary>
	public bool[] buyingCars;

	/// <summary>
	/// Index 0 holds the car name, index 1 the price or stock text, and index 2 the balance.
	/// </summary>
	public UILabel[] carInfo;

	public UISlider[] progresBars;
	
	public string[] toBoolPrefs;

	public Menu mn;

	public UILabel vibrana;

	/// <summary>
	/// Index of the car being viewed, which can differ from the saved one while the user browses.
	/// </summary>
	private ObscuredInt selectedCar;

	/// <summary>
	/// Price of the viewed car, set by the switch in SelectCar. Both the affordability check and
	/// BuyCar read it.
	/// </summary>
	private ObscuredInt cena;

	/// <summary>
	/// Last valid index into cars. For example, 23 cars give 22, which is the highest switch case.
	/// </summary>
	private ObscuredInt len;

	private ObscuredInt money;

	/// <summary>
	/// Index last written to "selectedPlayer", compared with selectedCar to choose the label text.
	/// </summary>
	private ObscuredInt nowSelected;
	
	/// <summary>
	/// Caches the analytics object and the Menu component before Init, because later handlers call
	/// into both.
	/// </summary>
	private void Start()
	{
		googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
		this.mn = base.GetComponent<Menu>();
		this.Init();
	}
	/// <summary>
	/// Discards any browsing position by resetting the viewed car to the saved one, then reloads
	/// flags and redraws.
	/// </summary>
	private void Init()
	{
		this.len = this.cars.Length - 1;
		this.money = ObscuredPrefs.GetInt("rcount");
		this.selectedCar = ObscuredPrefs.GetInt("selectedPlayer");
		this.nowSelected = this.selectedCar;
		UnityEngine.Debug.Log("Sohranennaya mashina № " + this.selectedCar);
		this.UpdateBuyinCars();
		this.SelectCar();
	}
	private void SelectCar()
	{
		this.carInfo[2].text = Localization.Get("Money") + this.money;
		// Hides every car so that only the one activated below stays visible.
		for (int i = 0; i <= this.len; i++)
		{
			this.cars[i].SetActive(false);
		}
		// Assigns the cubemap to the car's materials on every redraw, before the car is shown.
		Material[] materials = this.cars[this.selectedCar].GetComponent<CarTuningLoad>().materials;
		for (int j = 0; j < materials.Length; j++)
		{
			materials[j].SetTexture("_Cube", this.cubemap);
		}
		this.cars[this.selectedCar].SetActive(true);
		// The minus arrow shows for indices 1..len and the plus arrow for 0..len-1. At 0 only plus
		// is visible; at len only minus.
		if (this.selectedCar <= this.len && this.selectedCar > 0)
		{
			this.carMinus.SetActive(true);
		}
		else
		{
			this.carMinus.SetActive(false);
		}
		if (this.selectedCar < this.len && this.selectedCar >= 0)
		{
			this.carPlus.SetActive(true);
		}
		else
		{
			this.carPlus.SetActive(false);
		}
		// Each case sets the name key, price text, cena and three bar values. Case 0 shows "Stock"
		// with a price of 0. An index with no case keeps the texts and cena of the previously
		// viewed car.
		switch (this.selectedCar)
		{
		case 0:
			this.carInfo[0].text = Localization.Get("ZAZ965");
			this.carInfo[1].text = Localization.Get("Stock");
			this.cena = 0;
			this.progresBars[0].value = 0.43f;
			this.progresBars[1].value = 0.31f;
			this.progresBars[2].value = 0.6f;
			break;
		case 1:
			this.carInfo[0].text = Localization.Get("ZAZ968");
			this.carInfo[1].text = Localization.Get("Price") + "10500";
			this.cena = 10500;
			this.progresBars[0].value = 0.48f;
			this.progresBars[1].value = 0.37f;
			this.progresBars[2].value = 0.55f;
			break;
		case 2:
			this.carInfo[0].text = Localization.Get("UAZ3741");
			this.carInfo[1].text = Localization.Get("Price") + "18900";
			this.cena = 18900;
			this.progresBars[0].value = 0.54f;
			this.progresBars[1].value = 0.46f;
			this.progresBars[2].value = 0.72f;
			break;
		case 3:
			this.carInfo[0].text = Localization.Get("AZLK412");
			this.carInfo[1].text = Localization.Get("Price") + "21900";
			this.cena = 21900;
			this.progresBars[0].value = 0.62f;
			this.progresBars[1].value = 0.42f;
			this.progresBars[2].value = 0.67f;
			break;
		case 4:
			this.carInfo[0].text = Localization.Get("VAZ1111");
			this.carInfo[1].text = Localization.Get("Price") + "28200";
			this.cena = 28200;
			this.progresBars[0].value = 0.7f;
			this.progresBars[1].value = 0.52f;
			this.progresBars[2].value = 0.57f;
			break;
		case 5:
			this.carInfo[0].text = Localization.Get("VAZ2101");
			this.carInfo[1].text = Localization.Get("Price") + "24100";
			this.cena = 24100;
			this.progresBars[0].value = 0.64f;
			this.progresBars[1].value = 0.43f;
			this.progresBars[2].value = 0.68f;
			break;
		case 6:
			this.carInfo[0].text = Localization.Get("VAZ2102");
			this.carInfo[1].text = Localization.Get("Price") + "25300";
			this.cena = 25300;
			this.progresBars[0].value = 0.64f;
			this.progresBars[1].value = 0.49f;
			this.progresBars[2].value = 0.72f;
			break;
		case 7:
			this.carInfo[0].text = Localization.Get("VAZ2103");
			this.carInfo[1].text = Localization.Get("Price") + "32400";
			this.cena = 32400;
			this.progresBars[0].value = 0.7f;
			this.progresBars[1].value = 0.51f;
			this.progresBars[2].value = 0.73f;
			break;
		case 8:
			this.carInfo[0].text = Localization.Get("VAZ2104");
			this.carInfo[1].text = Localization.Get("Price") + "33200";
			this.cena = 33200;
			this.progresBars[0].value = 0.7f;
			this.progresBars[1].value = 0.57f;
			this.progresBars[2].value = 0.75f;
			break;
		case 9:
			this.carInfo[0].text = Localization.Get("VAZ2105");
			this.carInfo[1].text = Localization.Get("Price") + "38700";
			this.cena = 38700;
			this.progresBars[0].value = 0.7f;
			this.progresBars[1].value = 0.61f;
			this.progresBars[2].value = 0.74f;
			break;
		case 10:
			this.carInfo[0].text = Localization.Get("VAZ2106");
			this.carInfo[1].text = Localization.Get("Price") + "47100";
			this.cena = 47100;
			this.progresBars[0].value = 0.75f;
			this.progresBars[1].value = 0.65f;
			this.progresBars[2].value = 0.7f;
			break;
		case 11:
			this.carInfo[0].text = Localization.Get("VAZ2107");
			this.carInfo[1].text = Localization.Get("Price") + "45100";
			this.cena = 45100;
			this.progresBars[0].value = 0.75f;
			this.progresBars[1].value = 0.6f;
			this.progresBars[2].value = 0.7f;
			break;
		case 12:
			this.carInfo[0].text = Localization.Get("VAZ2108");
			this.carInfo[1].text = Localization.Get("Price") + "42300";
			this.cena = 42300;
			this.progresBars[0].value = 0.8f;
			this.progresBars[1].value = 0.55f;
			this.progresBars[2].value = 0.71f;
			break;
		case 13:
			this.carInfo[0].text = Localization.Get("VAZ2109");
			this.carInfo[1].text = Localization.Get("Price") + "46500";
			this.cena = 46500;
			this.progresBars[0].value = 0.81f;
			this.progresBars[1].value = 0.57f;
			this.progresBars[2].value = 0.72f;
			break;
		case 14:
			this.carInfo[0].text = Localization.Get("VAZ21099");
			this.carInfo[1].text = Localization.Get("Price") + "52800";
			this.cena = 52800;
			this.progresBars[0].value = 0.82f;
			this.progresBars[1].value = 0.6f;
			this.progresBars[2].value = 0.73f;
			break;
		case 15:
			this.carInfo[0].text = Localization.Get("AZLK2141");
			this.carInfo[1].text = Localization.Get("Price") + "45200";
			this.cena = 45200;
			this.progresBars[0].value = 0.8f;
			this.progresBars[1].value = 0.6f;
			this.progresBars[2].value = 0.75f;
			break;
		case 16:
			this.carInfo[0].text = Localization.Get("GAZ24");
			this.carInfo[1].text = Localization.Get("Price") + "69990";
			this.cena = 69990;
			this.progresBars[0].value = 0.8f;
			this.progresBars[1].value = 0.82f;
			this.progresBars[2].value = 0.76f;
			break;
		case 17:
			this.carInfo[0].text = Localization.Get("GAZ21");
			this.carInfo[1].text = Localization.Get("Price") + "58700";
			this.cena = 58700;
			this.progresBars[0].value = 0.78f;
			this.progresBars[1].value = 0.8f;
			this.progresBars[2].value = 0.75f;
			break;
		case 18:
			this.carInfo[0].text = Localization.Get("LADAPriora");
			this.carInfo[1].text = Localization.Get("Price") + "75000";
			this.cena = 75000;
			this.progresBars[0].value = 0.85f;
			this.progresBars[1].value = 0.88f;
			this.progresBars[2].value = 0.8f;
			break;
		case 19:
			this.carInfo[0].text = Localization.Get("VAZ2110");
			this.carInfo[1].text = Localization.Get("Price") + "58900";
			this.cena = 58900;
			this.progresBars[0].value = 0.8f;
			this.progresBars[1].value = 0.78f;
			this.progresBars[2].value = 0.8f;
			break;
		case 20:
			this.carInfo[0].text = Localization.Get("VAZ2114");
			this.carInfo[1].text = Localization.Get("Price") + "64900";
			this.cena = 64900;
			this.progresBars[0].value = 0.82f;
			this.progresBars[1].value = 0.8f;
			this.progresBars[2].value = 0.8f;
			break;
		case 21:
			this.carInfo[0].text = Localization.Get("VAZ2115");
			this.carInfo[1].text = Localization.Get("Price") + "66900";
			this.cena = 66900;
			this.progresBars[0].value = 0.84f;
			this.progresBars[1].value = 0.8f;
			this.progresBars[2].value = 0.8f;
			break;
		case 22:
			this.carInfo[0].text = Localization.Get("GAZ3102");
			this.carInfo[1].text = Localization.Get("Price") + "79900";
			this.cena = 79900;
			this.progresBars[0].value = 0.84f;
			this.progresBars[1].value = 0.84f;
			this.progresBars[2].value = 0.78f;
			break;
		}
		// Ownership is checked first, so an owned car shows button 0 whatever its price. With
		// money 20000, an unowned case 2 (18900) shows button 1, while case 3 (21900) shows button
		// 2.
		if (this.buyingCars[this.selectedCar])
		{
			this.buttons[0].SetActive(true);
			this.buttons[1].SetActive(false);
			this.buttons[2].SetActive(false);
			UnityEngine.Debug.Log("Ona kuplena");
		}
		else if (this.money >= this.cena)
		{
			this.buttons[1].SetActive(true);
			this.buttons[0].SetActive(false);
			this.buttons[2].SetActive(false);
			UnityEngine.Debug.Log("Ona ne kuplena");
		}
		else
		{
			this.buttons[1].SetActive(false);
			this.buttons[0].SetActive(false);
			this.buttons[2].SetActive(true);
		}
		if (this.selectedCar == this.nowSelected)
		{
			this.vibrana.text = Localization.Get("Chosen");
		}
		else
		{
			this.vibrana.text = Localization.Get("Select");
		}
	}
	/// <summary>
	/// Clamps at len but redraws even when the index did not move.
	/// </summary>
	public void CarPlus()
	{
		if (this.selectedCar < this.len)
		{
			this.selectedCar++;
		}
		UnityEngine.Debug.Log("Plusanul");
		this.SelectCar();
	}
	/// <summary>
	/// Decrements selectedCar when it lies in 0..len, then redraws.
	/// </summary>
	public void CarMinus()
	{
		if (this.selectedCar <= this.len && this.selectedCar >= 0)
		{
			this.selectedCar--;
		}
		UnityEngine.Debug.Log("Minusanul");
		this.SelectCar();
	}
	/// <summary>
	/// Logs the choice, persists selectedCar and marks it as current. Only the label needs
	/// updating, since the rest of the screen already reflects selectedCar.
	/// </summary>
	public void Select()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("CarMenu")
			.SetEventAction("Select")
			.SetEventLabel(selectedCar.ToString()));
		ObscuredPrefs.SetInt("selectedPlayer", this.selectedCar);
		UnityEngine.Debug.Log("Sohranil mashinu " + this.selectedCar);
		this.nowSelected = this.selectedCar;
		this.vibrana.text = Localization.Get("Chosen");
	}
	/// <summary>
	/// Public, but Start overwrites it with the first GoogleAnalyticsV3 found in the scene.
	/// </summary>
	public GoogleAnalyticsV3 googleAnalytics;
	
	/// <summary>
	/// Deducts cena, stores the ownership flag, makes the car the saved selection and saves the
	/// balance. For example, money 50000 buying case 1 leaves 39500 under "rcount".
	/// </summary>
	public void BuyCar()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("CarMenu")
			.SetEventAction("Buy")
			.SetEventLabel(selectedCar.ToString()));
		this.money -= this.cena;
		ObscuredPrefs.SetBool(toBoolPrefs[this.selectedCar], true);
		ObscuredPrefs.SetInt("selectedPlayer", this.selectedCar);
		ObscuredPrefs.SetInt("rcount", this.money);
		// Flags are reloaded and nowSelected is set before the redraw, so SelectCar shows button 0
		// and "Chosen" for the car just bought.
		this.UpdateBuyinCars();
		this.nowSelected = this.selectedCar;
		this.SelectCar();
		// Runs the achievement call as a coroutine on the OnlineManager component of the same
		// object.
		StartCoroutine(base.GetComponent<OnlineManager>().SendAchievement(3));
	}
	/// <summary>
	/// Init runs first so the screen returns to the saved car and balance. Then the camera moves to
	/// position 0 and the menus swap.
	/// </summary>
	public void MainMenu()
	{
		this.Init();
		this.mn.camPosNum = 0;
		this.mn.SetCamPos();
		this.menu[0].SetActive(false);
		this.menu[1].SetActive(true);
		// An interstitial is shown on about one exit in five, and only when one is already loaded.
		if (UnityEngine.Random.value < 0.2f && Appodeal.isLoaded(Appodeal.INTERSTITIAL))
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
		}
	}
	/// <summary>
	/// Logs the entry, shows the car-select root, moves the camera to position 2, and reloads state
	/// from prefs so the screen opens on the saved car.
	/// </summary>
	public void CarSelectMenu()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("CarSelect")
			.SetEventLabel("Enter"));
		this.menu[0].SetActive(true);
		this.menu[1].SetActive(false);
		this.mn.camPosNum = 2;
		this.mn.SetCamPos();
		this.Init();
	}
	/// <summary>
	/// Copies each car's ownership flag from its toBoolPrefs key into buyingCars, in index order.
	/// </summary>
	public void UpdateBuyinCars()
	{
		for (int i = 0; i < this.buyingCars.Length; i++)
		{
			this.buyingCars[i] = ObscuredPrefs.GetBool(toBoolPrefs[i]);
		}
	}
}
