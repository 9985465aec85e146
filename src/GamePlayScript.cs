/*
 * Runs one gameplay scene of a garage game in which the mechanic does a repair task picked by
 * GameConstants.levelNo and the player then drives the repaired car. Levels come in pairs that
 * share a task: 1 and 6 change tyres, 2 and 7 change rims, 3 and 8 repaint rims, 4 and 9 fix a
 * puncture, 5 and 10 use the air cylinder. Start prepares cameras and UI, the cutscene methods
 * hand over to the objective dialog, and UI button handlers then move the work along. The usual
 * order is tool, clearing the old part, choosing and possibly buying an item, and pressing the
 * work button. Timed coroutines show the result, and Update turns levelComplateCheck into a call
 * to the game-over script. selectedItemIndex, colliderCount, insTyres and hasSwitched carry state
 * between these steps, and purchases and cash are kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.SceneManagement;

/// <summary>
/// A scene component whose fields are all wired in the Inspector. Several arrays are indexed with
/// GameConstants.levelNo - 1, so those arrays need an entry for every level that can be loaded.
/// </summary>
public class GamePlayScript : MonoBehaviour
{
    [HideInInspector] public bool temporaryEditorValue;

    [Header("Other Scripts")]
	public LoadingScript loadingScript;
    public SoundManagerScript soundManager_Script;
	public GameOverScript gameOverScript;
    public MachanicController machanicController;

    [Header("References")]
	public RCC_Camera rccCamera;
	public RCC_MobileButtons rcc_MobileButton;
	public Camera robot_Camera;
    public GameObject robot_Canvas_UI, MiniMap;
    /// <summary>
    /// Holds one root object per level. InitialValues activates only the entry at levelNo - 1.
    /// </summary>
    public GameObject[] LevelsObject;
    public GameObject toolCollider, pauseDialog_UI, RCC_UI, robot_UI;



    [Header("For Level 1 Work")]
    public Text currentLevel_Text;
    public Text CurrentCash_Text;
    public Text LevelObjectiveText;
    public GameObject levelObjevtive_Dailoug, MachanicButtons, MachanicButtonsText;

    /// <summary>
    /// Hidden from the Inspector and not assigned within this class. Machanic_Buttons and
    /// LevelWorkDelay branch on the values paint, oil, tire, light and bumper. Any other value
    /// changes nothing in either method.
    /// </summary>
    [HideInInspector] public string currentTool;
    public GameObject workButton;
    public Image workButtonImage;
    public GameObject joyStick;
    public GameObject CurrentObjectiveButton, Levelobjective_ForDrive, Levelobjective_ForMachanic;

    [Header("Level Materials")]
    public Material level2HammerMaterial;
    public GameObject Level4HammerLight, Level5HammerBumper, Level3HammerTire;


    ///Dailoug Box
    public GameObject workDailoug_Box;
    public Image workTitle;
    public Sprite[] workTitleSprite;
    public Image workImage;
    /// <summary>
    /// Machanic_Buttons reads workButtonSprite by fixed index: 0 oil, 1 paint, 2 tire, 3 bumper, 4
    /// light. The array therefore needs at least five sprites.
    /// </summary>
    public Sprite[] workImageSprite, workButtonSprite;

    /// <summary>
    /// A one-shot request. Update reacts to it once and clears it in the same frame, so the
    /// completion coroutines start a single time.
    /// </summary>
    [HideInInspector] public bool levelComplateCheck;


      public GameObject carSwitchButton, robotSwitchButton;
    public GameObject gamePlay_UI;
    public bl_MiniMap minimap;

    /// <summary>
    /// Static, so it outlives scene reloads. Awake clears it after the first interstitial, so
    /// reloading this scene through RestartButton_OnClick skips that show unless something sets the
    /// flag back to true.
    /// </summary>
    public static bool comingFromLS=true;
    /// <summary>
    /// Makes Update reveal the reward button at most once per scene load, on the first frame the
    /// rewarded video reports loaded.
    /// </summary>
    private bool videoCheck=true;


    [Header ( "Tools" )]
    public GameObject wrench;
    public GameObject screwdriver;
    public GameObject tireKey;
    public GameObject oil;
    public GameObject paintGun;
    /// <summary>
    /// In-memory copy of the PlayerPrefs "cash" value. It is loaded in InitialValues and lowered
    /// and written back in buyYesButton.
    /// </summary>
    public int currentCash;

    [Header("For Timer")]
    public GameObject Timer;


    [Header("For cuttscene")]
    public Camera CuttSceneCam;
    public GameObject[]  Level_Cars;
    public GameObject  customer;
    public bool cutsceeneFinishCheck;


    public GameObject mechanicChatUI, customerChatUI;




    [Header ( "Tool Collider checking" )]
    public GameObject ItemCollider;
    /// <summary>
    /// Work-area triggers used by index: 0 is on at start, 1 comes on when a tool is taken, 2 and 4
    /// are switched by OffColliderButtonFunction, and 3 comes on once an item is held. At least
    /// five entries are needed.
    /// </summary>
    public GameObject[] levelCollider;
    public GameObject OffColliderButton;
    public GameObject[] ItemSelectionPanel;
    /// <summary>
    /// Hand-held tools indexed by the value passed to Machanic_Buttons. In rim-colour levels
    /// Tools[2] is also tinted to preview the chosen colour.
    /// </summary>
    public GameObject[] Tools;
    public int toolindex;
    public Animator MechanicAnimator;



    [Header("For changiing Objects")]
    public GameObject machanic;
    /// <summary>
    /// Parts currently on the level car. Their local positions serve as slots where butondelay
    /// places the new parts, and offcolliderdelay hides them when the old part is removed.
    /// </summary>
    public GameObject[] changingtyre;
    public GameObject[] changingRim;
    public GameObject[] changingRimColour;
    /// <summary>
    /// Tyre and rim previews held by the mechanic. The same objects are the templates that
    /// butondelay instantiates onto the car.
    /// </summary>
    public GameObject[] tyres;
    public GameObject[] Rim;
    public Color[] RimColour;
    /// <summary>
    /// An active lock image marks its item as locked. The selection buttons test this to choose
    /// between previewing and offering a purchase.
    /// </summary>
    public GameObject[] tyreLockImages;
    public GameObject[] RimLockImages;
    public GameObject[] RimColourLockImages;
    /// <summary>
    /// Shared by the selection buttons, buyYesButton (price lookup), butondelay (which prefab and
    /// which rotation) and ChangeConfigTyres (mirroring or turning wheels). It must stay a valid
    /// index into those arrays.
    /// </summary>
    public int selectedItemIndex;


    [Header ( "Lastlevel Work" )]
    public GameObject pucher_tyre;
    public GameObject Puncher_repair_tyre;
    public GameObject puncher_machine;
    public GameObject machine_puncher_tyre;
    public GameObject repaired_tyre;
    public GameObject AirCylinder;


    [Header ( "Buy Dailog Box" )]
    public GameObject buyDialogue;
    public GameObject notEnoughtMoneyDialogue;
    /// <summary>
    /// Indices of items offered for purchase. Their Inspector values also mark the default items,
    /// which InitialValues unlocks.
    /// </summary>
    public int currenttyre;
    public int currentRim;
    public int currentcolour;


    [Header ( "CarConfig" )]
    public GameObject cofigCar;
    /// <summary>
    /// The drivable car's four wheel objects in the order front right, front left, rear right, rear
    /// left, matching the controller slots set in ChangeConfigTyres. butondelay fills them in tyre
    /// levels, and ChangeConfigTyres pulls them from the level car in rim levels.
    /// </summary>
    public GameObject[] insTyres;
    public GameObject[] configtyres;
    public GameObject[] wheelCollider;
    public GameObject AirCyclinderWork;


    [Header ( "collidercount" )]
    public int colliderCount;

    public static bool isloaded;
    public GameObject rewardButton;
    public GameObject rewardDialogueObject;
    [HideInInspector] public bool hasSwitched;
    /// <summary>
    /// Snapshot taken by PauseButton_OnClick so that ResumeButton_OnClick can restore these objects
    /// exactly as they were.
    /// </summary>
    private bool miniMapWasActive, carSwitchWasActive, robotSwitchWasActive;
    void Awake() {

        // Ads are requested on every entry to the scene. The interstitial is only shown on the
        // first entry, and a fresh one is requested right after showing so the next show has one
        // ready.
        MoPubManager.Load_RewardedVideo();
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_GO);
        MoPubManager.HideBanner();

        if(comingFromLS)
            {
            MoPubManager.Show_Interstitial(MoPubManager.interstitial_GO);
            MoPubManager.Load_Interstitial(MoPubManager.interstitial_GO);
            comingFromLS=false;
            }


        }



    [HideInInspector] public int levelNo = 1;
	[HideInInspector] public int carNumber = 1;

	// Use this for initialization
	void Start () {

		// Time.timeScale is global and survives scene loads, so a pause or objective dialog left
		// at 0 in an earlier scene would otherwise freeze this one.
		Time.timeScale = 1;
		pauseDialog_UI.SetActive (false);

		InitialValues ();

        // Reset so the first press of the clear-old-part button takes the first-press branch.
        colliderCount =0;

        Debug.Log("Tyres : "+PlayerPrefs.GetInt("unlocktyres"));
        Debug.Log("Rims : " + PlayerPrefs.GetInt("unlockrim"));
        Debug.Log("Colour : " + PlayerPrefs.GetInt("unlockcolour"));
        

    }




	// Update is called once per frame
	void Update () {

        // Polled every frame until the rewarded video is ready. Clearing videoCheck then stops the
        // button from being re-shown after rewardDialogue hides it.
        if(MoPubManager.IsLoaded_RewardedVideo() && videoCheck)
        {
            Debug.Log("Show Button"); 
            rewardButton.SetActive(true);
            videoCheck = false;
        }

        // Stops the work sound on every frame while time is up, so a sound started later is cut
        // off again.
        if (GameConstants.timeup)
        {
            soundManager_Script.workAudioSource_Component.Stop();
        }

        // Completion sequence: the work sound and work bar stop, then the result is shown after 3
        // seconds and the level-complete screen opens after 4. Both delays are scaled time, so a
        // pause holds them.
        if (levelComplateCheck)
        {
            soundManager_Script.workAudioSource_Component.Stop();
            machanicController.workBar = false;
            workDailoug_Box.SetActive(false);
            StartCoroutine(LevelWorkDelay(3f));
            StartCoroutine(CallLevelComplete(4f));
            levelComplateCheck = false;
            Debug.Log("level Complete : "+ levelComplateCheck);
        }

        // The mechanic walks with a tyre only while holding one and moving forward. Any other
        // state, including standing still with a tyre, clears the walk flag.
        if (MechanicAnimator.GetBool("tyreholding") && machanic.GetComponent<ThirdPersonCharacter>().m_ForwardAmount>0)
        {
            MechanicAnimator.SetBool("tyreholdingwalk", true);
            Debug.Log("TYre Holding Walk");
        }
        else
        {
            MechanicAnimator.SetBool("tyreholdingwalk", false);
        }
     

        
    }

    /// <summary>
    /// After the delay, marks the level complete and opens the end screen only if the game is still
    /// marked as started. If something clears GameConstants.isGameStarted in the meantime, for
    /// example the timer, completion is skipped.
    /// </summary>
    IEnumerator CallLevelComplete(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        if (GameConstants.isGameStarted)
        {
            GameConstants.levelComplete = true;
            gameOverScript.LevelComplete();
        }
    }

    void InitialValues()
    {

		// Every camera and control set starts hidden; the cutscene and the objective dialog bring
		// them in later.
		rccCamera.gameObject.SetActive (false);
		robot_Camera.gameObject.SetActive (false);

		Timer.GetComponent<Countdown>().enabled = false;

		//Cuttsene
		CuttSceneCam.transform.localPosition = new Vector3 (149.715f, 156.000f, 408.100f);
		// Opening pose of the cutscene camera. CuttsceneCam_FadeOutDelay later moves it to a
		// second pose.
		CuttSceneCam.transform.localRotation = Quaternion.Euler(new Vector3 (44.300f, 40.520f, 0.000f));

		customer.SetActive(false);
		mechanicChatUI.SetActive(false);
		customerChatUI.SetActive(false);

		gamePlay_UI.SetActive(false);
		MiniMap.SetActive(false);

		minimap.gameObject.SetActive(false);

        //defalt change
        PlayerPrefs.SetInt("unlocktyres" + currenttyre, 1);
        // Together with the line above, writes keys such as "unlocktyres0" so the default items
        // count as owned. removelocktyres, called next, then hides their lock images.
        PlayerPrefs.SetInt("unlockrim" + currentRim, 1);
        PlayerPrefs.SetInt("unlockcolour" + currentcolour, 1);

        removelocktyres();



        // Only the first work trigger is live at the start. The others are switched on step by
        // step as the work proceeds.
        levelCollider[0].SetActive(true);

        		levelObjevtive_Dailoug.SetActive(false);


		ResetAllLevelWork();



        // levelNo is 1-based: level 3 reads levelObjective[2] and activates LevelsObject[2]. A
        // levelNo outside the arrays throws here.
        LevelObjectiveText.text = LevelConstants.levelObjective [GameConstants.levelNo-1];

        LevelsObject[GameConstants.levelNo - 1].SetActive(true);



		currentLevel_Text.text = GameConstants.levelNo.ToString();
		CurrentCash_Text.text = PlayerPrefs.GetInt ("cash").ToString ();
		currentCash = PlayerPrefs.GetInt ("cash");


        // Maps the stored steering mode to a controller index: buttons 0, tilt 1, wheel 2. A
        // missing or other value leaves the controller as it is.
        switch (PlayerPrefs.GetString("steeringmode"))
        {
            case "buttons":
                rcc_MobileButton.ChangeController(0);
                break;
            case "wheel":
                rcc_MobileButton.ChangeController(2);
                break;
            case "tilt":
                rcc_MobileButton.ChangeController(1);
                break;
        }


        // Must be true when CallLevelComplete's delay ends, or completion is skipped.
        GameConstants.isGameStarted = true;

		RCC_UI.SetActive (false);
		rccCamera.gameObject.SetActive (false);
    }

    public void PauseButton_OnClick()
	{
		soundManager_Script.PlayAudioClip ("buttonClick");

        MoPubManager.Show_Interstitial(MoPubManager.interstitial_GO);

		// The minimap and switch-button states are saved before they are hidden, because resume
		// cannot tell otherwise which ones were showing.
		miniMapWasActive = MiniMap.activeSelf;
		MiniMap.SetActive (false);

		pauseDialog_UI.SetActive (true);
		RCC_UI.SetActive(false);
		robot_UI.SetActive(false);

		carSwitchWasActive = carSwitchButton.activeSelf;
		robotSwitchWasActive = robotSwitchButton.activeSelf;
		carSwitchButton.SetActive(false);
		robotSwitchButton.SetActive(false);
		joyStick.SetActive (false);
		// With timeScale at 0, every pending WaitForSeconds coroutine (tool delays, fades,
		// completion) is frozen until resume.
		Time.timeScale = 0;
	}

	public void ResumeButton_OnClick()
	{
		Time.timeScale = 1;
		soundManager_Script.PlayAudioClip ("buttonClick");
		pauseDialog_UI.SetActive (false);
		
		// hasSwitched records which mode the player was in: false means the mechanic, true means
		// the car. Resume restores only the controls of that mode; the minimap and the switch
		// buttons come back as they were before the pause.
		if(!hasSwitched){
			robot_UI.SetActive(true);
			joyStick.SetActive (true);
		}
		else
		{
			RCC_UI.SetActive(true);
		}
		// Restores the snapshot taken at pause. If resume runs without a prior pause, the snapshot
		// fields are still false and these stay hidden.
		MiniMap.SetActive (miniMapWasActive);
		carSwitchButton.SetActive (carSwitchWasActive);
		robotSwitchButton.SetActive (robotSwitchWasActive);
	}

	public void RestartButton_OnClick()
	{
		soundManager_Script.PlayAudioClip ("buttonClick");

		// Static game state is reset before the reload so the restarted level does not inherit
		// flags such as isGameStarted or timeup.
		GameConstants.ResetAllStatic2 ();
		MiniMap.SetActive (false);
		// Set back to 1 before the delay because WaitForSeconds uses scaled time; pressed from the
		// pause dialog at timeScale 0, the two-second wait would otherwise never end.
		Time.timeScale = 1;
		loadingScript.StartLoading ();

		MoPubManager.Show_Interstitial(MoPubManager.interstitial_GO);

		MoPubManager.Load_Interstitial(MoPubManager.interstitial_GO);



		StartCoroutine (RestartDelay(2f));
	}

	IEnumerator RestartDelay(float delayTime)
	{
		//Wait for the specified delay time before continuing.
		yield return new WaitForSeconds(delayTime);

        // Reloads this scene, so Awake and Start run again. comingFromLS is already false, so no
        // interstitial shows in Awake.
        SceneManager.LoadSceneAsync("GamePlay");
	}

	public void MainMenuButton_OnClick()
	{
		// Restored first for the same reason as in restart: MainMenuDelay's wait would stall at
		// timeScale 0.
		Time.timeScale = 1;
		soundManager_Script.PlayAudioClip ("buttonClick");
        GameConstants.ResetAllStatic();
        MiniMap.SetActive(false);
		GameConstants.goingToLevelSelection = false;


		loadingScript.StartLoading ();

		// Static flag left for the main menu scene to read after loading.
		MainMenuScript.needToShow=true;




		MoPubManager.ShowBanner();
		MoPubManager.Load_Interstitial(MoPubManager.interstitial_MM);




		StartCoroutine (MainMenuDelay(2f));
	}


	IEnumerator MainMenuDelay(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

        SceneManager.LoadSceneAsync("MainMenu");
	}

	public void HornPressed_Event_OnDown()
	{
		soundManager_Script.PlayAudioClip ("hornStart");
	}

	public void HornRelease_Event_OnUp()
	{
		soundManager_Script.PlayAudioClip ("hornStop");
	}

	/// <summary>
	/// Fades to black over one second, and SwitchToRobot_Delay waits the same second so the camera
	/// swap happens while the screen is dark. hasSwitched is cleared at once so a pause during the
	/// fade resumes into mechanic controls.
	/// </summary>
	public void SwitchToRobot_OnClick()
	{
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1, 1);
		RCC_UI.SetActive(false);
        hasSwitched = false;
        toolCollider.SetActive(true);
		StartCoroutine (SwitchToRobot_Delay());
	}

	IEnumerator SwitchToRobot_Delay()
	{
		yield return new WaitForSeconds (1);

        // Points the minimap at the mechanic before the view is shown.
        minimap.SetTarget(machanic);
                

			iTween.CameraFadeTo(0, 0.3f);
		
		MiniMap.SetActive (false);
		robot_Canvas_UI.SetActive (true);

		machanic.SetActive (true);

        robot_Camera.gameObject.SetActive (true);

		robotSwitchButton.SetActive (false);

		rccCamera.gameObject.SetActive (false);

		Levelobjective_ForDrive.SetActive (false);
		Levelobjective_ForMachanic.SetActive (true);
		CurrentObjectiveButton.SetActive (true);


        
    }

    /// <summary>
    /// Same fade-then-swap pattern as SwitchToRobot_OnClick. hasSwitched is set at once so resume
    /// restores car controls.
    /// </summary>
    public void SwitchToCar_OnClick()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1, 1);
        soundManager_Script.PlayAudioClip ("buttonClick");
        robot_Canvas_UI.SetActive(false);
        hasSwitched = true;
        StartCoroutine (SwitchToCar_Delay());
    }

	IEnumerator SwitchToCar_Delay()
	{
		yield return new WaitForSeconds (1);

        // Wheels are moved onto the drivable car while the screen is still black, so the player
        // never sees the car without them.
        ChangeConfigTyres();

       

        minimap.SetTarget(cofigCar);

			iTween.CameraFadeTo(0, 0.25f);


		robot_Camera.gameObject.SetActive (false);
		robot_Canvas_UI.SetActive (false);
		carSwitchButton.SetActive (false);

		machanic.SetActive (false);
       
        rccCamera.gameObject.SetActive (true);

		RCC_UI.SetActive (true);


		Levelobjective_ForDrive.SetActive (true);
		Levelobjective_ForMachanic.SetActive (false);

		CurrentObjectiveButton.SetActive (false);


		gamePlay_UI.SetActive (false);
		MiniMap.SetActive (false);

        
    }

    /// <summary>
    /// Puts the car's wheels in place for driving. Only levels 1, 6, 2 and 7 do anything here;
    /// other levels keep the car's wheels as they are. Each pass needs matching entries in
    /// insTyres, configtyres and wheelCollider, and the four controller slots read insTyres 0 to 3,
    /// so four wheels are expected.
    /// </summary>
    public void ChangeConfigTyres()
    {

      

      // Tyre levels reuse the tyres that butondelay instantiated into insTyres, so that step must
      // run first or these entries are unset. Each tyre is reparented to the car and given the
      // pose of its configtyres slot.
      if (GameConstants.levelNo == 1 || GameConstants.levelNo == 6)
        {
            for (int i = 0; i < configtyres.Length; i++)
            {
                insTyres[i].transform.SetParent(cofigCar.transform);
                insTyres[i].transform.localPosition = configtyres[i].transform.localPosition;
                insTyres[i].transform.localRotation = configtyres[i].transform.localRotation;

                // With item 0 the tyre is mirrored by a negative x scale. Other items keep their
                // scale.
                if (selectedItemIndex == 0)
                {
                    insTyres[i].transform.localScale = new Vector3 (-1, 1, 1);
                }

                // The wheel collider drives this transform, so the visual wheel follows the
                // physics wheel.
                wheelCollider[i].GetComponent<RCC_WheelCollider>().wheelModel = insTyres[i].transform;

                // The controller slots are rewritten on every pass. After the last pass they point
                // at insTyres 0 to 3.
                cofigCar.GetComponent<RCC_CarControllerV3>().FrontRightWheelTransform = insTyres[0].transform;
                cofigCar.GetComponent<RCC_CarControllerV3>().FrontLeftWheelTransform = insTyres[1].transform;
                cofigCar.GetComponent<RCC_CarControllerV3>().RearRightWheelTransform = insTyres[2].transform;
                cofigCar.GetComponent<RCC_CarControllerV3>().RearLeftWheelTransform = insTyres[3].transform;
            }
        }
		
       
        if (GameConstants.levelNo == 2 || GameConstants.levelNo == 7)
        {
            for (int i = 0; i < configtyres.Length; i++)
            {
                // In rim levels each wheel is taken from the car's child 20. SetParent below moves
                // it off the car, so the next wheel becomes child 20 and the passes take the
                // wheels holding the rims (children 20 to 23) in turn.
                insTyres[i] = Level_Cars[GameConstants.levelNo - 1].transform.GetChild(20).gameObject;

                Debug.Log("Name of the tyres" + insTyres[i].name);

                insTyres[i].transform.SetParent(cofigCar.transform);
						insTyres[i].transform.localPosition = configtyres[i].transform.localPosition;
						// Fixed facing per corner: slots 0 and 3 face forward, and slots 1 and 2
						// are turned 180 degrees about y. All four are written on each pass, and
						// the values after the last pass stand.
						insTyres[0].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
						insTyres[1].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
						insTyres[2].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
						insTyres[3].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                    // Items 3 and above also turn the wheel's child 1 by 90 degrees about z,
                    // matching the 90-degree rotation butondelay gives rims 3 and 4.
                    if (selectedItemIndex > 2)
                    {
                        insTyres[i].transform.GetChild(1).localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    }

				wheelCollider [i].GetComponent<RCC_WheelCollider> ().wheelModel=insTyres[i].transform;

                cofigCar.GetComponent<RCC_CarControllerV3>().FrontRightWheelTransform = insTyres[0].transform;
                cofigCar.GetComponent<RCC_CarControllerV3>().FrontLeftWheelTransform = insTyres[1].transform;
                cofigCar.GetComponent<RCC_CarControllerV3>().RearRightWheelTransform = insTyres[2].transform;
                cofigCar.GetComponent<RCC_CarControllerV3>().RearLeftWheelTransform = insTyres[3].transform;
              
            }
        }
        
    }

	/// <summary>
	/// Closes the level objective dialog. This is where the countdown timer first runs, and it
	/// resumes time after CurrentObjective paused it.
	/// </summary>
	public void LevelObjective_OkButton()
	{
		soundManager_Script.PlayAudioClip ("buttonClick");
		Timer.GetComponent<Countdown>().enabled = true;

		levelObjevtive_Dailoug.SetActive (false);

		Time.timeScale = 1;
		joyStick.SetActive (true);

		mechanicChatUI.SetActive(false);
		gamePlay_UI.SetActive (true);

		joyStick.SetActive (true);
    }

    public void LevelObjective_ForCarOkButton()
	{
		soundManager_Script.PlayAudioClip ("buttonClick");
		Levelobjective_ForDrive.SetActive (false);
		gamePlay_UI.SetActive (true);

		Time.timeScale = 1;

		// Both the minimap container and the minimap component object are switched on, since
		// InitialValues hid both.
		MiniMap.SetActive (true);
		minimap.gameObject.SetActive(true);

	}


	public void LevelObjective_ForMachnicOkButton()
    {
		soundManager_Script.PlayAudioClip ("buttonClick");
		Levelobjective_ForMachanic.SetActive (false);
		
		joyStick.SetActive (true);

        Time.timeScale = 1;
    }

    /// <summary>
    /// Reopens the objective dialog and freezes time. LevelObjective_OkButton undoes both.
    /// </summary>
    public void CurrentObjective()
    {
        levelObjevtive_Dailoug.SetActive(true);
        joyStick.SetActive(false);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Takes tool number index. The mechanic plays the lift animation at a fixed pose, every tool
    /// is hidden, and only Tools[index] reappears after 2 seconds. The index is kept in toolindex
    /// for offcolliderdelay. The currentTool switch below picks the work-button sprite and which of
    /// the five named tools is shown.
    /// </summary>
    public void Machanic_Buttons(int index)
    {
        joyStick.SetActive(false);
        MechanicAnimator.SetBool("lifitingtool", true);

        soundManager_Script.PlayAudioClip("buttonClick");
        machanic.transform.localEulerAngles = new Vector3(0, -5.600f, 0);
        machanic.transform.localPosition = new Vector3(3.6f, -2.500f, 11.6f);
        // Enables the next work trigger once a tool has been taken.
        levelCollider[1].SetActive(true);

        for (int i = 0; i < Tools.Length; i++)
        {
            Tools[i].SetActive(false);
        }

        StartCoroutine(toolenable(2f,index));

        toolindex = index;
        switch (currentTool)
        {
            case "paint":
                workButtonImage.sprite = workButtonSprite[1];
                paintGun.SetActive(true);
                oil.SetActive(false);
                tireKey.SetActive(false);
                screwdriver.SetActive(false);
                wrench.SetActive(false);
                break;
            case "oil":
                workButtonImage.sprite = workButtonSprite[0];
                oil.SetActive(true);
                tireKey.SetActive(false);
                screwdriver.SetActive(false);
                wrench.SetActive(false);
                paintGun.SetActive(false);
                break;
            case "tire":
                workButtonImage.sprite = workButtonSprite[2];
                oil.SetActive(false);
                tireKey.SetActive(true);
                screwdriver.SetActive(false);
                wrench.SetActive(false);
                paintGun.SetActive(false);
                break;
            case "light":
                workButtonImage.sprite = workButtonSprite[4];
                oil.SetActive(false);
                tireKey.SetActive(false);
                screwdriver.SetActive(true);
                wrench.SetActive(false);
                paintGun.SetActive(false);

                break;
            case "bumper":
                workButtonImage.sprite = workButtonSprite[3];
                oil.SetActive(false);
                tireKey.SetActive(false);
                screwdriver.SetActive(false);
                wrench.SetActive(true);
                paintGun.SetActive(false);
                break;



        }
    }

    /// <summary>
    /// Runs 2 seconds after Machanic_Buttons. It ends the lift animation and gives control back
    /// before showing the chosen tool.
    /// </summary>
    IEnumerator toolenable(float delay , int index)
    {
        yield return new WaitForSeconds(delay);

        MechanicAnimator.SetBool("lifitingtool", false);

        joyStick.SetActive(true);

        Tools[index].SetActive(true);
    }

    /// <summary>
    /// Picks tyre number index. All previews are hidden first so only one can show. A locked tyre
    /// opens the buy dialog if currentCash covers LevelConstants.tyreamounts[index]; for example,
    /// 500 cash against a price of 300 opens it. Otherwise the not-enough-money dialog opens. An
    /// unlocked tyre is shown in the mechanic's hands and the fitting trigger, levelCollider[3],
    /// comes on.
    /// </summary>
    public void ItemSelectiontyreButton(int index)
    {
        soundManager_Script.PlayAudioClip("buttonClick");

        selectedItemIndex = index;
        for (int i = 0; i < tyres.Length; i++)
        {
            tyres[i].SetActive(false);
        }
        if (tyreLockImages[index].activeInHierarchy)
        {

            if(currentCash>= LevelConstants.tyreamounts[index])
            {
                // Remembered so buyYesButton writes the unlock key for this tyre.
                currenttyre = index;
                buyDialogue.SetActive(true);
                ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(false);
                MechanicAnimator.SetBool("tyreholding", false);

            }
            else
            {
                ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(false);
                notEnoughtMoneyDialogue.SetActive(true);
                MechanicAnimator.SetBool("tyreholding", false);
            }
        }

        else
        {
            tyres[index].SetActive(true);
            MechanicAnimator.SetBool("tyreholding", true);

            levelCollider[3].SetActive(true);

        }

    }

    /// <summary>
    /// Rim counterpart of ItemSelectiontyreButton with the same lock, price and preview flow. The
    /// price is also read from LevelConstants.tyreamounts at the same index.
    /// </summary>
    public void ItemSelectionRimButton(int index)
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        selectedItemIndex = index;
        for (int i = 0; i < Rim.Length; i++)
        {
            Rim[i].SetActive(false);
        }

        if (RimLockImages[index].activeInHierarchy)
        {
           

            if (currentCash >= LevelConstants.tyreamounts[index])
            {
                currentRim = index;
                buyDialogue.SetActive(true);
                ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(false);
                MechanicAnimator.SetBool("tyreholding", false);

            }
            else
            {
                ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(false);
                notEnoughtMoneyDialogue.SetActive(true);
                MechanicAnimator.SetBool("tyreholding", false);
            }
        }
        else
        {
            Rim[index].SetActive(true);
            Debug.Log(MechanicAnimator.GetFloat("Forward"));
            MechanicAnimator.SetBool("tyreholding", true);
            levelCollider[3].SetActive(true);
        }
    }

    /// <summary>
    /// Rim-colour counterpart. Instead of a held preview, Tools[2]'s first material is tinted with
    /// RimColour[index]. The index is stored in currentRim, which buyYesButton also uses to build
    /// the colour unlock key.
    /// </summary>
    public void ItemSelectionRimColourButton(int index)
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        selectedItemIndex = index;
        for (int i = 0; i < Tools.Length; i++)
        {
            Tools[i].SetActive(false);
        }

        if (RimColourLockImages[index].activeInHierarchy)
        {
            if (currentCash >= LevelConstants.tyreamounts[index])
            {
                currentRim = index;
                buyDialogue.SetActive(true);
                ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(false);
            }
            else
            {
                ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(false);
                notEnoughtMoneyDialogue.SetActive(true);
                
            }
        }

        else
        {
            Tools[2].SetActive(true);
            Tools[2].GetComponent<MeshRenderer>().materials[0].color = RimColour[index];
            levelCollider[3].SetActive(true);
        }
    }

    /// <summary>
    /// Puncture repair: the mechanic is placed at the machine and plays the repair animation. The
    /// tyre object sits on the machine until puncherdelay hands the repaired tyre back after 2
    /// seconds.
    /// </summary>
    public void ItemSelectiontyrePuncherButton()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        Debug.Log(MechanicAnimator.GetFloat("Forward"));
        machanic.transform.localEulerAngles = new Vector3(0, -273.658f, 0);
        machanic.transform.localPosition = new Vector3(8.352951f, -2.555393f, -0.356f);
        MechanicAnimator.SetBool("tyrerepairing", true);
        MechanicAnimator.SetBool("tyreholding", false);
        machine_puncher_tyre.SetActive(true);
        Puncher_repair_tyre.SetActive(false);
        StartCoroutine(puncherdelay(2f));
        levelCollider[3].SetActive(true);

      

    }

    IEnumerator puncherdelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        MechanicAnimator.SetBool("tyreholding", true);
        MechanicAnimator.SetBool("tyrerepairing", false);
        machine_puncher_tyre.SetActive(false);
        Puncher_repair_tyre.SetActive(true);
    }

    /// <summary>
    /// Air-pressure step: the mechanic holds the tyre, the air cylinder is shown and the fitting
    /// trigger comes on. WorkButton later swaps the cylinder for its working version in levels 5
    /// and 10.
    /// </summary>
    public void ItemSelectionAirPressuerButton()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        Debug.Log(MechanicAnimator.GetFloat("Forward"));
        MechanicAnimator.SetBool("tyreholding", true);
        AirCylinder.SetActive(true);
        levelCollider[3].SetActive(true);


    }


    /// <summary>
    /// Starts the final work. The screen fades to black while the mechanic is posed, both work
    /// triggers go off so the button cannot be reached again, and the work bar runs. Tyre and rim
    /// levels then wait for butondelay to fit the new parts and offer the car. All other levels set
    /// levelComplateCheck, which Update picks up on the next frame.
    /// </summary>
    public void WorkButton ( )
	{
		soundManager_Script.PlayAudioClip ("buttonClick");
        machanic.transform.localEulerAngles = new Vector3(0, -94.61f, 0);
        machanic.transform.localPosition = new Vector3(3.3f, -2.5f, 5.8f);
        MechanicAnimator.SetBool("tyrerepairing", true);
        MechanicAnimator.SetBool("afterselectionitem", true);
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1, 1);

        levelCollider[2].SetActive(false);
        levelCollider[3].SetActive(false);

        if (GameConstants.levelNo == 5 || GameConstants.levelNo ==10)
        {
            AirCylinder.SetActive(false);
            AirCyclinderWork.SetActive(true);
        }



        workButton.SetActive(false);
        machanicController.workBar = true;
        joyStick.SetActive (false);
        if (GameConstants.levelNo == 1 || GameConstants.levelNo == 6 || GameConstants.levelNo == 2 || GameConstants.levelNo == 7)
        {
            StartCoroutine(butondelay(2f));
        }
        else
        {
            levelComplateCheck = true;
        }

        if (GameConstants.levelNo == 5)
        {
            AirCylinder.SetActive(false);
        }

       

        
 
	}

    /// <summary>
    /// Runs 2 seconds after WorkButton. It starts the one-second fade back and clears the work
    /// animations. It then instantiates the selected item onto each slot of the level car, keeps
    /// the copies in insTyres for ChangeConfigTyres, and finally offers the switch to the car.
    /// </summary>
    IEnumerator butondelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(FadeOutDelay(1f));
        MechanicAnimator.SetBool("tyrerepairing", false);
        MechanicAnimator.SetBool("tyreholding", false);
        MechanicAnimator.SetBool("afterselectionitem", false);
        if (GameConstants.levelNo == 1 || GameConstants.levelNo == 6)
        {
            for (int i = 0; i < changingtyre.Length; i++)
            {
                // One copy of the chosen tyre per changingtyre slot, parented to the level car at
                // that slot's local position.
                GameObject insTyre = Instantiate(tyres[selectedItemIndex], Level_Cars[GameConstants.levelNo - 1].transform);
                insTyre.transform.localPosition = changingtyre[i].transform.localPosition;

                if (selectedItemIndex >-1)
                {
                    insTyre.transform.localRotation = changingtyre[i].transform.localRotation;
                }

                
               
                // With index 0 the copy keeps the slot's rotation. With index 2, for example, it
                // is set to 180 degrees about y instead.
                if (selectedItemIndex > 0)
                {
                    insTyre.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                }

                insTyres[i]=insTyre;
            }

          




            for (int i = 0; i < tyres.Length; i++)
            {
                tyres[i].SetActive(false);
            }
        }


        if(GameConstants.levelNo==2 || GameConstants.levelNo == 7)
        {
            for (int i = 0; i < changingRim.Length; i++)
            {
                Debug.Log("Changig rim");
                // The rim copy is parented under the car's child 20 + i, the same wheel objects
                // that ChangeConfigTyres later moves to the drivable car.
                GameObject insTyre = Instantiate(Rim[selectedItemIndex], Level_Cars[GameConstants.levelNo - 1].transform.GetChild(20+i));
                insTyre.transform.localPosition = changingRim[i].transform.localPosition;
                
                // Default rim facing is 180 degrees about y. Rim 1 faces forward, and rims 3 and 4
                // are turned 90 degrees about z instead.
                insTyre.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));

                if (selectedItemIndex == 1)
                {
                    insTyre.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }

                if (selectedItemIndex == 3 || selectedItemIndex == 4)
                {
                    Debug.Log("Roataion Rims");
                    insTyre.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    
                }

                insTyres[i] = insTyre;
            }

            for (int i = 0; i < Rim.Length; i++)
            {
                Rim[i].SetActive(false);
            }
        }


        // Shown only on this path, so the car can be taken out only after new tyres or rims are
        // fitted.
        carSwitchButton.SetActive(true);
    }

    /// <summary>
    /// Each press adds to colliderCount. In levels 1, 2, 3, 6, 7 and 8, the first press (count 1)
    /// opens levelCollider[4] with the mechanic at the near spot. A later press (count 2 or more)
    /// opens levelCollider[2], closes [4] and moves him further along. Other levels go straight to
    /// levelCollider[2]. The first two triggers close, and offcolliderdelay removes the old part 3
    /// seconds later.
    /// </summary>
    public void OffColliderButtonFunction()
    {
        soundManager_Script.PlayAudioClip("buttonClick");

        colliderCount++;

        joyStick.SetActive(false);

        

        if (GameConstants.levelNo == 1 || GameConstants.levelNo == 2 || GameConstants.levelNo == 3 || GameConstants.levelNo == 6 || GameConstants.levelNo == 7 || GameConstants.levelNo == 8)
        {
            if (colliderCount > 1)
            {
                Debug.Log("Count : " + colliderCount);
                levelCollider[2].SetActive(true);
                levelCollider[4].SetActive(false);
                machanic.transform.localEulerAngles = new Vector3(0, -94.61f, 0);
                machanic.transform.localPosition = new Vector3(3.3f, -2.5f, 2.71f);
            }
            else
            {
                levelCollider[4].SetActive(true);
                machanic.transform.localEulerAngles = new Vector3(0, -94.61f, 0);
                machanic.transform.localPosition = new Vector3(3.3f, -2.5f, 5.8f);
            }
                
        }
        else
        {
            levelCollider[2].SetActive(true);
            machanic.transform.localEulerAngles = new Vector3(0, -94.61f, 0);
            machanic.transform.localPosition = new Vector3(3.3f, -2.5f, 5.8f);
        }
            MechanicAnimator.SetBool("tyrerepairing", true);
        
        OffColliderButton.SetActive(false);
        levelCollider[0].SetActive(false);
        levelCollider[1].SetActive(false);
        
        StartCoroutine(offcolliderdelay(3f));
    }

    /// <summary>
    /// Runs 3 seconds after OffColliderButtonFunction. On a first press only one old part is hidden
    /// (changingtyre[0], changingRim[1] or changingRimColour[2]), and the loop only repeats that
    /// one step. From the second press on, every part in the set is hidden.
    /// </summary>
    IEnumerator offcolliderdelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (GameConstants.levelNo == 1 || GameConstants.levelNo == 6)
        {
            for (int i = 0; i < changingtyre.Length; i++)
            {
                if (colliderCount > 1)
                {
                    changingtyre[i].SetActive(false);
                }
                else
                {
                    changingtyre[0].SetActive(false);
                }
            }
        }

        if(GameConstants.levelNo == 2 || GameConstants.levelNo == 7)
        {
            for (int i = 0; i < changingRim.Length; i++)
            {
                if (colliderCount > 1)
                {
                    changingRim[i].SetActive(false);
                }
                else
                {
                    changingRim[1].SetActive(false);
                }
            }

        }

        if(GameConstants.levelNo == 3 || GameConstants.levelNo == 8)
        {
            for (int i = 0; i < changingRimColour.Length; i++)
            {
                if (colliderCount > 1)
                {
                    changingRimColour[i].SetActive(false);
                }
                else
                {
                    changingRimColour[2].SetActive(false);
                }
            }
            // In rim-colour levels the tool from Machanic_Buttons stays in hand for painting.
            // Other levels put it away.
            Tools[toolindex].SetActive(true);
        }
        else
        {
            Tools[toolindex].SetActive(false);
        }

        // Puncture levels swap the punctured tyre for the one to be repaired and put it in the
        // mechanic's hands.
        if (GameConstants.levelNo == 4 || GameConstants.levelNo == 9)
        {
            MechanicAnimator.SetBool("tyreholding", true);
            pucher_tyre.SetActive(false);
            Puncher_repair_tyre.SetActive(true);
        }

      

        MechanicAnimator.SetBool("tyrerepairing", false);

        joyStick.SetActive(true);


    }

    /// <summary>
    /// Material color changes act on the shared material asset, which a scene reload does not
    /// restore. The yellow set by LevelWorkDelay would otherwise carry into the next play.
    /// </summary>
    void ResetAllLevelWork ( )
	{
		level2HammerMaterial.color = Color.black;
		Level4HammerLight.SetActive (false);
		Level5HammerBumper.SetActive (false);
		Level3HammerTire.SetActive (false);
	}

	/// <summary>
	/// Fades the screen back from black over 0.3 seconds after the given delay.
	/// </summary>
	IEnumerator FadeOutDelay(float delayTime)
	{
		//Wait for the specified delay time before continuing.
		yield return new WaitForSeconds(delayTime);

		iTween.CameraFadeTo(0, 0.3f);
    }




    /// <summary>
    /// Runs 3 seconds after completion is triggered, one second before CallLevelComplete. It fades
    /// back in and shows the finished work chosen by currentTool, plus level-specific results. It
    /// then clears the work animations, plays the completion sound and removes the controls.
    /// </summary>
    IEnumerator LevelWorkDelay(float delayTime)
    {
        //Wait for the specified delay time before continuing.
        yield return new WaitForSeconds(delayTime);


        StartCoroutine(FadeOutDelay(0f));

        switch (currentTool)
        {
		case "paint":
			level2HammerMaterial.color =Color.yellow;
				break;
		case "tire":
			Level3HammerTire.SetActive(true);
				break;
		case "light":
			Level4HammerLight.SetActive(true);
			break;
		case "bumper":
			Level5HammerBumper.SetActive(true);
			break;
		}

        if (GameConstants.levelNo == 3 || GameConstants.levelNo == 8)
        {
            for (int i = 0; i < changingRimColour.Length; i++)
            {
                changingRimColour[i].SetActive(true);
                // Every rim-colour part needs at least three materials, and all three take the
                // colour at selectedItemIndex.
                changingRimColour[i].GetComponent<MeshRenderer>().materials[0].color = RimColour[selectedItemIndex];
                changingRimColour[i].GetComponent<MeshRenderer>().materials[1].color = RimColour[selectedItemIndex];
                changingRimColour[i].GetComponent<MeshRenderer>().materials[2].color = RimColour[selectedItemIndex];

                Debug.Log("Index rimcolor :" + selectedItemIndex);

            }
        }

        if (GameConstants.levelNo == 4 || GameConstants.levelNo == 9)
        {
            Puncher_repair_tyre.SetActive(false);
            repaired_tyre.SetActive(true);
        }

        AirCyclinderWork.SetActive(false);

        MechanicAnimator.SetBool("tyrerepairing", false);
        MechanicAnimator.SetBool("tyreholding", false);
        MechanicAnimator.SetBool("afterselectionitem", false);

        soundManager_Script.PlayAudioClip("taskComplate");


        workButton.SetActive(false);
        joyStick.SetActive(false);

    }


//For Cutsscene
	public void CuttsecneFadeIn()

	{

		// Starts two chains at once: a camera fade that moves the cutscene camera while the screen
		// is black, and the chat bubbles, which appear without waiting for the fade.
		StartCoroutine (CuttsceneCam_FadeInDelay(0f));

        Debug.Log("CuttsecneFadeIn");

		StartCoroutine (CanvasDelay(0f));
	}

	IEnumerator CuttsceneCam_FadeInDelay(float delayTime)
	{
        

        yield return new WaitForSeconds(delayTime);

       // Fades to black over one second. The follow-up coroutine waits that same second, so the
       // camera moves while the screen is fully dark.
       iTween.CameraFadeAdd();
       iTween.CameraFadeTo(1, 1);
        StartCoroutine(CuttsceneCam_FadeOutDelay(1f));

        Debug.Log("CuttsceneCam_FadeInDelay");

    }

	IEnumerator CuttsceneCam_FadeOutDelay(float delayTime)
	{

        yield return new WaitForSeconds(delayTime);
		CuttSceneCam.transform.localPosition = new Vector3 (150.873f, 132.208f, 428.788f);
		CuttSceneCam.transform.localRotation = Quaternion.Euler(new Vector3 (21.245f, 31.799f, 0.000f));
		
        
        // The current level's car is turned back to zero local rotation and the customer is shown
        // before the screen fades back in.
        Level_Cars[GameConstants.levelNo-1].transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));



        customer.SetActive(true);

		

		Debug.Log("CuttsceneCam_FadeOutDelay");

		
			iTween.CameraFadeTo(0, 0.3f);
    }
    
    

	IEnumerator CanvasDelay(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		Debug.Log ("Canvas");
		CuttsceneChat ();
		// Marks the cutscene as finished as soon as the chat opens.
		cutsceeneFinishCheck = true;
    }

    public void CuttsceneChat()
    {
        mechanicChatUI.SetActive(true);
        customerChatUI.SetActive(true);
        
    }


	/// <summary>
	/// Ends the cutscene: the objective dialog opens and the view switches to the mechanic camera.
	/// The timer starts only when that dialog is confirmed in LevelObjective_OkButton.
	/// </summary>
	public void AfterCuttScene()
	{
		Debug.Log ("Calling Controls");
		levelObjevtive_Dailoug.SetActive (true);
		customer.SetActive(false);
		CuttSceneCam.gameObject.SetActive (false);
		robot_Camera.gameObject.SetActive (true);
	}


    /// <summary>
    /// Confirms a purchase. It writes the unlock key for the level's item type, reopens the
    /// selection panel and deducts the price at selectedItemIndex. With 500 cash and a price of
    /// 300, 200 is shown and saved. The selection button opened this dialog only when cash covered
    /// the price at the same index, so the result does not go below zero.
    /// </summary>
    public void buyYesButton()
    {
        soundManager_Script.PlayAudioClip ("buttonClick");
        if (GameConstants.levelNo == 1 || GameConstants.levelNo == 6)
        {
            
            PlayerPrefs.SetInt("unlocktyres" + currenttyre, 1);
           
        }

        if (GameConstants.levelNo == 2 || GameConstants.levelNo == 7)
        {
            
            PlayerPrefs.SetInt("unlockrim" + currentRim, 1);
        }
        if (GameConstants.levelNo == 3 || GameConstants.levelNo == 8)
        {
            PlayerPrefs.SetInt("unlockcolour" + currentRim, 1);
        }

        buyDialogue.SetActive(false);
        ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(true);

        currentCash = currentCash - LevelConstants.tyreamounts[selectedItemIndex];
        CurrentCash_Text.text = currentCash.ToString();

        PlayerPrefs.SetInt ("cash", currentCash);
        // Flushes PlayerPrefs to storage at once, so the unlock and the new balance survive a
        // crash or forced quit.
        PlayerPrefs.Save ();

        // Hides the lock image of the item just bought, so the next press of its button previews
        // it instead of offering a purchase.
        removelocktyres();
        


    }

    public void buyNoButton()
    {
        soundManager_Script.PlayAudioClip ("buttonClick");
        buyDialogue.SetActive(false);
        ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(true);
    }

    public void BuyOkayButton()
    {
        soundManager_Script.PlayAudioClip ("buttonClick");
        ItemSelectionPanel[GameConstants.levelNo - 1].SetActive(true);
        notEnoughtMoneyDialogue.SetActive(false);
    }

    /// <summary>
    /// Hides lock images for items owned in PlayerPrefs, checking only the group that the current
    /// level pair uses. Keys are the prefix plus the index, such as "unlockrim3". A key never
    /// written reads as 0, so that item stays locked.
    /// </summary>
    public void removelocktyres()
    {

        if (GameConstants.levelNo == 1 || GameConstants.levelNo == 6)
        {
            for (int i = 0; i < tyreLockImages.Length; i++)
            {
                if (PlayerPrefs.GetInt("unlocktyres" + i) == 1)
                {
                    tyreLockImages[i].SetActive(false);
                }
            }
        }


        if (GameConstants.levelNo == 2 || GameConstants.levelNo == 7)
        {
            for (int i = 0; i < RimLockImages.Length; i++)
            {
                if (PlayerPrefs.GetInt("unlockrim" + i) == 1)
                {
                    RimLockImages[i].SetActive(false);
                }
            }
        }
        if (GameConstants.levelNo == 3 || GameConstants.levelNo == 8)
        {
            for (int i = 0; i < RimColourLockImages.Length; i++)
            {
                if (PlayerPrefs.GetInt("unlockcolour" + i) == 1)
                {
                    RimColourLockImages[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Opens the reward offer and freezes time. Both answers close it and set timeScale back to 1.
    /// </summary>
    public void rewardDialogue()
    {
        Time.timeScale = 0;
        rewardDialogueObject.SetActive(true);
        soundManager_Script.PlayAudioClip("buttonClick");
        rewardButton.SetActive(false);
    }

    public void rewardYesButton()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        rewardDialogueObject.SetActive(false);
          // The rewarded video is shown and time resumes right away. Nothing in this class waits
          // for the video to end.
          MoPubManager.Show_RewardedVideo();
          Time.timeScale = 1;
   }

    public void rewardNoButton()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        rewardDialogueObject.SetActive(false);
        Time.timeScale = 1;
    }
}
