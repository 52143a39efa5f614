// Does the engine's part for the shop: builds the objects that its scene would hold, wires them to the
// scripts, calls Awake and Start, sends each button press to the shop and runs one frame after it.
// Reads one press a line from standard input ("Buy_Weapon", "MedKit_Package 2") and prints each screen.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the shop's object tree and its components by hand, starts the scripts in engine order,
/// then turns each text press into a message and one frame.
/// </summary>
public class ShopScene
{
	/// <summary>
	/// Root of everything Screen prints; the ads and analytics objects are not under it and never
	/// appear on screen.
	/// </summary>
	public GameObject Menu;
	public shop Shop;
	/// <summary>
	/// The four roots whose components get Awake, Start and Update, in this order: menu, shop UI,
	/// ads, analytics.
	/// </summary>
	GameObject[] scripts;

	static void Main()
	{
		ShopScene scene = Load();
		Console.Write(scene.Screen());
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// A blank line would split into no words, and Press would fail on words[0].
			if(line.Trim().Length > 0)
			{
				Console.WriteLine("> " + line.Trim());
				scene.Press(line);
				Console.Write(scene.Screen());
			}
		}
	}

	public static ShopScene Load()
	{
		ShopScene scene = new ShopScene();
		// The field is static, so it is reset on each Load; otherwise a level loaded in an earlier
		// scene would still print here.
		Application.loadedLevel = 0;

		scene.Menu = new GameObject("MainMenu");
		MainMenu menu = scene.Menu.AddComponent<MainMenu>();
		menu.ButtonSound = scene.Menu.AddComponent<AudioSource>();
		menu.LevelSelection = Make("LevelSelection", scene.Menu, false);
		// The scene opens on the shop, with the level selection hidden.
		menu.Shop = Make("Shop", scene.Menu, true);

		GameObject ui = menu.Shop;
		shop s = scene.Shop = ui.AddComponent<shop>();
		s.FirstTimeWarning = Make("FirstTimeWarning", ui, true);
		s.Arrow_Indicator1 = Make("Arrow_Indicator1", ui, true);
		// Arrays are children named "OtherObjects[0]" to "OtherObjects[4]", all under the shop UI.
		s.OtherObjects = Make("OtherObjects", 5, ui, false);
		s.Active_Btns = Make("Active_Btns", 5, ui, false);
		s.StoreInvenotry_Btns = Make("StoreInvenotry_Btns", 3, ui, false);
		s.Warning_PopUp = Make("Warning_PopUp", ui, false);
		// This sits under Warning_PopUp, so Draw shows it only while the popup is also active.
		s.Watch_VideoBtn = Make("Watch_VideoBtn", s.Warning_PopUp, false);
		s.WatchVideo_PopUp = Make("WatchVideo_PopUp", ui, false);
		s.Purchased_PopUp = Make("Purchased_PopUp", ui, false);
		s.AlreadyEquip_PopUp = Make("AlreadyEquip_PopUp", ui, false);
		s.PlayOff_Btn = Make("PlayOff_Btn", ui, false);
		s.LoadingScreen = Make("LoadingScreen", ui, false);
		menu.LoadingBar = Make("LoadingBar", s.LoadingScreen, true).AddComponent<Image>();

		s.Weapons = Make("Weapons", 5, ui, false);
		// Only the first weapon starts shown, and each weapon gets a "Buy" child that the tests
		// look up by name.
		s.Weapons[0].SetActive(true);
		foreach(GameObject weapon in s.Weapons)
		{
			Make("Buy", weapon, true);
		}
		// This array overload puts Weapon_Equpped[i] under weapon i.
		s.Weapon_Equpped = Make("Weapon_Equpped", s.Weapons, false);
		s.Equip_Weapon = Make("Equip_Weapon", s.Weapons, false);
		s.LR_Btns = Make("LR_Btns", 2, ui, true);

		s.Equipped_Others = Texts(Make("Equipped_Others", 4, ui, true));
		s.ReloadingTime = Make("ReloadingTime", 6, ui, false);
		s.BulletDamage = Make("BulletDamage", 6, ui, false);
		s.MagazineCapacity = Make("MagazineCapacity", 6, ui, false);
		s.BulletClip = Make("BulletClip", 6, ui, false);
		s.PriceBtn = Make("PriceBtn", 4, ui, false);
		// There is one price text under each price button, so hiding a button also hides its text
		// on screen.
		s.U_Prices = Texts(Make("U_Prices", s.PriceBtn, true));

		GameObject ads = new GameObject("GoogleMobileAdsImplement");
		ads.AddComponent<GoogleMobileAdsImplement>();
		GameObject analytics = new GameObject("AnalyticsManager");
		analytics.AddComponent<AnalyticsManager>();

		// Awake goes to every root before Start goes to any, so each Instance set in an Awake is
		// already set when any Start runs.
		scene.scripts = new[] { scene.Menu, ui, ads, analytics };
		scene.SendAll("Awake");
		scene.SendAll("Start");
		return scene;
	}

	static GameObject Make(string name, GameObject parent, bool shown)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent.transform;
		made.SetActive(shown);
		return made;
	}

	/// <summary>
	/// For example, ("BulletDamage", 6, ui, false) repeats ui six times and makes BulletDamage[0]
	/// to BulletDamage[5].
	/// </summary>
	static GameObject[] Make(string field, int length, GameObject parent, bool shown)
	{
		return Make(field, Enumerable.Repeat(parent, length).ToArray(), shown);
	}

	// field[i] on parents[i], for each parent.
	static GameObject[] Make(string field, GameObject[] parents, bool shown)
	{
		GameObject[] made = new GameObject[parents.Length];
		for(int i=0;i<parents.Length;i++)
		{
			made[i] = Make(field + "[" + i + "]", parents[i], shown);
		}
		return made;
	}

	/// <summary>
	/// Each Text is added in holder order, so text i belongs to holder i.
	/// </summary>
	static Text[] Texts(GameObject[] holders)
	{
		return holders.Select(holder => holder.AddComponent<Text>()).ToArray();
	}

	void SendAll(string methodName)
	{
		foreach(GameObject script in scripts)
		{
			script.SendMessage(methodName);
		}
	}

	// One button press, "Name" or "Name Number", then one frame.
	public void Press(string line)
	{
		// "MedKit_Package 2" splits into the method name and 2. Any words after the second are
		// ignored, and a second word that is not a number makes int.Parse throw.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The press goes only to the shop's object. Without a number the value is null, and
		// SendMessage passes no argument to a method that takes none.
		Shop.gameObject.SendMessage(words[0], words.Length > 1 ? int.Parse(words[1]) : null);
		// One frame follows each press, so any Update reaction shows up in the next Screen.
		SendAll("Update");
	}

	public string Screen()
	{
		StringBuilder screen = new StringBuilder();
		Draw(Menu.transform, "", screen);
		if(Application.loadedLevel > 0)
		{
			screen.AppendLine("Level loaded: " + Application.loadedLevel);
		}
		return screen.ToString();
	}

	/// <summary>
	/// Draws depth first with two spaces per level. An inactive object hides its whole subtree; a
	/// Text or Image adds ": text" or ": fill n".
	/// </summary>
	static void Draw(Transform shown, string indent, StringBuilder screen)
	{
		if(!shown.gameObject.activeSelf)
		{
			return;
		}
		Text text = shown.gameObject.GetComponent<Text>();
		Image image = shown.gameObject.GetComponent<Image>();
		screen.AppendLine(indent + shown.gameObject.name + (text != null ? ": " + text.text : "") + (image != null ? ": fill " + image.fillAmount : ""));
		for(int i=0;i<shown.childCount;i++)
		{
			Draw(shown.GetChild(i), indent + "  ", screen);
		}
	}
}
