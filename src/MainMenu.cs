/*
 * Holds the menu's panels, loading bar, button sound and level-selection flag, sets a static
 * instance on Awake, and plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public static MainMenu Instance;

	public GameObject LevelSelection;
	public GameObject Shop;
	public bool LS_Check;
	public Image LoadingBar;
	public AudioSource ButtonSound;

	void Awake()
	{
		Instance = this;
	}

	public void Btn_Sound()
	{
		ButtonSound.Play();
	}
}
