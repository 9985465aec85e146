/*
 * Loads the GamePlay scene through the example host's Load and drives it with the same handler
 * calls a button would make. Each test then checks objects, saved values and logged ad calls. Play
 * resets PlayerPrefs, the ad log and the statics before each load, so every test starts alike.
 * Engine.Run advances game time so that timed steps finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

// The game's statics and PlayerPrefs live across scenes, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GamePlayTests
{
    // Starts the level as the menus would leave it: a first load, with the given saved cash and
    // steering mode, through the start's own scene.
    static GamePlayScript Play(int level, int cash = 0, string steering = "wheel")
    {
        // Emptied so that cash and unlocked items come only from this test.
        PlayerPrefs.saved.Clear();
        MoPubManager.calls.Clear();
        // ResetAllStatic sets levelNo back to 1, so the level is set after it.
        GameConstants.ResetAllStatic();
        GameConstants.levelNo = level;
        // Set as level selection would set it. The first-load test shows the interstitial follows
        // this load but not a plain reload.
        GamePlayScript.comingFromLS = true;
        PlayerPrefs.SetInt("cash", cash);
        PlayerPrefs.SetString("steeringmode", steering);
        return Program.Load();
    }

    /// <summary>
    /// True while the mechanic's animator flag of that name is set, for example tyreholding.
    /// </summary>
    static bool Holding(GamePlayScript game, string flag) => game.MechanicAnimator.GetBool(flag);

    [Fact]
    public void LevelStartShowsTheLevelAndAnInterstitialOnTheFirstLoadOnly()
    {
        // Level 6 reads index 5 of LevelsObject and levelObjective.
        var game = Play(6, cash: 300);

        // The ad calls in the order the first frame makes them: load both ad kinds, hide the
        // banner, show the interstitial, then load the next one.
        Assert.Equal(new[] { "Load_RewardedVideo", "Load_Interstitial interstitial_GO", "HideBanner", "Show_Interstitial interstitial_GO", "Load_Interstitial interstitial_GO" }, MoPubManager.calls);
        // None of these are active until the cutscene and the objective dialogs turn them on.
        Assert.False(game.robot_Camera.gameObject.activeSelf || game.Timer.GetComponent<Countdown>().enabled || game.customer.activeSelf || game.MiniMap.activeSelf);
        // Item 0 counts as owned from the start, so its lock image hides while item 1's stays.
        Assert.Equal(1, PlayerPrefs.GetInt("unlocktyres0"));
        Assert.False(game.tyreLockImages[0].activeSelf);
        Assert.True(game.tyreLockImages[1].activeSelf);
        Assert.Equal(LevelConstants.levelObjective[5], game.LevelObjectiveText.text);
        Assert.True(game.LevelsObject[5].activeSelf);
        Assert.Equal(("6", "300"), (game.currentLevel_Text.text, game.CurrentCash_Text.text));
        // The steering mode wheel selects controller 2.
        Assert.Equal(2, game.rcc_MobileButton.controller);
        Assert.True(GameConstants.isGameStarted);

        // The ad log is not cleared before this second load, so Single proves one show across both
        // loads.
        Program.Load();
        Assert.Single(MoPubManager.calls, "Show_Interstitial interstitial_GO");
    }

    [Fact]
    public void UnknownSteeringModeLeavesTheController()
    {
        // An unknown mode chooses no controller, leaving -1.
        Assert.Equal(-1, Play(1, steering: "joystick").rcc_MobileButton.controller);
    }

    [Fact]
    public void CutsceneTurnsTheCarStraightThenHandsOverToTheMechanic()
    {
        var game = Play(2);
        // Just over a second after the fade-in, the chat shows, the level-2 car at index 1 is
        // straight and the fade is clear again.
        game.CuttsecneFadeIn();
        Engine.Run(1.1f);
        Assert.True(game.mechanicChatUI.activeSelf && game.customerChatUI.activeSelf);
        Assert.Equal(new Vector3(0, 0, 0), game.Level_Cars[1].transform.localEulerAngles);
        Assert.True(game.customer.activeSelf);
        Assert.Equal(0, iTween.cameraFade);

        // Ending the cutscene swaps its camera for the robot camera and shows the objective.
        game.AfterCuttScene();
        Assert.True(game.levelObjevtive_Dailoug.activeSelf && game.robot_Camera.gameObject.activeSelf);
        Assert.False(game.CuttSceneCam.gameObject.activeSelf);
    }

    [Fact]
    public void ObjectiveDialogsStartTheTimerAndPause()
    {
        var game = Play(1);
        // The objective dialog pauses the game with timeScale 0; its OK resumes the game and
        // starts the timer.
        game.CurrentObjective();
        Assert.Equal(0, Time.timeScale);
        game.LevelObjective_OkButton();
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.Timer.GetComponent<Countdown>().enabled && game.gamePlay_UI.activeSelf);
        // The car objective's OK shows the minimap.
        game.LevelObjective_ForCarOkButton();
        Assert.True(game.MiniMap.activeSelf);
    }

    [Fact]
    public void TimeRunningOutStopsTheWorkSound()
    {
        var game = Play(3);
        game.LevelObjective_OkButton();
        var countdown = game.Timer.GetComponent<Countdown>();
        // With time at 1, after 0.5 s there are 0.5 s left: the text floors to 00:00, but timeup
        // waits until time reaches 0, after 0.6 s more.
        countdown.time = 1;
        Engine.Run(0.5f);
        Assert.Equal("00:00", countdown.timerText.text);
        Assert.False(GameConstants.timeup);
        Engine.Run(0.6f);
        Assert.True(GameConstants.timeup);

        // Work started after time is up leaves no work sound playing 0.2 s later.
        game.WorkButton();
        Engine.Run(0.2f);
        Assert.False(game.soundManager_Script.workAudioSource_Component.isPlaying);
    }

    [Fact]
    public void ToolPickShowsTheChosenToolAfterTheLift()
    {
        var game = Play(3);
        // With the paint tool, button 2 switches the work icon to sprite 1 and shows the paint gun
        // at once, with no tool held; 2 s later Tools[2] appears with the joystick.
        game.currentTool = "paint";
        game.Machanic_Buttons(2);
        Assert.Same(game.workButtonSprite[1], game.workButtonImage.sprite);
        Assert.True(game.paintGun.activeSelf);
        Assert.DoesNotContain(game.Tools, tool => tool.activeSelf);
        Engine.Run(2);
        Assert.True(game.Tools[2].activeSelf && game.joyStick.activeSelf);
    }

    [Fact]
    public void WheelRemovalTakesOnePartFirstThenAll()
    {
        var game = Play(2);
        // The first removal shows collider 4, moves the mechanic to z 5.8, and after 3 s only rim
        // 1 is gone.
        game.OffColliderButtonFunction();
        Assert.True(game.levelCollider[4].activeSelf);
        Assert.Equal(5.8f, game.machanic.transform.localPosition.z);
        Engine.Run(3);
        Assert.Equal(new[] { true, false, true, true }, game.changingRim.Select(rim => rim.activeSelf));

        // The second removal shows collider 2 in place of 4, moves the mechanic to z 2.71, and
        // takes all rims off.
        game.OffColliderButtonFunction();
        Assert.True(game.levelCollider[2].activeSelf);
        Assert.False(game.levelCollider[4].activeSelf);
        Assert.Equal(2.71f, game.machanic.transform.localPosition.z);
        Engine.Run(3);
        Assert.DoesNotContain(game.changingRim, rim => rim.activeSelf);
    }

    [Fact]
    public void BuyingALockedItemSavesItAndTheLowerCash()
    {
        // With 700 cash, rim 0 is owned and takes effect at once. Rim 1 costs 500, leaving 200.
        // Rim 2 costs 1000, more than 200, so the not-enough dialog shows instead of the buy
        // dialog.
        var game = Play(7, cash: 700);
        game.ItemSelectionRimButton(0);
        Assert.True(game.Rim[0].activeSelf && game.levelCollider[3].activeSelf);

        game.ItemSelectionRimButton(1);
        Assert.True(game.buyDialogue.activeSelf);
        game.buyYesButton();
        Assert.Equal((1, 200), (PlayerPrefs.GetInt("unlockrim1"), PlayerPrefs.GetInt("cash")));
        Assert.False(game.RimLockImages[1].activeSelf);
        // Level 7's panel, index 6, stays open after the purchase.
        Assert.True(game.ItemSelectionPanel[6].activeSelf);

        game.ItemSelectionRimButton(2);
        Assert.True(game.notEnoughtMoneyDialogue.activeSelf);
        Assert.False(game.buyDialogue.activeSelf);
        game.BuyOkayButton();
        Assert.False(game.notEnoughtMoneyDialogue.activeSelf);
    }

    [Fact]
    public void OwnedColourIsPreviewedOnTheSprayTool()
    {
        var game = Play(8);
        // Colour 0 is owned, so picking it tints the spray tool, Tools[2], with RimColour[0].
        game.ItemSelectionRimColourButton(0);
        Assert.True(game.Tools[2].activeSelf);
        Assert.Equal(game.RimColour[0], game.Tools[2].GetComponent<MeshRenderer>().materials[0].color);
    }

    [Fact]
    public void PunctureRepairAndAirCylinder()
    {
        var game = Play(9);
        // On level 9, removing the wheel leaves the mechanic holding the repair tyre. The puncher
        // machine then takes it for 2 s and hands it back.
        game.OffColliderButtonFunction();
        Engine.Run(3);
        Assert.True(game.Puncher_repair_tyre.activeSelf && Holding(game, "tyreholding"));
        Assert.False(game.pucher_tyre.activeSelf);
        game.ItemSelectiontyrePuncherButton();
        Assert.True(game.machine_puncher_tyre.activeSelf);
        Engine.Run(2);
        Assert.True(game.Puncher_repair_tyre.activeSelf && Holding(game, "tyreholding"));
        Assert.False(game.machine_puncher_tyre.activeSelf);

        // Level 10 shows the air cylinder when air pressure is chosen.
        game = Play(10);
        game.ItemSelectionAirPressuerButton();
        Assert.True(game.AirCylinder.activeSelf);
    }

    [Fact]
    public void WorkCompletesTheLevelAndPaysTheReward()
    {
        var game = Play(3);
        // On level 3, painting with colour 0 starts the work bar and its sound at once.
        game.ItemSelectionRimColourButton(0);
        game.currentTool = "tire";
        game.WorkButton();
        Assert.True(game.machanicController.workBar_UI.activeSelf && game.soundManager_Script.workAudioSource_Component.isPlaying);
        // After 3.1 s every material of every rim is colour 0, the task sound has played, and the
        // work bar and its sound are off. The dialog follows a second later, paying level 3's 700.
        Engine.Run(3.1f);
        Assert.All(game.changingRimColour, rim => Assert.All(rim.GetComponent<MeshRenderer>().materials, m => Assert.Equal(game.RimColour[0], m.color)));
        Assert.True(game.Level3HammerTire.activeSelf);
        Assert.Same(game.soundManager_Script.taskComplate, game.soundManager_Script.audioSource_Component.lastOneShot);
        Assert.False(game.machanicController.workBar_UI.activeSelf || game.soundManager_Script.workAudioSource_Component.isPlaying);
        Assert.False(game.gameOverScript.levelComplete_Dialog.activeSelf);
        Engine.Run(1);
        Assert.True(game.gameOverScript.levelComplete_Dialog.activeSelf && GameConstants.levelComplete);
        Assert.Equal(700, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void TyreWorkPutsCopiesOnTheCarAndTheDriveEndCompletes()
    {
        var game = Play(1);
        // Tyre 0 on level 1: after 2.1 s of work the car switch button shows, and four distinct
        // installed tyres sit under level car 0.
        game.ItemSelectiontyreButton(0);
        game.WorkButton();
        Engine.Run(2.1f);
        Assert.True(game.carSwitchButton.activeSelf);
        Assert.All(game.insTyres, tyre => Assert.Same(game.Level_Cars[0].transform, tyre.transform.parent));
        Assert.Equal(4, game.insTyres.Distinct().Count());

        // Setting the drive-end flag directly completes the level within 4.1 s.
        game.levelComplateCheck = true;
        Engine.Run(4.1f);
        Assert.True(game.gameOverScript.levelComplete_Dialog.activeSelf);
    }

    [Fact]
    public void SwitchingMovesTheFittedTyresOntoTheDrivableCarAndBack()
    {
        var game = Play(6);
        game.ItemSelectiontyreButton(0);
        game.WorkButton();
        Engine.Run(2.1f);
        // Switching moves each installed tyre onto cofigCar at its config position, ties it to its
        // collider and the car's wheel slot, and points the camera and minimap at the car.
        game.SwitchToCar_OnClick();
        Engine.Run(1);
        var car = game.cofigCar.GetComponent<RCC_CarControllerV3>();
        Assert.Equal(new[] { car.FrontRightWheelTransform, car.FrontLeftWheelTransform, car.RearRightWheelTransform, car.RearLeftWheelTransform }, game.insTyres.Select(tyre => tyre.transform));
        for (int i = 0; i < 4; i++)
        {
            Assert.Same(game.cofigCar.transform, game.insTyres[i].transform.parent);
            Assert.Equal(game.configtyres[i].transform.localPosition, game.insTyres[i].transform.localPosition);
            Assert.Same(game.insTyres[i].transform, game.wheelCollider[i].GetComponent<RCC_WheelCollider>().wheelModel);
        }
        Assert.True(game.rccCamera.gameObject.activeSelf && game.RCC_UI.activeSelf);
        Assert.False(game.machanic.activeSelf);
        Assert.Same(game.cofigCar, game.minimap.target);

        // Switching back restores the mechanic, his camera and the minimap target.
        game.SwitchToRobot_OnClick();
        Engine.Run(1);
        Assert.True(game.machanic.activeSelf && game.robot_Camera.gameObject.activeSelf);
        Assert.Same(game.machanic, game.minimap.target);
    }

    [Fact]
    public void RimLevelTakesEachOfTheCarsFourWheelsWithTheNewRim()
    {
        var game = Play(2);
        game.ItemSelectionRimButton(0);
        // Sets the chosen rim index directly, after picking rim 0.
        game.selectedItemIndex = 3;
        game.WorkButton();
        Engine.Run(2.1f);
        game.SwitchToCar_OnClick();
        Engine.Run(1);
        // For rims, the installed wheels are the level car's own wheel0 to wheel3, moved to
        // cofigCar, each with its second child turned 90 degrees about z.
        Assert.Equal(new[] { "wheel0", "wheel1", "wheel2", "wheel3" }, game.insTyres.Select(wheel => wheel.name));
        Assert.All(game.insTyres, wheel => Assert.Same(game.cofigCar.transform, wheel.transform.parent));
        Assert.All(game.insTyres, wheel => Assert.Equal(new Vector3(0, 0, 90), wheel.transform.GetChild(1).localEulerAngles));
    }

    [Fact]
    public void WalkingPoseNeedsTheTyreAndForwardMovement()
    {
        var game = Play(1);
        var character = game.machanic.GetComponent<ThirdPersonCharacter>();
        // The walking pose needs both forward movement and a held tyre; each Engine.Frame lets the
        // update run once.
        character.m_ForwardAmount = 1;
        Engine.Frame();
        Assert.False(Holding(game, "tyreholdingwalk"));
        game.ItemSelectiontyreButton(0);
        Engine.Frame();
        Assert.True(Holding(game, "tyreholdingwalk"));
        character.m_ForwardAmount = 0;
        Engine.Frame();
        Assert.False(Holding(game, "tyreholdingwalk"));
    }

    [Fact]
    public void ResumeRestoresTheControlsOfTheModeThePlayerWasIn()
    {
        var game = Play(1);
        game.carSwitchButton.SetActive(true); // as finished work leaves it
        // Pause hides the mechanic controls and the switch button. Resume brings back those of
        // mechanic mode and leaves the car's UI off.
        game.PauseButton_OnClick();
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.joyStick.activeSelf || game.robot_UI.activeSelf || game.carSwitchButton.activeSelf);
        game.ResumeButton_OnClick();
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.joyStick.activeSelf && game.robot_UI.activeSelf && game.carSwitchButton.activeSelf);
        Assert.False(game.RCC_UI.activeSelf || game.robotSwitchButton.activeSelf);

        // With hasSwitched set, resume restores the car's UI and the minimap.
        game.hasSwitched = true;
        game.LevelObjective_ForCarOkButton();
        game.PauseButton_OnClick();
        game.ResumeButton_OnClick();
        Assert.True(game.RCC_UI.activeSelf && game.MiniMap.activeSelf);
    }

    [Fact]
    public void CoroutinesStallWhilePaused()
    {
        var game = Play(1);
        // Tool 1's 2 s wait runs on game time, so 3 s paused do not advance it; 2 s after
        // resuming, the tool shows.
        game.Machanic_Buttons(1);
        game.PauseButton_OnClick();
        Engine.Run(3);
        Assert.False(game.Tools[1].activeSelf);
        game.ResumeButton_OnClick();
        Engine.Run(2);
        Assert.True(game.Tools[1].activeSelf);
    }

    [Fact]
    public void RestartReloadsTheSameLevelAndDropsAPendingCompletion()
    {
        var game = Play(4);
        // Restarting 2.5 s into level-4 work shows loading and clears isGameStarted. The
        // completion that would have followed never happens, and GamePlay is requested again with
        // levelNo still 4.
        game.WorkButton();
        Engine.Run(2.5f);
        game.RestartButton_OnClick();
        Assert.True(game.loadingScript.loadingScreen.activeSelf);
        Assert.False(GameConstants.isGameStarted);
        Engine.Run(1.6f);
        Assert.False(GameConstants.levelComplete || game.gameOverScript.levelComplete_Dialog.activeSelf);
        Engine.Run(1);
        Assert.Equal(("GamePlay", 4), (SceneManager.requestedScene, GameConstants.levelNo));
    }

    [Fact]
    public void MainMenuResetsTheLevelAndAsksForTheMenu()
    {
        var game = Play(5);
        // The main menu button sets levelNo back to 1, shows the banner and loading screen, and
        // asks for MainMenu after 2 s.
        game.MainMenuButton_OnClick();
        Assert.True(MainMenuScript.needToShow && game.loadingScript.loadingScreen.activeSelf);
        Assert.Equal(1, GameConstants.levelNo);
        Assert.Contains("ShowBanner", MoPubManager.calls);
        Engine.Run(2);
        Assert.Equal("MainMenu", SceneManager.requestedScene);
    }

    [Fact]
    public void HornStartsAndStops()
    {
        var game = Play(1);
        // Horn down starts the horn source and horn up stops it.
        game.HornPressed_Event_OnDown();
        Assert.True(game.soundManager_Script.hornAudioSource_Component.isPlaying);
        game.HornRelease_Event_OnUp();
        Assert.False(game.soundManager_Script.hornAudioSource_Component.isPlaying);
    }

    [Fact]
    public void RewardOfferPausesAndYesShowsTheVideo()
    {
        var game = Play(1);
        // A fresh level has a rewarded video loaded, so the reward button shows. The dialog pauses
        // the game, and Yes resumes it and logs a show. The stub then counts the video as not
        // loaded, and the button stays hidden after the next frame.
        Assert.True(game.rewardButton.activeSelf);
        game.rewardDialogue();
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.rewardButton.activeSelf);
        game.rewardYesButton();
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.rewardDialogueObject.activeSelf);
        Assert.Contains("Show_RewardedVideo", MoPubManager.calls);
        Engine.Frame();
        Assert.False(game.rewardButton.activeSelf);
    }
}
