using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ShopTests : Play
{
	[Fact]
	public void TheZAZ968CostsThePriceItsLabelShows()
	{
		Garage();
		ObscuredPrefs.SetInt("rcount", 20000);
		Do("CarSelect.CarSelectMenu", "CarSelect.CarPlus");
		Assert.Equal("Price: 10500", Text("CarPrice"));

		Do("CarSelect.BuyCar");

		Assert.Equal(9500, Money);
		Assert.Equal("Money: 9500", Text("Balance"));
	}
}
