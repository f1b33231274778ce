/*
 * Walks the car shop opened from the garage, checking labels, the stat bar, the visible action
 * buttons and the displayed car model while paging through cars. It also checks that buying or
 * selecting changes money, ownership and the selected index in prefs. Money is set by writing the
 * rcount pref before a purchase and read back through Money.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	/// <summary>
	/// Expected strings list the active buttons comma-joined in this array's order.
	/// </summary>
	static readonly string[] Buttons = { "SelectButton", "BuyButton", "TooDear", "CarPlus", "CarMinus" };

	[Fact]
	public void BrowsingShowsPriceBarsAndTheButtonOfOwnedOrTooDearCars()
	{
		Garage();
		Do("CarSelect.CarSelectMenu");
		Assert.Equal("CarShop", ActiveOf("CarShop", "MainScroll"));
		Assert.Equal(("ZAZ-965", "Stock car", "Money: 9000", "Chosen"), (Text("CarName"), Text("CarPrice"), Text("Balance"), Text("Chosen")));
		Assert.Equal(0.43f, Find("Bar0").GetComponent<UISlider>().value);
		// On the first car only Select and CarPlus show: it is owned and nothing comes before it.
		Assert.Equal("SelectButton,CarPlus", ActiveOf(Buttons));

		Do("CarSelect.CarPlus");
		Assert.Equal(("ZAZ-968", "Price: 10500", "Select"), (Text("CarName"), Text("CarPrice"), Text("Chosen")));
		// With 9000 against a 10500 price, the second car shows TooDear instead of Buy, and both
		// arrows appear mid-list.
		Assert.Equal("TooDear,CarPlus,CarMinus", ActiveOf(Buttons));
		Assert.Equal("ZAZ968", ActiveOf(Scenes.CarKeys));

		// Twenty-five more presses reach GAZ-3102, where CarPlus is gone, so it ends the list.
		for (int i = 0; i < 25; i++) Do("CarSelect.CarPlus");
		Assert.Equal("GAZ-3102", Text("CarName"));
		Assert.Equal("TooDear,CarMinus", ActiveOf(Buttons));

		Do("CarSelect.MainMenu");
		Assert.Equal("MainScroll", ActiveOf("CarShop", "MainScroll"));
		// Leaving shows the chosen ZAZ965 again rather than the last car browsed, and the camera
		// returns to CamPos0.
		Assert.Equal("ZAZ965", ActiveOf(Scenes.CarKeys));
		Assert.Equal(Find("CamPos0").transform.position, Get<Camera>().transform.position);
	}

	[Fact]
	public void BuyingPaysOwnsAndChoosesTheCarAndSelectChoosesAnOwnedOne()
	{
		Garage();
		ObscuredPrefs.SetInt("rcount", 30000);
		Do("CarSelect.CarSelectMenu", "CarSelect.CarPlus", "CarSelect.CarPlus");
		// Only the first three buttons are compared, so arrow visibility doesn't matter here; with
		// 30000 the car at index 2 can be bought.
		Assert.Equal("BuyButton", ActiveOf(Buttons[0], Buttons[1], Buttons[2]));

		Do("CarSelect.BuyCar");
		// 30000 minus 11100 left means this car costs 18900.
		Assert.Equal(11100, Money);
		Assert.True(ObscuredPrefs.GetBool("isbUAZ3741"));
		Assert.Equal(2, ObscuredPrefs.GetInt("selectedPlayer"));
		Assert.Equal(("SelectButton", "Chosen"), (ActiveOf(Buttons[0], Buttons[1], Buttons[2]), Text("Chosen")));
		// Buying also sets the achievement at index 2, the same index as the car.
		Assert.True(GameServer.LoadAchievements()[2]);

		// Back at index 0 the owned stock car shows Select, not Chosen, until Select stores index
		// 0.
		Do("CarSelect.CarMinus", "CarSelect.CarMinus");
		Assert.Equal(("SelectButton", "Select"), (ActiveOf(Buttons[0], Buttons[1], Buttons[2]), Text("Chosen")));
		Do("CarSelect.Select");
		Assert.Equal((0, "Chosen"), (ObscuredPrefs.GetInt("selectedPlayer"), Text("Chosen")));
	}

	[Fact]
	public void TheZAZ968CostsThePriceItsLabelShows()
	{
		Garage();
		ObscuredPrefs.SetInt("rcount", 20000);
		Do("CarSelect.CarSelectMenu", "CarSelect.CarPlus");
		Assert.Equal("Price: 10500", Text("CarPrice"));

		Do("CarSelect.BuyCar");

		// 20000 minus the labelled 10500 must leave 9500, both in Money and in the Balance label.
		Assert.Equal(9500, Money);
		Assert.Equal("Money: 9500", Text("Balance"));
	}
}
