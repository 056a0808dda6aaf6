/*
 * Drives a Unity menu scene. On Start it restores sound, localized menu sprites, background
 * colour, player skin and play mode from PlayerPrefs. Each public method then handles one button:
 * it changes the scene and writes the choice back to PlayerPrefs for the next load. Backgrounds
 * are stored as keys 1 to 5 under "Background", skins as 1 to 4 under "Skin", and "LevelsMode" is
 * 1 for levels and 0 for endless. Start ends by calling LevelsButton or EndlessMode, so their
 * colours and materials override what Start set earlier. Menus open by activating an object and
 * setting an Animator bool, and close by clearing the bool and then deactivating the object after
 * a short coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class UI : MonoBehaviour
{
	/// <summary>
	/// Lock and Lock3 hide once "BlueBackground" is 1, Lock1 and Lock4 once "YellowBackground" is
	/// 1, and Lock2 and Lock5 once "GreenBackground" is 1. LockLevel1 to LockLevel3 are the panels
	/// that the three lock handlers open.
	/// </summary>
	public GameObject Darklight, Cylinder, SoundButtonOn, SoundButtonMute, Menu, Text, ColorMenu, GameOverMenu, Points, Points2,Lock,  Lock1, Lock2, Lock3, Lock4, Lock5, LockLevel1, LockLevel2, LockLevel3, Levels, Ads, Tutoral, Endless;
	

	public GameObject hand, ball;


	/// <summary>
	/// Camera colours for background keys 1 to 4, in the order Pink, Blue, Yellow, Green; key 5
	/// uses a fixed Color32 instead.
	/// </summary>
	public Color Pink, Blue, Yellow, Green, Pressed ;





	/// <summary>
	/// The handlers disable the button of the active background or skin and enable the others, so
	/// the current choice cannot be pressed again.
	/// </summary>
	public Button DarklightBU, PinKB, BlueB, YellowB, GreenB, RedB, WhiteB, PurpleB, BlueBu, ColorMenuButton, NoAds;


	public Camera Camera;
	/// <summary>
	/// Static, so it keeps its value across RestartButton's scene reload; the equality checks at
	/// the end of the background restore in Start read it.
	/// </summary>
	private static Color Background;



	private static Material PlayerColor;
	private static Material TrailColor;



	///<summary>Player controller components.  </summary>
	public Rigidbody PlayerRB;
	/// <summary>
	/// Mesh materials sit at 0 to 3 and trail materials at 4 to 7. Each skin uses index n with n +
	/// 4, e.g. WhiteSkin uses 0 and 4, BlueSkin 3 and 7.
	/// </summary>
	public Material[] Materials;
	public Animator ColorMenuAnimator, MenuAnimator, PointsAnimator, PointsAnimator2, LockAnimator, LockAnimator2, LockAnimator3, LockLevelsAnimator1, LockLevelsAnimator2, LockLevelsAnimator3, NameAnimator, HandAnimator, BallAnimator;
	public MeshRenderer PlayerMesh;
	public TrailRenderer PlayerTrail;
	/// <summary>
	/// Compared with the player's mesh colour in Start: index 0 disables RedB, 1 WhiteB, 2 PurpleB
	/// and 3 BlueBu. For that check to match, the entries must equal the colours of Materials 1, 0,
	/// 2 and 3.
	/// </summary>
	public Color[] Colors;
	public static Color CurrentColor;
	private static int i=1;
	private static int index;


	/// <summary>
	/// Each language reads indices b, b+2 to b+5, with b rising by 6 from Russian (0) to Portuguese
	/// (48). It then reads a pair from 54 in steps of 2 and one sprite from 72 in steps of 1, so
	/// index 80 is the highest read.
	/// </summary>
	public Sprite[] Localization;

	void Start()
    {
		// A stored "No ads" of 1 disables the NoAds button; any other value leaves the button as
		// the scene has it.
		if(PlayerPrefs.GetInt("No ads", 0) == 1)
		{
			NoAds.interactable = false;
		}
		// Defaults the particle key to "Red"; the skin branches below overwrite it when "Skin" is
		// 1 to 4.
		PlayerPrefs.SetString("Particles", "Red");
		//Audio
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			SoundButtonOn.SetActive (true);
			SoundButtonMute.SetActive (false);
		}
	    // "Sound" defaults to 1 when unset. Only a stored 0 forces the global AudioListener volume
	    // to 0; any other value leaves both sound buttons as the scene has them.
	    if(PlayerPrefs.GetInt ("Sound", 1) == 0) {
			SoundButtonOn.SetActive (false);
			SoundButtonMute.SetActive (true);
			AudioListener.volume = 0;
		}




		//Animations
		BallAnimator.SetBool("Begin", true);
		// Starts the hand and ball hint animations, which PlayButton stops and OKButton restarts.
		HandAnimator.SetBool("Begin", true);


		//Локализация
		if (Application.systemLanguage == SystemLanguage.Russian) {
			// Only the listed languages swap sprites; any other system language keeps the sprites
			// assigned in the scene.
			ColorMenu.GetComponent<Image> ().sprite = Localization [0];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [2];
			LockLevel1.GetComponent<Image> ().sprite = Localization [3];
			LockLevel2.GetComponent<Image> ().sprite = Localization [4];
			LockLevel3.GetComponent<Image> ().sprite = Localization [5];
			Levels.GetComponent<Image> ().sprite = Localization [54];
			Ads.GetComponent<Image> ().sprite = Localization [55];
			Endless.GetComponent<Image> ().sprite = Localization [72];
		}
		if (Application.systemLanguage == SystemLanguage.English) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [6];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [8];
			LockLevel1.GetComponent<Image> ().sprite = Localization [9];
			LockLevel2.GetComponent<Image> ().sprite = Localization [10];
			LockLevel3.GetComponent<Image> ().sprite = Localization [11];
			Levels.GetComponent<Image> ().sprite = Localization [56];
			Ads.GetComponent<Image> ().sprite = Localization [57];
			Endless.GetComponent<Image> ().sprite = Localization [73];
		}
		if (Application.systemLanguage == SystemLanguage.French) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [12];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [14];
			LockLevel1.GetComponent<Image> ().sprite = Localization [15];
			LockLevel2.GetComponent<Image> ().sprite = Localization [16];
			LockLevel3.GetComponent<Image> ().sprite = Localization [17];
			Levels.GetComponent<Image> ().sprite = Localization [58];
			Ads.GetComponent<Image> ().sprite = Localization [59];
			Endless.GetComponent<Image> ().sprite = Localization [74];
		}
		if (Application.systemLanguage == SystemLanguage.German) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [18];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [20];
			LockLevel1.GetComponent<Image> ().sprite = Localization [21];
			LockLevel2.GetComponent<Image> ().sprite = Localization [22];
			LockLevel3.GetComponent<Image> ().sprite = Localization [23];
			Levels.GetComponent<Image> ().sprite = Localization [60];
			Ads.GetComponent<Image> ().sprite = Localization [61];
			Endless.GetComponent<Image> ().sprite = Localization [75];
		}
		if (Application.systemLanguage == SystemLanguage.Spanish) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [24];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [26];
			LockLevel1.GetComponent<Image> ().sprite = Localization [27];
			LockLevel2.GetComponent<Image> ().sprite = Localization [28];
			LockLevel3.GetComponent<Image> ().sprite = Localization [29];
			Levels.GetComponent<Image> ().sprite = Localization [62];
			Ads.GetComponent<Image> ().sprite = Localization [63];
			Endless.GetComponent<Image> ().sprite = Localization [76];
		}
		// Both Chinese variants share one sprite set.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [30];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [32];
			LockLevel1.GetComponent<Image> ().sprite = Localization [33];
			LockLevel2.GetComponent<Image> ().sprite = Localization [34];
			LockLevel3.GetComponent<Image> ().sprite = Localization [35];
			Levels.GetComponent<Image> ().sprite = Localization [64];
			Ads.GetComponent<Image> ().sprite = Localization [65];
			Endless.GetComponent<Image> ().sprite = Localization [77];
		}
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [36];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [38];
			LockLevel1.GetComponent<Image> ().sprite = Localization [39];
			LockLevel2.GetComponent<Image> ().sprite = Localization [40];
			LockLevel3.GetComponent<Image> ().sprite = Localization [41];
			Levels.GetComponent<Image> ().sprite = Localization [66];
			Ads.GetComponent<Image> ().sprite = Localization [67];
			Endless.GetComponent<Image> ().sprite = Localization [78];
		}
		if (Application.systemLanguage == SystemLanguage.Korean) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [42];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [44];
			LockLevel1.GetComponent<Image> ().sprite = Localization [45];
			LockLevel2.GetComponent<Image> ().sprite = Localization [46];
			LockLevel3.GetComponent<Image> ().sprite = Localization [47];
			Levels.GetComponent<Image> ().sprite = Localization [68];
			Ads.GetComponent<Image> ().sprite = Localization [69];
			Endless.GetComponent<Image> ().sprite = Localization [79];
		}
		if (Application.systemLanguage == SystemLanguage.Portuguese) {
			ColorMenu.GetComponent<Image> ().sprite = Localization [48];
			GameOverMenu.GetComponent<Image> ().sprite = Localization [50];
			LockLevel1.GetComponent<Image> ().sprite = Localization [51];
			LockLevel2.GetComponent<Image> ().sprite = Localization [52];
			LockLevel3.GetComponent<Image> ().sprite = Localization [53];
			Levels.GetComponent<Image> ().sprite = Localization [70];
			Ads.GetComponent<Image> ().sprite = Localization [71];
			Endless.GetComponent<Image> ().sprite = Localization [80];
		}


		//Не первое включение
		if (PlayerPrefs.GetInt ("Condition", 1) == 1){
			// "Condition" is absent on the first run, so this block runs once: it saves background
			// 1, then stores Condition 2 so later loads skip it.
			PlayerPrefs.SetInt ("Background", 1);
			PlayerPrefs.SetInt ("Condition", 2);
	    }






		// Holds the player in place until PlayButton makes the body non-kinematic.
		PlayerRB.isKinematic = true;

		// Each unlocked background hides both of its lock icons.
		if (PlayerPrefs.GetInt ("BlueBackground", 0) == 1) {
			Lock.SetActive (false);
			Lock3.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("YellowBackground", 0) == 1) {
			Lock1.SetActive (false);
			Lock4.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("GreenBackground", 0) == 1) {
			Lock2.SetActive (false);
			Lock5.SetActive (false);
		}


		// Restores the saved background: keys 1 to 4 tint the Cylinder white and key 5 tints it
		// black, and each disables its matching button. With a key outside 1 to 5 nothing here
		// runs, and Background keeps its static value.
		if (PlayerPrefs.GetInt ("Background", 1) == 1) {
			Background = Pink;
			Camera.backgroundColor = Background;
			Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 255);
			PinKB.interactable = false;
		}
	    else if (PlayerPrefs.GetInt ("Background", 1) == 2) {
		Cylinder.GetComponent<MeshRenderer>().material.color = new Color32 (255, 255, 255, 255);
		Background = Blue;
			Camera.backgroundColor = Background;
			BlueB.interactable = false;
			}	
		else if (PlayerPrefs.GetInt ("Background", 1) == 3) {
			Cylinder.GetComponent<MeshRenderer>().material.color = new Color32 (255, 255, 255, 255);
			Background = Yellow;
			Camera.backgroundColor = Background;
			YellowB.interactable = false;
		}
		else if (PlayerPrefs.GetInt ("Background", 1) == 4) {
			Cylinder.GetComponent<MeshRenderer>().material.color = new Color32 (255, 255, 255, 255);
			Background = Green;
			Camera.backgroundColor = Background;
			GreenB.interactable = false;
		} 
		else if (PlayerPrefs.GetInt ("Background", 1) == 5) {
			// Key 5 is the only background that tints the Cylinder black; DarklightChange and
			// EndlessMode use the same two Color32 values.
			Background = new Color32 (61, 61, 61, 255);
			Camera.backgroundColor = Background;
			Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (0, 0, 0, 255);
			DarklightBU.interactable = false;
		}

		// These checks are separate statements despite the indentation. Each compares the static
		// Background, so a colour left over from an earlier scene load can still disable its
		// button.
		if (Background == Pink)
			PinKB.interactable = false;
			if (Background == Blue)
					BlueB.interactable = false;
					if (Background == Yellow)
							YellowB.interactable = false;
							if (Background == Green)
									GreenB.interactable = false;
			if (Background == new Color32 (61, 61, 61, 255))
				DarklightBU.interactable = false;





		// Applies the saved skin. GetInt returns 0 when "Skin" is unset, which matches no branch,
		// so the mesh and trail keep their scene materials and "Particles" stays "Red".
		if (PlayerPrefs.GetInt ("Skin") == 2) {
			PlayerMesh.material  = Materials [0];
			PlayerTrail.material = Materials [4];
			PlayerPrefs.SetString ("Particles", "White");
		}

		if (PlayerPrefs.GetInt ("Skin") == 1) {
			PlayerMesh.material = Materials [1];
			PlayerTrail.material = Materials [5];
			PlayerPrefs.SetString ("Particles", "Red");
		}

		if (PlayerPrefs.GetInt ("Skin") == 3) {
			PlayerMesh.material = Materials [2];
			PlayerTrail.material = Materials [6];
			PlayerPrefs.SetString ("Particles", "Purple");
		}
		if (PlayerPrefs.GetInt ("Skin") == 4) {
			PlayerMesh.material = Materials [3];
			PlayerTrail.material = Materials [7];
			PlayerPrefs.SetString ("Particles", "Blue");
		}


		// Disables the skin button whose Colors entry equals the mesh's current colour; this also
		// covers an unset Skin, where the scene material is kept.
		if (PlayerMesh.material.color == Colors [0])
			RedB.interactable = false;
		if (PlayerMesh.material.color == Colors [1])
			WhiteB.interactable = false;
		if (PlayerMesh.material.color == Colors [2])
			PurpleB.interactable = false;
		if (PlayerMesh.material.color == Colors [3])
			BlueBu.interactable = false;

		// Runs last, so the mode setup overrides the colours above: LevelsButton forces a fixed
		// camera colour and the red skin, while EndlessMode reapplies the saved background and
		// skin. A stored value other than 0 or 1 runs neither.
		if (PlayerPrefs.GetInt ("LevelsMode", 0) == 1)
			LevelsButton ();
		else
			if (PlayerPrefs.GetInt ("LevelsMode", 0) == 0)
				EndlessMode ();



	}

	/// <summary>
	/// Starts a round: reverses the menu animation, shows the score counter for the current mode,
	/// releases the player, speeds up time and hides the hint objects.
	/// </summary>
	public void PlayButton()
	{
		MenuAnimator.SetBool ("Reverse", true);
		NameAnimator.SetBool ("StartAnimation", false);

		// Mode 0 uses Points and its animator, mode 1 uses Points2. The mode was last written by
		// LevelsButton or EndlessMode during Start.
		if (PlayerPrefs.GetInt ("LevelsMode", 0) == 0) {
			Points.SetActive(true);
			PointsAnimator.SetBool ("Start", true);
		}
		if (PlayerPrefs.GetInt ("LevelsMode", 0) == 1) {
			Points2.SetActive(true);
			PointsAnimator2.SetBool ("Start", true);
		}

		PlayerRB.isKinematic = false;
		// Scaled time now runs 1.5 times faster, so the 0.25 s wait in Stop ends after about 0.17
		// real seconds (0.25 / 1.5).
		Time.timeScale = 1.5f;
		StartCoroutine (Stop ());

		BallAnimator.SetBool("Begin", false);
		hand.SetActive(false);
		HandAnimator.SetBool("Begin", false);
		ball.SetActive(false);
	}


	/// <summary>
	/// Deactivates ColorMenu after a delay counted in scaled time.
	/// </summary>
	IEnumerator Stop()
	{
		yield return new WaitForSeconds(0.25f);
		ColorMenu.SetActive(false);
	}
		
	/// <summary>
	/// Mutes globally and stores 0 under "Sound", so Start restores the muted state on the next
	/// load.
	/// </summary>
	public void SoundButtonOnFunction()
	{
		AudioListener.volume = 0;
		SoundButtonOn.SetActive(false);
		SoundButtonMute.SetActive(true);
		PlayerPrefs.SetInt("Sound", 0);
	}
	/// <summary>
	/// Reverses SoundButtonOnFunction: restores volume 1, swaps the buttons back and stores 1.
	/// </summary>
	public void SoundButtonMuteFunction()
	{
		AudioListener.volume = 1;
		SoundButtonMute.SetActive(false);
		SoundButtonOn.SetActive(true);
		PlayerPrefs.SetInt("Sound", 1);
	}

	/// <summary>
	/// Selects background 5: sets the fixed camera colour and a black Cylinder, enables the four
	/// colour buttons, disables its own, and saves 5 for Start and EndlessMode.
	/// </summary>
	public void DarklightChange()
	{
		Background = new Color32(61, 61, 61, 255);
		Camera.backgroundColor = Background;
		Cylinder.GetComponent<MeshRenderer>().material.color = new Color32(0, 0, 0, 255);
		PinKB.interactable = true;
		BlueB.interactable = true;
		YellowB.interactable = true;
		GreenB.interactable = true;
		DarklightBU.interactable = false;
		PlayerPrefs.SetInt("Background", 5);
	}




	/// <summary>
	/// Opens the colour menu and hides the main menu and the hint objects.
	/// </summary>
	public void ColorButton()
	{
		ColorMenu.SetActive (true);
		ColorMenuAnimator.SetBool("Press", true);
		MenuAnimator.SetBool ("Reverse", true);
		hand.SetActive(false);
		ball.SetActive(false);

		// Re-checks unlocks, which may have changed since Start. GetInt without a default returns
		// 0 for a missing key, so the locks stay visible.
		if (PlayerPrefs.GetInt ("BlueBackground") == 1) {
			Lock.SetActive (false);
			Lock3.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("YellowBackground") == 1) {
			Lock1.SetActive (false);
			Lock4.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("GreenBackground") == 1) {
			Lock2.SetActive (false);
			Lock5.SetActive (false);
		}

		// Only disables the current background's button; the other buttons keep whatever state
		// earlier handlers left.
		if (PlayerPrefs.GetInt ("Background", 1) == 1)
			PinKB.interactable = false;
		if (PlayerPrefs.GetInt ("Background", 1) == 2)
			BlueB.interactable = false;
		if (PlayerPrefs.GetInt ("Background", 1) == 3)
			YellowB.interactable = false;
		if (PlayerPrefs.GetInt ("Background", 1) == 4)
			GreenB.interactable = false;
		if (PlayerPrefs.GetInt ("Background", 1) == 5)
			DarklightBU.interactable = false;
	}
		
	/// <summary>
	/// Switches to levels mode and saves it. The colour menu is locked out, and the camera and
	/// player get fixed values rather than the saved background and skin, which stay stored for
	/// EndlessMode.
	/// </summary>
	public void LevelsButton()
	{
		PlayerPrefs.SetInt ("LevelsMode", 1);
		Levels.SetActive(true);
		Endless.SetActive(false);
		ColorMenuButton.interactable = false;

		Camera.backgroundColor = new Color32 (236, 144, 192, 255);
		Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 255);

		PlayerMesh.material  = Materials [1];
		PlayerTrail.material = Materials [5];
		PlayerPrefs.SetString ("Particles", "Red");
	}

	/// <summary>
	/// Switches to endless mode, saves it and restores the saved skin and background. Skin 1 and an
	/// unset Skin have no branch here, so the current materials remain; after LevelsButton those
	/// are Materials 1 and 5.
	/// </summary>
	public void EndlessMode()
	{
		PlayerPrefs.SetInt ("LevelsMode", 0);
		ColorMenuButton.interactable = true;
		Levels.SetActive (false);
		Endless.SetActive(true);
		if (PlayerPrefs.GetInt ("Skin") == 2)
			WhiteSkin ();
		if (PlayerPrefs.GetInt ("Skin") == 3)
			PurpleSkin ();
		if (PlayerPrefs.GetInt ("Skin") == 4)
			BlueSkin ();

		// Unlike the colour handlers, this does not write "Background". It only reapplies the
		// stored key and resets every background button to match.
		if (PlayerPrefs.GetInt ("Background", 1) == 1) {
			Background = Pink;
			Camera.backgroundColor = Background;
			Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 255);
			PinKB.interactable = false;
			BlueB.interactable = true;
			YellowB.interactable = true;
			GreenB.interactable = true;
			DarklightBU.interactable = true;
		}
		else if (PlayerPrefs.GetInt ("Background", 1) == 2) {
			Background = Blue;
			Camera.backgroundColor = Background;
			Cylinder.GetComponent<MeshRenderer>().material.color = new Color32 (255, 255, 255, 255);
			BlueB.interactable = false;
			PinKB.interactable = true;
			YellowB.interactable = true;
			GreenB.interactable = true;
			DarklightBU.interactable = true;
		}
		else if (PlayerPrefs.GetInt ("Background", 1) == 3) {
			Background = Yellow;
			Camera.backgroundColor = Background;
			YellowB.interactable = false;
			PinKB.interactable = true;
			BlueB.interactable = true;
			GreenB.interactable = true;
			DarklightBU.interactable = true;
		}
		else if (PlayerPrefs.GetInt ("Background", 1) == 4) {
			Background = Green;
			Camera.backgroundColor = Background;
			Cylinder.GetComponent<MeshRenderer>().material.color = new Color32 (255, 255, 255, 255);
			GreenB.interactable = false;
			PinKB.interactable = true;
			BlueB.interactable = true;
			YellowB.interactable = true;
			DarklightBU.interactable = true;
		}
		else if (PlayerPrefs.GetInt ("Background", 1) == 5) {
			Background = new Color32 (61, 61, 61, 255);
			Camera.backgroundColor = Background;
			Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (0, 0, 0, 255);
			PinKB.interactable = true;
			BlueB.interactable = true;
			YellowB.interactable = true;
			GreenB.interactable = true;
			DarklightBU.interactable = false;
		}
	}
		
	/// <summary>
	/// Reloads the scene at build index 0; static fields such as Background keep their values
	/// across the reload.
	/// </summary>
	public void RestartButton()
	{
		Application.LoadLevel(0);
	}


	/// <summary>
	/// The four colour handlers share one pattern: set the static Background and camera colour,
	/// tint the Cylinder white, disable their own button, enable the other four, and save key 1 to
	/// 4.
	/// </summary>
	public void PinkColor()
	{
		Background = Pink;
		Camera.backgroundColor = Background;
		Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 255);
		PinKB.interactable = false;
		BlueB.interactable = true;
		YellowB.interactable = true;
		GreenB.interactable = true;
		DarklightBU.interactable = true;
		PlayerPrefs.SetInt("Background", 1);
	}

	public void BlueColor()
	{
		Background = Blue;
		Camera.backgroundColor = Background;
		Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 255);
		PinKB.interactable = true;
		BlueB.interactable = false;
		YellowB.interactable = true;
		GreenB.interactable = true;
		DarklightBU.interactable = true;
		PlayerPrefs.SetInt("Background", 2);
	}
	public void YellowColor()
	{
		Background = Yellow;
		Camera.backgroundColor = Background;
		Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 255);
		PinKB.interactable = true;
		BlueB.interactable = true;
		YellowB.interactable = false;
		GreenB.interactable = true;
		DarklightBU.interactable = true;
		PlayerPrefs.SetInt("Background", 3);
	}

	public void GreenColor()
	{
		Background = Green;
		Camera.backgroundColor = Background;
		Cylinder.GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 255);
		PinKB.interactable = true;
		BlueB.interactable = true;
		YellowB.interactable = true;
		GreenB.interactable = false;
		DarklightBU.interactable = true;
		PlayerPrefs.SetInt("Background", 4);
	}



	/// <summary>
	/// Closes the colour menu: reverses both animators, restarts the hint animations, resets any
	/// open level-lock panel's animator, and deactivates the menu 0.5 s later so the closing
	/// animation can play.
	/// </summary>
	public void OKButton()
	{
		Debug.Log (PlayerMesh.material.color);
		ColorMenuAnimator.SetBool ("Press", false);
		MenuAnimator.SetBool ("Reverse", false);

		hand.SetActive(true);
		ball.SetActive(true);
		HandAnimator.SetBool("Begin", true);
		BallAnimator.SetBool("Begin", true);

		// Only panels currently active in the hierarchy get their animator reset.
		if(LockLevel1.activeInHierarchy)
		LockLevelsAnimator1.SetBool ("Pressed", false);
		if(LockLevel2.activeInHierarchy)
			LockLevelsAnimator2.SetBool ("Pressed", false);
		if(LockLevel3.activeInHierarchy)
			LockLevelsAnimator3.SetBool ("Pressed", false);
		
		StartCoroutine (ColorMenuStop ());
	}
		
	/// <summary>
	/// Only brings the main menu back; ColorMenu and the hint objects are left as they are.
	/// </summary>
	public void OKButton2()
	{
		MenuAnimator.SetBool ("Reverse", false);
	}

	/// <summary>
	/// Waits 0.5 s of scaled time, covering the closing animation that OKButton starts.
	/// </summary>
	IEnumerator ColorMenuStop()
	{
		yield return new WaitForSeconds(0.5f);
		ColorMenu.SetActive(false);
	}




		/// <summary>
		/// Each skin handler sets Materials n and n + 4, disables its own button, enables the other
		/// three, and saves "Skin" (White 2, Red 1, Purple 3, Blue 4) together with a matching
		/// "Particles" name.
		/// </summary>
		public void WhiteSkin(){
		PlayerMesh.material  = Materials [0];
		PlayerTrail.material = Materials [4];
		WhiteB.interactable = false;
		RedB.interactable = true;
		PurpleB.interactable = true;
		BlueBu.interactable = true;
		PlayerPrefs.SetInt ("Skin", 2);
		PlayerPrefs.SetString ("Particles", "White");
	}
	public void RedSkin(){
		PlayerMesh.material  = Materials [1];
		PlayerTrail.material = Materials [5];
		WhiteB.interactable = true;
		RedB.interactable = false;
		PurpleB.interactable = true;
		BlueBu.interactable = true;
		PlayerPrefs.SetInt ("Skin", 1);
		PlayerPrefs.SetString ("Particles", "Red");
	}

	public void PurpleSkin(){
		PlayerMesh.material  = Materials [2];
		PlayerTrail.material = Materials [6];
		WhiteB.interactable = true;
		RedB.interactable = true;
		PurpleB.interactable = false;
		BlueBu.interactable = true;
		PlayerPrefs.SetInt ("Skin", 3);
		PlayerPrefs.SetString ("Particles", "Purple");
	}

	public void BlueSkin(){
		PlayerMesh.material  = Materials [3];
		PlayerTrail.material = Materials [7];
		WhiteB.interactable = true;
		RedB.interactable = true;
		PurpleB.interactable = true;
		BlueBu.interactable = false;
		PlayerPrefs.SetInt ("Skin", 4);
		PlayerPrefs.SetString ("Particles", "Blue");
	}



	//Locks	
	public void BlueBackgroundLock(){
		// Opens the first level-lock panel and plays its animation; LockScreen1 closes it.
		LockLevel1.SetActive (true);
		LockAnimator.SetBool ("Pressed", true);
	}
	public void YellowBackgroundLock(){
		LockLevel2.SetActive (true);
		LockAnimator2.SetBool ("Pressed", true);
	}
	public void GreenBackgroundLock(){
		LockLevel3.SetActive (true);
		LockAnimator3.SetBool ("Pressed", true);
	}

	/// <summary>
	/// Plays the closing animation first; LockScreenIE deactivates the panel 0.25 s later, because
	/// an inactive object stops animating.
	/// </summary>
	public void LockScreen1(){
		LockAnimator.SetBool ("Pressed", false);
		StartCoroutine (LockScreenIE ());
	}

	public void LockScreen2(){
		LockAnimator2.SetBool ("Pressed", false);
		StartCoroutine (LockScreenIE2 ());
	}

	public void LockScreen3(){
		LockAnimator3.SetBool ("Pressed", false);
		StartCoroutine (LockScreenIE3 ());
	}

	/// <summary>
	/// Runs as a coroutine on this component, so it stops if this object is deactivated before the
	/// delay ends.
	/// </summary>
	IEnumerator LockScreenIE(){
		yield return new WaitForSeconds(0.25f);
		LockLevel1.SetActive (false);
	}

	IEnumerator LockScreenIE2(){
		yield return new WaitForSeconds(0.25f);
		LockLevel2.SetActive (false);
	}

	IEnumerator LockScreenIE3(){
		yield return new WaitForSeconds(0.25f);
		LockLevel3.SetActive (false);
	}

}
