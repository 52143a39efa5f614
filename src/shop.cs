/*
 * Runs a shop screen whose tabs sell weapons, weapon upgrades, medkits, armour and grenades, with
 * each purchase paid from the TotalCoins value in PlayerPrefs and recorded there. WeaponNo picks
 * which of five weapon slots is on show. Left_Btn and Right_Btn change it and then rerun the same
 * refresh chain in order: Check_Weapon_Status, CloseOthers_Upgrade_Status, Assign_Upgrade_Prices,
 * Weapons_Upgrade_Status. The order matters because the bar display only switches bar objects on,
 * and the prices it prints come from fields the price step fills. Buying methods check the coin
 * total, deduct it, write an owned flag or level, then call Purchased; a short balance goes to
 * Warning_Video_Check instead.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class shop : MonoBehaviour
{
	public GameObject FirstTimeWarning;
	public GameObject Arrow_Indicator1;
	public GameObject Arrow_Indicator2;
	public GameObject WV_Warning;

	/// <summary>
	/// Set by ShopPlay_Btn so that Update starts copying the scene-load progress into the loading
	/// bar each frame.
	/// </summary>
	bool Load;
	/// <summary>
	/// Start assigns this only when it is still null, so the first shop instance to start keeps it.
	/// </summary>
	public static shop Instance;
	/// <summary>
	/// Handle for the scene load started by ShopPlay_Btn; it is null until then, which is why
	/// LoadBar runs only while Load is true.
	/// </summary>
	AsyncOperation asyn;
	public GameObject[] OtherObjects;
	public GameObject[] Active_Btns;
	public GameObject[] StoreInvenotry_Btns;
	public GameObject Warning_PopUp; 
	public GameObject Purchased_PopUp;
	public GameObject PlayOff_Btn;
	public GameObject LoadingScreen;
	public GameObject AlreadyEquip_PopUp;

	public GameObject Watch_VideoBtn;
	public GameObject WatchVideo_PopUp;

	/// <summary>
	/// WeaponNo is the shown slot, 0 to 4, and starts at 0 when the object is created.
	/// </summary>
	int WeaponNo,count;
	/// <summary>
	/// These three arrays are indexed by WeaponNo, so each needs five entries.
	/// </summary>
	public GameObject[] Weapons;
	public GameObject[] Weapon_Equpped;
	public GameObject[] Equip_Weapon;
	public GameObject[] LR_Btns;
	
	/// <summary>
	/// Entries are the medkit, armour, grenade and coin labels, in that order, as Start and the
	/// package methods write them.
	/// </summary>
	public Text[] Equipped_Others;
	
	public GameObject Reloading_U_Btn;
	public GameObject BulletDamage_U_Btn;
	public GameObject Magazine_U_Btn;
	public GameObject Bullets_U_Btn;
	
	/// <summary>
	/// The four bar arrays need at least six entries each, since levels 0 to 5 show bars 0 through
	/// the level and CloseOthers_Upgrade_Status clears indices 0 to 5.
	/// </summary>
	public GameObject[] ReloadingTime;
	public GameObject[] BulletDamage;
	public GameObject[] MagazineCapacity;
	public GameObject[] BulletClip;

	public GameObject[] PriceBtn;
	/// <summary>
	/// Entries hold the reloading, damage, magazine and bullets prices, in that order, as
	/// Weapons_Upgrade_Status fills them.
	/// </summary>
	public Text[] U_Prices;

	
	int WeaponsDamagePrice;
	int WeaponsMagazinePrice;
	int WeaponsReloadingPrice;
	int WeaponsBulletsPrice;

	/// <summary>
	/// The four key arrays and Prices follow the same slot order as WeaponNo: pistol, M4A1, AK47, AK5C,
	/// M60E4.
	/// </summary>
	string[]W_D_Upgrade = new string[5] {"P_D","M4A1_D","AK47_D","AK5C_D","M60E4_D"};
	string[]W_M_Upgrade = new string[5] {"P_M","M4A1_M","AK47_M","AK5C_M","M60E4_M"};
	string[]W_R_Upgrade = new string[5] {"P_R","M4A1_R","AK47_R","AK5C_R","M60E4_R"};
	string[]W_B_Upgrade = new string[5] {"P_B","M4A1_B","AK47_B","AK5C_B","M60E4_B"};

	string[]Prices = new string[5] {"P_U","S_M4U","S_AKU","S_AKCU","S_M6U"};

	/// <summary>
	/// Each table has six entries indexed by the stored upgrade level, so level 2 of the pistol
	/// costs P_U[2] = 770. The trailing 0 at level 5 makes Weapons_Upgrade_Status hide that price
	/// label.
	/// </summary>
	int[]P_U = new int[6]     {180,360,770,1000,1200,0};
	int[]S_M4U = new int[6]   {425,800,1220,1680,2250,0};
	int[]S_AKU = new int[6]   {870,1250,1800,2565,3200,0};
	int[]S_AKCU = new int[6]  {1345,1900,2255,2895,3300,0};
	int[]S_M6U = new int[6]   {1800,2450,2975,3600,4500,0};

	void Start ()
	{
		if (Instance == null) 
		{
			Instance = this;
		}

		// The first run grants the starting weapons and sets the flag, so AlreadyPurchased runs
		// only while FirstTime_Weapon is still 0 or below.
		if(PlayerPrefs.GetInt("FirstTime_Weapon",0)<=0)
		{
			AlreadyPurchased();
			PlayerPrefs.SetInt("FirstTime_Weapon",1);
		}

		// Check_Weapon_Status shows the owned or buy state, then the bars are cleared so that
		// Weapons_Upgrade_Status at the end of Start lights only this weapon's levels.
		Check_Weapon_Status();
		CloseOthers_Upgrade_Status();

		PlayOff_Btn.SetActive(false);

		Assign_Upgrade_Prices();

		// The left and right arrows stay hidden until the pistol is owned; Buy_Weapon slot 0 turns
		// them back on.
		if(PlayerPrefs.GetInt("Pistol",0)==0)
		{
			for(int i=0;i<=1;i++)
			{
			    LR_Btns[i].SetActive(false);
			}
		}

		// Medkit text shows a base of 120 plus the stored medkit amount.
		Equipped_Others[0].text = 120+" + "+PlayerPrefs.GetInt("Medkit",0).ToString();
		Equipped_Others[1].text = PlayerPrefs.GetInt("Armor",0).ToString()+"%";
		Equipped_Others[2].text = "+ "+PlayerPrefs.GetInt("Grenades",0).ToString();
		Equipped_Others[3].text = PlayerPrefs.GetInt("TotalCoins",0).ToString();

		Weapons_Upgrade_Status();
	}

	void LoadBar()
	{
		// asyn.progress runs from 0 toward 1 as the scene loads, so the bar fills as it goes.
		MainMenu.Instance.LoadingBar.fillAmount = asyn.progress;
	}

	void Update()
	{
		if(Load)
		{
			LoadBar();
		}
	}

	void Btn_Sound()
	{
		MainMenu.Instance.Btn_Sound();
	}

	public void ShopPlay_Btn()
	{
		LoadingScreen.SetActive(true);
		Btn_Sound();

		// The banner is hidden only while AddsFree is 0.
		if(PlayerPrefs.GetInt("AddsFree",0)==0)
		{
		GoogleMobileAdsImplement.Instance.HideBanner();
		}

		// Loads the scene at build index 1 in the background; Load then makes Update drive the
		// loading bar.
		asyn = Application.LoadLevelAsync(1);
		Load = true;
	}

	/// <summary>
	/// The five tab methods each call CloseAll and then enable the button and panel at one index:
	/// coins 0, weapons 1, medkits 2, armours 3, air strike 4. Only the coins tab logs an analytics
	/// event.
	/// </summary>
	public void Coins_Btn()
	{
		CloseAll();

		Active_Btns[0].SetActive(true);
		OtherObjects[0].SetActive(true);

		Btn_Sound();
		AnalyticsManager.Instance.LogEvents("Shop","Coins","Viewing");
	}

	public void Weapons_Btn()
	{
		CloseAll();

		Active_Btns[1].SetActive(true);
		OtherObjects[1].SetActive(true);
		Btn_Sound();
	}

	public void Medi_kits_Btn()
	{
		CloseAll();

		Active_Btns[2].SetActive(true);
		OtherObjects[2].SetActive(true);
		Btn_Sound();
	}

	public void Armours_Btn()
	{
		CloseAll();

		Active_Btns[3].SetActive(true);
		OtherObjects[3].SetActive(true);
		Btn_Sound();
	}

	public void AirStrike_Btn()
	{
		CloseAll();

		Active_Btns[4].SetActive(true);
		OtherObjects[4].SetActive(true);
		Btn_Sound();
	}

	public void ShopBack_Btn()
	{
		MainMenu.Instance.LevelSelection.SetActive(true);
		MainMenu.Instance.Shop.SetActive(false);
		MainMenu.Instance.LS_Check=false;
		Btn_Sound();
	}
	
	/// <summary>
	/// Loops over the length of OtherObjects but also indexes Active_Btns, so Active_Btns needs at
	/// least as many entries.
	/// </summary>
	public void CloseAll()
	{
		for(int i=0;i<=OtherObjects.Length-1;i++)
		{
			Active_Btns[i].SetActive(false);
			OtherObjects[i].SetActive(false);
		}
	}

	public void Warning_Back_Btn()
	{
		Purchased_PopUp.SetActive(false);
		Warning_PopUp.SetActive(false);
		AlreadyEquip_PopUp.SetActive(false);

		WatchVideo_PopUp.SetActive(false);
		Btn_Sound();
	}

	public void FirstWarning_Back_Btn()
	{
		FirstTimeWarning.SetActive(false);
		Btn_Sound();
	}

	/// <summary>
	/// Closes the pop-ups and opens the coins tab, so the warning shown on a short balance leads
	/// straight to buying coins.
	/// </summary>
	public void Warning_Buy_Btn()
	{
		Purchased_PopUp.SetActive(false);
		Warning_PopUp.SetActive(false);
		AlreadyEquip_PopUp.SetActive(false);
		Coins_Btn();
	}
	
	///Weapons
	
	public void Left_Btn()
	{   
		// WeaponNo is the index of the weapon on show, kept in 0..4 by this check and the one in
		// Right_Btn. It indexes Weapons, the upgrade key arrays and the price tables.
		if(WeaponNo>0)
		{
			CloseOther_Weapons();
			WeaponNo--;
			Weapons[WeaponNo].SetActive(true);
			
			Check_Weapon_Status();
			
			CloseOthers_Upgrade_Status();
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			
			Btn_Sound();
		}
	}

	public void Right_Btn()
	{   
		// 4 is the last slot index, matching the five weapon arrays.
		if(WeaponNo<4)
		{
			CloseOther_Weapons();
			WeaponNo++;
			Weapons[WeaponNo].SetActive(true);

			Check_Weapon_Status();

			CloseOthers_Upgrade_Status();
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();

			Btn_Sound();

			// FirstTimeBtns goes from 0 to 1 on the first right press, so the arrow hint is hidden
			// once and the check fails afterwards.
			if(PlayerPrefs.GetInt("FirstTimeBtns",0)<=0)
			{
				Arrow_Indicator1.SetActive(false);
				PlayerPrefs.SetInt("FirstTimeBtns",PlayerPrefs.GetInt("FirstTimeBtns",0)+1);
			}
		}
	}

	/// <summary>
	/// Each slot has its own ownership key: Pistol, M4, AK, AKC and MG. An owned weapon hides its
	/// "Buy" child and shows its upgrade buttons. Slot 0 shows its equipped marker directly, while
	/// slots 1 to 4 ask Close_OtherEquipped whether they are the saved secondary. An unowned weapon
	/// hides the upgrade buttons and clears the bars.
	/// </summary>
	public void Check_Weapon_Status()
	{
		switch(WeaponNo)
		{
			case 0:
				if(PlayerPrefs.GetInt("Pistol",0)==1)
				{
					// FindChild looks for a direct child named "Buy" under the weapon's transform.
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Weapon_Equpped[WeaponNo].SetActive(true);
					
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
			break;
		
			case 1:
				if(PlayerPrefs.GetInt("M4",0)==1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();	
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
			break;
			
			case 2:
				if(PlayerPrefs.GetInt("AK",0)==1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();	
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
			break;
			
			case 3:
				if(PlayerPrefs.GetInt("AKC",0)==1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();	
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
			break;
			
			case 4:
				if(PlayerPrefs.GetInt("MG",0)==1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();	
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
			break;
		}
	}

	public void Active_Weapon_Upgrades_Btn()
	{
		// Only the first four PriceBtn entries are touched, one per upgrade stat.
		for (int i = 0; i <= 3; i++)
		{
			PriceBtn[i].SetActive(true);
		}
	}

	public void De_Active_Weapon_Upgrades_Btn()
	{
		for (int i = 0; i <= 3; i++)
		{
			PriceBtn[i].SetActive(false);
		}
	}

	public void CloseOther_Weapons()
	{
		// Hides all five weapon displays so that the caller can enable just the new WeaponNo.
		for(int i=0;i<=4;i++)
		{
			Weapons[i].SetActive(false);
		}
	}

	/// <summary>
	/// Marks the first two weapons as owned, with slot 1 as the secondary. The equipped marker uses
	/// the current WeaponNo, which is still 0 when Start calls this.
	/// </summary>
	public void AlreadyPurchased()
	{
		PlayerPrefs.SetInt("Pistol",1);
		PlayerPrefs.SetInt("M4",1);
		
		Weapon_Equpped[WeaponNo].SetActive(true);
		PlayerPrefs.SetInt("Secondary_Weapon",1);
		PlayOff_Btn.SetActive(false);
		
		Active_Weapon_Upgrades_Btn();
		Weapons_Upgrade_Status();
	}

	/// <summary>
	/// Slot prices are 1500, 4500, 18000, 29575 and 66000 coins. Each branch needs the total to be
	/// at least the price, subtracts it, and sets the slot's ownership key to 1. Slot 0 shows its
	/// equipped marker and the arrow buttons. The other slots show their equip button, so the
	/// player still has to call Equip_Secondary_Weapon.
	/// </summary>
	public void Buy_Weapon()
	{
		switch(WeaponNo)
		{
			case 0:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=1500)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-1500);
                    PlayerPrefs.SetInt("Pistol",1);
					
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Weapon_Equpped[WeaponNo].SetActive(true);
					for(int i=0;i<=1;i++)
					{
					    LR_Btns[i].SetActive(true);
					}
					
					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;
		
			case 1:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=4500)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-4500);
                    PlayerPrefs.SetInt("M4",1);
					
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Equip_Weapon[WeaponNo].SetActive(true);
					
					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;
			
			case 2:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=18000)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-18000);
                    PlayerPrefs.SetInt("AK",1);
					
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Equip_Weapon[WeaponNo].SetActive(true);
					
					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;
			
			case 3:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=29575)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-29575);
                    PlayerPrefs.SetInt("AKC",1);
					
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Equip_Weapon[WeaponNo].SetActive(true);
					
					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;
			
			case 4:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=66000)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-66000);
                    PlayerPrefs.SetInt("MG",1);
					
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Equip_Weapon[WeaponNo].SetActive(true);

					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;

		}
		Btn_Sound();
	}

	/// <summary>
	/// Stores the chosen slot number (1 to 4) as Secondary_Weapon. Close_OtherEquipped compares
	/// this number against WeaponNo to decide which marker to show.
	/// </summary>
	public void Equip_Secondary_Weapon()
	{
		// WeaponNo 0 matches no case, so for the pistol only the sound plays.
		switch(WeaponNo)
		{
			case 1: 
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon",1);
				for(int i=0;i<=2;i++)
				{
				    StoreInvenotry_Btns[i].SetActive(true);
				}
			break;
			
			case 2: 
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon",2);
				Active_Weapon_Upgrades_Btn();
			break;
			
			case 3: 
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon",3);
				Active_Weapon_Upgrades_Btn();
			break;
			
			case 4: 
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon",4);
				Active_Weapon_Upgrades_Btn();
			break;
		}
		Btn_Sound();
	}

	public void Close_OtherEquipped()
	{
		// Secondary_Weapon defaults to 0, so before any equip choice no slot from 1 to 4 matches,
		// and each owned one shows its equip button instead of the marker.
		if(PlayerPrefs.GetInt("Secondary_Weapon",0)==WeaponNo)
		{
			Weapon_Equpped[WeaponNo].SetActive(true);
		}
		else
		{
			Weapon_Equpped[WeaponNo].SetActive(false);
			Equip_Weapon[WeaponNo].SetActive(true);
		}
	}

	/// <summary>
	/// Reads each stat's stored level for the shown weapon and uses it as the index into that
	/// weapon's price table. For example, AK47 magazine level 3 gives S_AKU[3] = 2565. The four
	/// price fields are then read by the upgrade buttons and by Weapons_Upgrade_Status.
	/// </summary>
	public void Assign_Upgrade_Prices()
	{
		switch(WeaponNo)
		{
			//Pistol
			case 0:
				WeaponsDamagePrice = P_U[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0)];
				WeaponsMagazinePrice = P_U[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0)];
				WeaponsReloadingPrice = P_U[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0)];
				WeaponsBulletsPrice = P_U[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0)];
			break;
		
			//M4A1	
			case 1:
				WeaponsDamagePrice = S_M4U[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0)];
				WeaponsMagazinePrice = S_M4U[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0)];
				WeaponsReloadingPrice = S_M4U[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0)];
				WeaponsBulletsPrice = S_M4U[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0)];
			break;
			
			//Ak47
			case 2:
				WeaponsDamagePrice = S_AKU[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0)];
				WeaponsMagazinePrice = S_AKU[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0)];
				WeaponsReloadingPrice = S_AKU[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0)];
				WeaponsBulletsPrice = S_AKU[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0)];
			break;
			
			//Ak5c
			case 3:
				WeaponsDamagePrice = S_AKCU[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0)];
				WeaponsMagazinePrice = S_AKCU[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0)];
				WeaponsReloadingPrice = S_AKCU[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0)];
				WeaponsBulletsPrice = S_AKCU[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0)];
			break;
			
			//M60E4
			case 4:
				WeaponsDamagePrice = S_M6U[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0)];
				WeaponsMagazinePrice = S_M6U[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0)];
				WeaponsReloadingPrice = S_M6U[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0)];
				WeaponsBulletsPrice = S_M6U[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0)];
				break;
		}
	}

	/// <summary>
	/// The cached price must be current, which Assign_Upgrade_Prices ensures after every change of
	/// WeaponNo or level. At level 5 the price is 0, so the coin check passes. The inner level check
	/// keeps the level at 5 or below so the price index stays within the six-entry table.
	/// </summary>
	public void Weapon_Damage_Upgrade()
	{
		if(PlayerPrefs.GetInt("TotalCoins",0)>=WeaponsDamagePrice)
		{
			if(PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0)<5)
			{
				PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-WeaponsDamagePrice);
				PlayerPrefs.SetInt(W_D_Upgrade[WeaponNo],PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0)+1);
			}
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
		else
		{
			Warning_Video_Check();
		}
		Btn_Sound();
	}
	
	/// <summary>
	/// Same flow as the damage upgrade, using the magazine key, the magazine price field and the
	/// cap of 5.
	/// </summary>
	public void Weapon_Magazine_Upgrade()
	{
		if(PlayerPrefs.GetInt("TotalCoins",0)>=WeaponsMagazinePrice)
		{
			if(PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0)<5)
			{
				PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-WeaponsMagazinePrice);
				PlayerPrefs.SetInt(W_M_Upgrade[WeaponNo],PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0)+1);
			}
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
		else
		{
			Warning_Video_Check();
		}
		Btn_Sound();
	}
	
	/// <summary>
	/// Same flow as the damage upgrade, for the reloading stat.
	/// </summary>
	public void Weapon_Reloading_Upgrade()
	{
		if(PlayerPrefs.GetInt("TotalCoins",0)>=WeaponsReloadingPrice)
		{
			if(PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0)<5)
			{
				PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-WeaponsReloadingPrice);
				PlayerPrefs.SetInt(W_R_Upgrade[WeaponNo],PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0)+1);
			}
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
		else
		{
			Warning_Video_Check();
		}
		Btn_Sound();
	}
	
	/// <summary>
	/// Same flow as the damage upgrade, for the bullets stat.
	/// </summary>
	public void Weapon_Bullets_Upgrade()
	{
		if(PlayerPrefs.GetInt("TotalCoins",0)>=WeaponsBulletsPrice)
		{
			if(PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0)<5)
			{
				PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-WeaponsBulletsPrice);
				PlayerPrefs.SetInt(W_B_Upgrade[WeaponNo],PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0)+1);
			}
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
		else
		{
			Warning_Video_Check();
		}
		Btn_Sound();
	}
	
	public void Weapons_Upgrade_Status()
	{
		// The loop runs from 0 up to the level inclusive, so level 0 lights one bar and level 5
		// lights all six. Bars above the level are not turned off here, which is why callers clear
		// them first.
		for(int i=0;i<=PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo],0);i++)
		{
			if(i>=0)
			{
				BulletDamage[i].SetActive(true);
			}
		}
		
		for(int i=0;i<=PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo],0);i++)
		{
			if(i>=0)
			{
				MagazineCapacity[i].SetActive(true);
			}
		}
		
		for(int i=0;i<=PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo],0);i++)
		{
			if(i>=0)
			{
				ReloadingTime[i].SetActive(true);
			}
		}
		
		for(int i=0;i<=PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo],0);i++)
		{
			if(i>=0)
			{
				BulletClip[i].SetActive(true);
			}
		}
		
		//Prices
		if(WeaponsReloadingPrice!=0)
		{
			U_Prices[0].text = WeaponsReloadingPrice.ToString();
		}
		else
		{
			U_Prices[0].gameObject.transform.parent.gameObject.SetActive(false);
		}
		
		if(WeaponsDamagePrice!=0)
		{
			U_Prices[1].text = WeaponsDamagePrice.ToString();
		}
		else
		{
			U_Prices[1].gameObject.transform.parent.gameObject.SetActive(false);
		}
		
		if(WeaponsMagazinePrice!=0)
		{
			U_Prices[2].text = WeaponsMagazinePrice.ToString();
		}
		else
		{
			U_Prices[2].gameObject.transform.parent.gameObject.SetActive(false);
		}
		
		if(WeaponsBulletsPrice!=0)
		{
			U_Prices[3].text = WeaponsBulletsPrice.ToString();
		}
		else
		{
			U_Prices[3].gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Turns off bars 0 to 5 for all four stats so that the next Weapons_Upgrade_Status call starts
	/// from an empty display.
	/// </summary>
	public void CloseOthers_Upgrade_Status()
	{
		for(int i=0;i<=5;i++)
		{
			BulletDamage[i].SetActive(false);
		}

		for(int i=0;i<=5;i++)
		{
			MagazineCapacity[i].SetActive(false);
		}

		for(int i=0;i<=5;i++)
		{
			ReloadingTime[i].SetActive(false);
		}

		for(int i=0;i<=5;i++)
		{
			BulletClip[i].SetActive(false);
		}
	}	
	
    ////Weapons Upgrade	

	public void MedKit_Package(int MedKitNo)
	{
		// A package can be bought only while the stored medkit value is below 1. Packages 1, 2 and
		// 3 cost 850, 1600 and 3250 and set the value to 25, 50 or 75; they replace it rather than
		// add to it. Any other number does nothing except play the sound.
		if(PlayerPrefs.GetInt("Medkit",0)<1)
		{
			switch(MedKitNo)
			{
				case 1:
					if(PlayerPrefs.GetInt("TotalCoins",0)>=850)
					{
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-850);
						PlayerPrefs.SetInt("Medkit",25);
						
						Equipped_Others[0].text = 120+" + "+PlayerPrefs.GetInt("Medkit",0).ToString();
						
						Purchased();
					}
					else
					{
						Warning_Video_Check();
					}
				break;
				
				case 2:
					if(PlayerPrefs.GetInt("TotalCoins",0)>=1600)
					{
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-1600);
						PlayerPrefs.SetInt("Medkit",50);
						Equipped_Others[0].text = 120+" + "+PlayerPrefs.GetInt("Medkit",0).ToString();
						Purchased();
					}
					else
					{
						Warning_Video_Check();
					}
				break;
				
				case 3:
					if(PlayerPrefs.GetInt("TotalCoins",0)>=3250)
					{
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-3250);
						PlayerPrefs.SetInt("Medkit",75);
						Equipped_Others[0].text = 120+" + "+PlayerPrefs.GetInt("Medkit",0).ToString();
						Purchased();
					}
					else
					{
						Warning_Video_Check();
					}
				break;

			}
		}
		else
		{
			AlreadyEquip_PopUp.SetActive(true);
		}
		Btn_Sound();
	}
	
	public void Armour_Package(int ArmourNo)
	{
		// Works like the medkit packages. Armour must be below 1; packages cost 500, 1250 or 5000
		// and set 25, 50 or 75, shown as a percentage.
		if(PlayerPrefs.GetInt("Armor",0)<1)
		{
			switch(ArmourNo)
			{
				case 1:
					if(PlayerPrefs.GetInt("TotalCoins",0)>=500)
					{
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-500);
						PlayerPrefs.SetInt("Armor",25);
						
						Equipped_Others[1].text = PlayerPrefs.GetInt("Armor",0).ToString()+"%";
						Purchased();
					}
					else
					{
						Warning_Video_Check();
					}
				break;
				
				case 2:
					if(PlayerPrefs.GetInt("TotalCoins",0)>=1250)
					{
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-1250);
						PlayerPrefs.SetInt("Armor",50);
						
						Equipped_Others[1].text = PlayerPrefs.GetInt("Armor",0).ToString()+"%";
						Purchased();
					}
					else
					{
						Warning_Video_Check();
					}
				break;
				
				case 3:
					if(PlayerPrefs.GetInt("TotalCoins",0)>=5000)
					{
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-5000);
						PlayerPrefs.SetInt("Armor",75);
						
						Equipped_Others[1].text = PlayerPrefs.GetInt("Armor",0).ToString()+"%";
						Purchased();
					}
					else
					{
						Warning_Video_Check();
					}
				break;
			}
		}
		else
		{
			AlreadyEquip_PopUp.SetActive(true);
		}
		Btn_Sound();
	}
	
	public void Grenade_Package(int GrenadeNo)
	{
		// Grenades have no ownership check and stack. Packages 1, 2 and 3 cost 3200, 5500 and 9800
		// and add 2, 4 or 6 to the stored count.
		switch(GrenadeNo)
		{
			case 1:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=3200)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-3200);
					PlayerPrefs.SetInt("Grenades",PlayerPrefs.GetInt("Grenades",0)+2);
					
					Equipped_Others[2].text = "+ "+PlayerPrefs.GetInt("Grenades",0).ToString();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;
			
			case 2:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=5500)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-5500);
					PlayerPrefs.SetInt("Grenades",PlayerPrefs.GetInt("Grenades",0)+4);
					
					Equipped_Others[2].text = "+ "+PlayerPrefs.GetInt("Grenades",0).ToString();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;
			
			case 3:
				if(PlayerPrefs.GetInt("TotalCoins",0)>=9800)
				{
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0)-9800);
					PlayerPrefs.SetInt("Grenades",PlayerPrefs.GetInt("Grenades",0)+6);
					
					Equipped_Others[2].text = "+ "+PlayerPrefs.GetInt("Grenades",0).ToString();
					Purchased();
				}
				else
				{
					Warning_Video_Check();
				}
			break;
		}
		Btn_Sound();
	}
	
	void Purchased()
	{
		Purchased_PopUp.SetActive(true);
		
		// Outside of Start, this is the only place the coin label is refreshed, so each spend path
		// calls it after deducting.
		Equipped_Others[3].text = PlayerPrefs.GetInt("TotalCoins",0).ToString();

	}

	void Warning_Video_Check()
	{
		Warning_PopUp.SetActive(true);
		
		// The watch-video button appears only when Unity Ads reports an ad ready and the stored
		// GameOver value is 1 or 3; otherwise it is hidden, so that a stale state from an earlier
		// warning does not carry over.
		if(Advertisement.IsReady() && (PlayerPrefs.GetInt("GameOver",0)==1 || PlayerPrefs.GetInt("GameOver",0)==3))
		{
			Watch_VideoBtn.SetActive(true);
		}
		else
		{
			Watch_VideoBtn.SetActive(false);
		}
	}

	public void WatchVideo()
	{
		// Asks GoogleMobileAdsImplement to show a rewarded ad and closes the warning. No coins are
		// granted in this method.
		GoogleMobileAdsImplement.Instance.showUnityAdRewarded();
		Warning_PopUp.SetActive(false);
	}
}
