/*
 * Seeds saved values in PlayerPrefs, builds the shop through ShopScene.Load, presses buttons, then
 * checks saved values, which objects are active, label texts and console lines. xUnit makes a new
 * instance for each test, so the constructor and Dispose bracket every test: saved values are
 * wiped and the console is captured. Tests run one at a time because PlayerPrefs and Console are
 * process-wide.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// PlayerPrefs and the console are one for the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShopTests : IDisposable
{
	StringWriter console = new StringWriter();
	/// <summary>
	/// Read before the constructor replaces the output, so Dispose can put it back.
	/// </summary>
	TextWriter standardOut = Console.Out;

	public ShopTests()
	{
		// Clears both memory and the file, so values saved by one test do not reach the next.
		PlayerPrefs.DeleteAll();
		Console.SetOut(console);
	}

	public void Dispose()
	{
		Console.SetOut(standardOut);
	}

	// A saved game as "Key=Value" pairs, then the shop's scene as the example builds and starts it.
	static ShopScene Open(params string[] saved)
	{
		// "TotalCoins=300" becomes SetInt("TotalCoins", 300). This happens before Load, so Awake
		// and Start already see it.
		foreach(string pair in saved)
		{
			PlayerPrefs.SetInt(pair.Split('=')[0], int.Parse(pair.Split('=')[1]));
		}
		return ShopScene.Load();
	}

	static bool Buy(GameObject weapon)
	{
		// FindChild returns null when there is no "Buy" child, and then this throws.
		return weapon.transform.FindChild("Buy").gameObject.activeSelf;
	}

	static int Bars(GameObject[] bars)
	{
		// The tests expect level n to show n + 1 bars: 1 on a new install, 2 after one upgrade, 6
		// at level 5.
		return bars.Count(bar => bar.activeSelf);
	}

	static string[] Prices(shop s)
	{
		return s.U_Prices.Select(price => price.text).ToArray();
	}

	static bool[] OnlyShown(int index, int length)
	{
		// For example, (1, 5) gives false, true, false, false, false.
		return Enumerable.Range(0, length).Select(i => i == index).ToArray();
	}

	[Fact]
	public void NewInstallOpensWithPistolAndM4Owned()
	{
		shop s = Open("TotalCoins=300").Shop;

		Assert.Equal(1, PlayerPrefs.GetInt("Pistol", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("M4", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("Secondary_Weapon", 0));
		// The labels are health as "120 + medkit", armour percent, grenades as "+ n", and coins.
		Assert.Equal(new[] { "120 + 0", "0%", "+ 0", "300" }, s.Equipped_Others.Select(label => label.text));
		Assert.False(Buy(s.Weapons[0]));
		Assert.True(s.Weapon_Equpped[0].activeSelf);
		Assert.All(new[] { s.BulletDamage, s.MagazineCapacity, s.ReloadingTime, s.BulletClip }, bars => Assert.Equal(1, Bars(bars)));
		Assert.All(s.PriceBtn, button => Assert.True(button.activeSelf));
		Assert.Equal(new[] { "180", "180", "180", "180" }, Prices(s));
		Assert.False(s.PlayOff_Btn.activeSelf);
	}

	[Fact]
	public void EachTabShowsOnlyItsPanelAndMark()
	{
		ShopScene scene = Open();
		string[] tabs = { "Coins_Btn", "Weapons_Btn", "Medi_kits_Btn", "Armours_Btn", "AirStrike_Btn" };
		for(int i=0;i<tabs.Length;i++)
		{
			scene.Press(tabs[i]);
			Assert.Equal(OnlyShown(i, 5), scene.Shop.OtherObjects.Select(panel => panel.activeSelf));
			Assert.Equal(OnlyShown(i, 5), scene.Shop.Active_Btns.Select(mark => mark.activeSelf));
		}
		// Only the Coins tab logs, so exactly one such line is expected after all five tabs are
		// pressed.
		Assert.Single(console.ToString().Split('\n'), line => line.Trim() == "Unity Analytics: Shop Coins=Viewing");
	}

	[Fact]
	public void LeftAndRightBrowseTheWeaponsWithinBothEnds()
	{
		ShopScene scene = Open();
		shop s = scene.Shop;

		// Left on the first weapon must stay on it.
		scene.Press("Left_Btn");
		Assert.Equal(OnlyShown(0, 5), s.Weapons.Select(weapon => weapon.activeSelf));

		scene.Press("Right_Btn");
		Assert.Equal(OnlyShown(1, 5), s.Weapons.Select(weapon => weapon.activeSelf));
		Assert.False(Buy(s.Weapons[1]));
		Assert.True(s.Weapon_Equpped[1].activeSelf);
		Assert.Equal(new[] { "425", "425", "425", "425" }, Prices(s));
		Assert.False(s.Arrow_Indicator1.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeBtns", 0));

		scene.Press("Right_Btn");
		Assert.True(Buy(s.Weapons[2]));
		Assert.All(s.PriceBtn, button => Assert.False(button.activeSelf));
		Assert.Equal(new[] { "870", "870", "870", "870" }, Prices(s));

		for(int i=0;i<3;i++)
		{
			scene.Press("Right_Btn");
		}
		Assert.Equal(OnlyShown(4, 5), s.Weapons.Select(weapon => weapon.activeSelf));
		Assert.Equal("1800", s.U_Prices[0].text);
		// The first-time flag is saved once and keeps its value of 1 through later presses.
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeBtns", 0));
	}

	[Fact]
	public void BuyingAWeaponTakesItsPriceAndOwnsIt()
	{
		ShopScene scene = Open("TotalCoins=20000");
		shop s = scene.Shop;
		scene.Press("Right_Btn");
		scene.Press("Right_Btn");

		scene.Press("Buy_Weapon");

		// 20000 coins less the AK's price leaves 2000, so the AK is expected to cost 18000.
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoins", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("AK", 0));
		Assert.False(Buy(s.Weapons[2]));
		Assert.True(s.Equip_Weapon[2].activeSelf);
		Assert.All(s.PriceBtn, button => Assert.True(button.activeSelf));
		Assert.True(s.Purchased_PopUp.activeSelf);
		Assert.Equal("2000", s.Equipped_Others[3].text);
	}

	[Fact]
	public void EquippingASecondaryWeaponSavesItAndMovesTheMarker()
	{
		// AK=1 makes weapon 2 owned without buying it.
		ShopScene scene = Open("AK=1");
		shop s = scene.Shop;
		scene.Press("Right_Btn");
		scene.Press("Right_Btn");
		Assert.False(s.Weapon_Equpped[2].activeSelf);
		Assert.True(s.Equip_Weapon[2].activeSelf);

		scene.Press("Equip_Secondary_Weapon");
		Assert.Equal(2, PlayerPrefs.GetInt("Secondary_Weapon", 0));
		Assert.True(s.Weapon_Equpped[2].activeSelf);

		// Secondary is now 2, so weapon 1 shows its Equip button instead of the equipped mark.
		scene.Press("Left_Btn");
		Assert.False(s.Weapon_Equpped[1].activeSelf);
		Assert.True(s.Equip_Weapon[1].activeSelf);
	}

	[Fact]
	public void UpgradingTakesTheTierPriceAndShowsTheNext()
	{
		ShopScene scene = Open("TotalCoins=1000");
		shop s = scene.Shop;

		scene.Press("Weapon_Damage_Upgrade");

		// 1000 less the tier-0 price of 180 leaves 820, and the damage price moves up to 360.
		Assert.Equal(820, PlayerPrefs.GetInt("TotalCoins", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("P_D", 0));
		Assert.Equal(2, Bars(s.BulletDamage));
		Assert.Equal(new[] { "180", "360", "180", "180" }, Prices(s));
		Assert.Equal("820", s.Equipped_Others[3].text);
	}

	/// <summary>
	/// For example, pack 2 of medkits costs 1600, leaves 4400, and saves 50. Label 0 is medkit, 1
	/// armour, 2 grenades.
	/// </summary>
	[Theory]
	[InlineData("MedKit_Package 2", 1600, "Medkit", 50, 0, "120 + 50")]
	[InlineData("Armour_Package 3", 5000, "Armor", 75, 1, "75%")]
	[InlineData("Grenade_Package 1", 3200, "Grenades", 2, 2, "+ 2")]
	public void APackTakesItsPriceAndSavesItsAmount(string press, int price, string key, int amount, int label, string text)
	{
		ShopScene scene = Open("TotalCoins=6000");

		scene.Press(press);

		Assert.Equal(6000 - price, PlayerPrefs.GetInt("TotalCoins", 0));
		Assert.Equal(amount, PlayerPrefs.GetInt(key, 0));
		Assert.Equal(text, scene.Shop.Equipped_Others[label].text);
		Assert.True(scene.Shop.Purchased_PopUp.activeSelf);
	}

	[Fact]
	public void PopupButtonsCloseThePopups()
	{
		ShopScene scene = Open();
		shop s = scene.Shop;
		GameObject[] popups = { s.Purchased_PopUp, s.Warning_PopUp, s.AlreadyEquip_PopUp, s.WatchVideo_PopUp };

		Array.ForEach(popups, popup => popup.SetActive(true));
		scene.Press("Warning_Back_Btn");
		Assert.All(popups, popup => Assert.False(popup.activeSelf));

		scene.Press("FirstWarning_Back_Btn");
		Assert.False(s.FirstTimeWarning.activeSelf);

		Array.ForEach(popups, popup => popup.SetActive(true));
		// This closes the first three popups and opens the Coins tab, panel 0 with mark 0.
		scene.Press("Warning_Buy_Btn");
		Assert.All(popups.Take(3), popup => Assert.False(popup.activeSelf));
		Assert.True(s.OtherObjects[0].activeSelf);
		Assert.True(s.Active_Btns[0].activeSelf);
	}

	[Fact]
	public void WatchingAVideoClosesTheWarning()
	{
		ShopScene scene = Open("GameOver=1");
		// With no coins saved, this press sets up the warning case.
		scene.Press("Weapon_Damage_Upgrade");

		scene.Press("WatchVideo");

		Assert.False(scene.Shop.Warning_PopUp.activeSelf);
		Assert.Contains("Unity Ads: video shown", console.ToString());
	}

	[Fact]
	public void PlayLoadsLevelOneBehindTheLoadingScreen()
	{
		ShopScene scene = Open();

		scene.Press("ShopPlay_Btn");

		Assert.True(scene.Shop.LoadingScreen.activeSelf);
		Assert.Equal(1, Application.loadedLevel);
		// The level load here returns progress 1, so the bar is expected to be full.
		Assert.Equal(1, MainMenu.Instance.LoadingBar.fillAmount);
	}

	[Fact]
	public void BackShowsTheLevelSelection()
	{
		ShopScene scene = Open();
		// Set first so the test can see the press clear it.
		MainMenu.Instance.LS_Check = true;

		scene.Press("ShopBack_Btn");

		Assert.True(MainMenu.Instance.LevelSelection.activeSelf);
		Assert.False(MainMenu.Instance.Shop.activeSelf);
		Assert.False(MainMenu.Instance.LS_Check);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	[InlineData(3, true)]
	public void ShortOfCoinsTakesNothingAndWarns(int gameOver, bool video)
	{
		ShopScene scene = Open("TotalCoins=800", "GameOver=" + gameOver);

		scene.Press("MedKit_Package 1");

		Assert.Equal(800, PlayerPrefs.GetInt("TotalCoins", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("Medkit", 0));
		Assert.True(scene.Shop.Warning_PopUp.activeSelf);
		Assert.False(scene.Shop.Purchased_PopUp.activeSelf);
		// The video button is expected only when GameOver is nonzero.
		Assert.Equal(video, scene.Shop.Watch_VideoBtn.activeSelf);
	}

	[Fact]
	public void AMaxedUpgradeHidesItsPriceAndStaysAtFive()
	{
		// Level 5 is the maximum: the price is hidden and the press changes neither level nor
		// coins.
		ShopScene scene = Open("P_D=5", "TotalCoins=500");
		Assert.False(scene.Shop.PriceBtn[1].activeSelf);
		Assert.Equal(6, Bars(scene.Shop.BulletDamage));

		scene.Press("Weapon_Damage_Upgrade");

		Assert.Equal(5, PlayerPrefs.GetInt("P_D", 0));
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins", 0));
	}

	[Theory]
	[InlineData("Medkit", "MedKit_Package 1")]
	[InlineData("Armor", "Armour_Package 1")]
	public void AMedkitOrArmourPackOnlyWhenNoneIsHeld(string key, string press)
	{
		// Holding any medkit or armour refuses the pack and takes no coins.
		ShopScene scene = Open(key + "=25", "TotalCoins=6000");

		scene.Press(press);

		Assert.True(scene.Shop.AlreadyEquip_PopUp.activeSelf);
		Assert.Equal(25, PlayerPrefs.GetInt(key, 0));
		Assert.Equal(6000, PlayerPrefs.GetInt("TotalCoins", 0));
	}

	[Fact]
	public void GrenadePacksAddUp()
	{
		ShopScene scene = Open("Grenades=4", "TotalCoins=6000");

		scene.Press("Grenade_Package 2");

		// 4 held plus pack 2 gives 8, so that pack is expected to add 4.
		Assert.Equal(8, PlayerPrefs.GetInt("Grenades", 0));
		Assert.Equal("+ 8", scene.Shop.Equipped_Others[2].text);
	}

	[Fact]
	public void TheFirstRunGrantIsOnlyOnce()
	{
		// The saved flag skips the free pistol and M4, so the pistol is expected to cost all 1500
		// coins.
		ShopScene scene = Open("FirstTime_Weapon=1", "TotalCoins=1500");
		shop s = scene.Shop;
		Assert.Equal(0, PlayerPrefs.GetInt("Pistol", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("M4", 0));
		Assert.True(Buy(s.Weapons[0]));
		Assert.All(s.LR_Btns, arrow => Assert.False(arrow.activeSelf));

		scene.Press("Buy_Weapon");

		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins", 0));
		Assert.True(s.Weapon_Equpped[0].activeSelf);
		Assert.All(s.LR_Btns, arrow => Assert.True(arrow.activeSelf));
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void PlayHidesTheBannerUnlessAdFree(int addsFree, bool hidden)
	{
		// Only AddsFree=0 is expected to hide the banner when play is pressed.
		ShopScene scene = Open("AddsFree=" + addsFree);

		scene.Press("ShopPlay_Btn");

		Assert.Equal(hidden, console.ToString().Contains("Google Mobile Ads: banner hidden"));
	}
}
