using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, as the engine's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the scripts do, each playing the example's scenes frame by frame, then
/// the branches that those rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Registering again and clearing held axes before the load keeps input and scene state from an
    /// earlier test out of this one. Time.time is not reset and keeps counting across tests.
    /// </summary>
    static void Play(int level)
    {
        Scenes.Register();
        Input.axes.Clear();
        Player.Load(level);
    }

    /// <summary>
    /// The axis is held for all the frames, then every axis is cleared, including any that were set
    /// directly before the call.
    /// </summary>
    static void Run(int frames, string axis = null, float value = 0)
    {
        if (axis != null)
            Input.axes[axis] = value;
        for (int i = 0; i < frames; i++)
            Player.Frame();
        Input.axes.Clear();
    }

    /// <summary>
    /// The key counts only in this one frame, because Player.Frame clears keysDown at its end.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.keysDown.Add(key);
        Player.Frame();
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return Program.Find<T>();
    }

    static GamestateHandler.GamestateEnum State()
    {
        return Find<GamestateHandler>().Gamestate();
    }

    /// <summary>
    /// Level start, the intro, then play.
    /// </summary>
    static void ReachPlay()
    {
        Play(1);
        // 125 frames, about 2.1 s, is past the intro's end.
        Run(125);
        Assert.Equal(GamestateHandler.GamestateEnum.PlayerAlive, State());
    }

    /// <summary>
    /// Walks forward past the wall into the security camera's view until the monkey is spotted.
    /// </summary>
    static void WalkUntilSpotted()
    {
        ReachPlay();
        // Vertical 1 with the monkey still facing +z walks it toward the security camera at z 20.
        // The loop stops on the first spotted frame, bounded by 200 frames.
        Input.axes["Vertical"] = 1;
        for (int i = 0; i < 200 && State() != GamestateHandler.GamestateEnum.PlayerSpotted; i++)
            Player.Frame();
        Input.axes.Clear();
        Assert.Equal(GamestateHandler.GamestateEnum.PlayerSpotted, State());
    }

    [Fact]
    public void TitleKeyFadesToBlackThenLoadsTheLevel()
    {
        Play(0);
        Run(30);
        // After 30 idle frames nothing has been drawn over the title. The Space press then starts
        // a fade that is drawn in the same frame.
        Assert.Equal(0, GUI.drawnAlpha);
        Press(KeyCode.Space);
        Assert.True(GUI.drawnAlpha > 0);
        Run(260);
        // After 261 frames of fading the level is still 0 and nearly black; the load lands within
        // the next 15 frames.
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(GUI.drawnAlpha > 0.85f);
        Run(15);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelRunsTheIntroThenPlayDroppingSpotsAndGoalsOfTheIntro()
    {
        Play(1);
        Run(1);
        Assert.Equal(GamestateHandler.GamestateEnum.JustStarted, State());
        var fadeAtStart = GUI.drawnAlpha;
        // Spotting and reaching the goal during the intro are ignored. After 111 frames the state
        // is still JustStarted and the fade has lightened, and by frame 126 play has begun.
        Find<GamestateHandler>().CameraSpottedPlayer();
        Find<GamestateHandler>().GoalWasReached();
        Run(110);
        Assert.Equal(GamestateHandler.GamestateEnum.JustStarted, State());
        Assert.True(GUI.drawnAlpha < fadeAtStart);
        Run(15);
        Assert.Equal(GamestateHandler.GamestateEnum.PlayerAlive, State());
    }

    [Fact]
    public void AxesTurnAndWalkTheMonkeyOnTheFloorOutsideTheDeadZone()
    {
        Play(1);
        var walker = Find<BoxWalker>();
        Run(60, "Horizontal", 1);
        // 90 degrees in 60 frames is a turn of 90 degrees a second, and turning alone counts as
        // moving.
        Assert.Equal(90, walker.transform.rotation.eulerAngles.y, 1);
        Assert.True(walker.IsMoving);
        Run(60, "Vertical", 1);
        // After the turn the monkey faces +x, so 60 frames walk it 5 units along x, a speed of 5
        // units a second. The floor clamp in CharacterController.Move holds y at 0.
        Assert.Equal(5, walker.transform.position.x, 1);
        Assert.Equal(0, walker.transform.position.z, 1);
        Assert.Equal(0, walker.transform.position.y);
        // An axis value of 0.05 lies inside the dead zone: the monkey takes no step and is not
        // moving.
        Run(10, "Vertical", 0.05f);
        Assert.Equal(5, walker.transform.position.x, 1);
        Assert.False(walker.IsMoving);
    }

    [Fact]
    public void FootstepsPlayWhileWalkingAtMostOncePerDelay()
    {
        Play(1);
        var audio = Find<MakeSoundWhenMoving>().audio;
        Run(60);
        // Standing still makes no footstep, while one second of walking with the 0.5 s delay set
        // in Scenes gives two.
        Assert.Equal(0, audio.playCount);
        Run(60, "Vertical", 1);
        Assert.Equal(2, audio.playCount);
    }

    [Fact]
    public void MonkeyWalksIdlesAndFacepalmsWithTheTvInTheLeftHandWhenSpotted()
    {
        Play(1);
        var monkey = Find<MonkeyAnimations>();
        Run(1);
        // After one frame the monkey idles with two objects in its right hand, and a few walking
        // frames switch it to the walk animation.
        Assert.True(monkey.animation.IsPlaying("idle"));
        Assert.Equal(2, monkey.rightHand.childCount);
        Run(5, "Vertical", 1);
        Assert.True(monkey.animation.IsPlaying("walk"));
        WalkUntilSpotted();
        // WalkUntilSpotted rebuilds the scene, so the MonkeyAnimations is found again. One frame
        // after spotting, the facepalm plays and both objects have moved to the left hand.
        monkey = Find<MonkeyAnimations>();
        Run(1);
        Assert.True(monkey.animation.IsPlaying("facepalm"));
        Assert.Equal(0, monkey.rightHand.childCount);
        Assert.Equal(2, monkey.leftHand.childCount);
    }

    [Fact]
    public void SecurityCameraSweepsItsArcAndBack()
    {
        Play(1);
        var camera = Find<CameraMover>().transform;
        Run(1);
        // The camera starts at the 135 degrees set in Scenes. 540 frames (9 s) take it to 225, a
        // sweep of 10 degrees a second, and the next 540 bring it back.
        Assert.Equal(135, camera.rotation.eulerAngles.y, 0);
        Run(540);
        Assert.Equal(225, camera.rotation.eulerAngles.y, 0);
        Run(540);
        Assert.Equal(135, camera.rotation.eulerAngles.y, 0);
    }

    [Fact]
    public void MovingMonkeyInViewIsSpottedAndDangerDecaysAfterwards()
    {
        WalkUntilSpotted();
        Run(1);
        var detector = Find<CameraDetector>();
        var danger = detector.dangerLevel;
        // Once the monkey is spotted, danger is at or above the alarm level. 60 more frames lower
        // it by 1, a decay of one unit a second.
        Assert.True(danger >= detector.alarmDangerLevel);
        Run(60);
        Assert.Equal(danger - 1, detector.dangerLevel, 1);
    }

    [Fact]
    public void NoDangerBehindTheWallStandingStillOrNoSpotFromABrokenCamera()
    {
        // Turning behind the wall while the camera sweeps over the monkey.
        ReachPlay();
        // Turning in place at the origin keeps the wall (z 4.5 to 5.5) on the line to the camera
        // at (0, 2, 20) for 3 s of its sweep.
        Run(180, "Horizontal", 1);
        Assert.Equal(0, Find<CameraDetector>().dangerLevel);

        // Standing in full view past the wall.
        ReachPlay();
        // At z 8 the monkey is past the wall but never moves, so danger stays 0.
        Find<BoxWalker>().transform.position = new Vector3(0, 0, 8);
        Run(120);
        Assert.Equal(0, Find<CameraDetector>().dangerLevel);

        ReachPlay();
        // A broken camera still lets danger pass the alarm level but never spots the monkey, so
        // the state stays PlayerAlive after 2 s of walking.
        Find<CameraDetector>().broken = true;
        Run(120, "Vertical", 1);
        Assert.True(Find<CameraDetector>().dangerLevel >= Find<CameraDetector>().alarmDangerLevel);
        Assert.Equal(GamestateHandler.GamestateEnum.PlayerAlive, State());
    }

    static float DangerOfATurningMonkeyTenUnitsAhead(float cameraHeight)
    {
        Play(1);
        // The security camera is held at 135 degrees, facing about (0.71, 0, -0.71). The monkey
        // sits 10 units along that line from (0, h, 20), at the offset (7.07, -h, -7.07). Turning
        // makes it move without leaving the spot.
        Find<CameraDetector>().transform.position = new Vector3(0, cameraHeight, 20);
        Find<CameraMover>().Rotation_speed = 0;
        Find<BoxWalker>().transform.position = new Vector3(7.07f, 0, 12.93f);
        Run(10, "Horizontal", 1);
        return Find<CameraDetector>().dangerLevel;
    }

    [Fact]
    public void DangerRisesFasterAtTheCentreOfTheViewThanAtItsBottomEdge()
    {
        // At height 5 the monkey is 5 below the view axis at depth 10. With a 60 degree field of
        // view, tan 30 degrees is about 0.577, so it projects to y of about (1 - 5/5.77) × 300,
        // roughly 40 of 600 pixels, near the bottom edge.
        Assert.True(DangerOfATurningMonkeyTenUnitsAhead(0) > DangerOfATurningMonkeyTenUnitsAhead(5));
        // At the very centre its depth does not slow the rise: 9 frames at 20 a second reach the cap.
        Assert.Equal(3, DangerOfATurningMonkeyTenUnitsAhead(0), 3);
    }

    [Fact]
    public void AlarmSoundsAtAlarmLevelButNotInTheIntro()
    {
        Play(1);
        Run(1);
        var detector = Find<CameraDetector>();
        // Danger 3 set during the intro sounds no alarm. Once play has begun and the monkey is
        // spotted, the detector's audio plays.
        detector.dangerLevel = 3;
        Run(1);
        Assert.False(detector.audio.isPlaying);
        WalkUntilSpotted();
        Run(1);
        Assert.True(Find<CameraDetector>().audio.isPlaying);
    }

    [Fact]
    public void LampBlinksRedHalfOfEachSecondWhileInDanger()
    {
        Play(1);
        Run(1);
        var lamp = Find<BlinkingAlarmButton>().renderer.material;
        // Colour is sampled before each frame. At danger 2 the lamp is red in about half of 60
        // frames, with 29 to 31 allowing for where the blink falls. At a decay of 1 a second,
        // danger is 0 after these 130 frames, so the lamp stays dark for a whole second.
        Find<CameraDetector>().dangerLevel = 2;
        var red = 0;
        for (int i = 0; i < 60; i++, Player.Frame())
            red += lamp.GetColor("_Emission").r > 0 ? 1 : 0;
        Assert.InRange(red, 29, 31);
        Run(70);
        for (int i = 0; i < 60; i++, Player.Frame())
            Assert.Equal(0, lamp.GetColor("_Emission").r);
    }

    [Fact]
    public void LevelReloadsThreeSecondsAfterBeingSpotted()
    {
        WalkUntilSpotted();
        var handler = Find<GamestateHandler>();
        // The reload comes between 175 and 185 frames after the spotted frame, about 3 s. It makes
        // a new GamestateHandler, back in JustStarted.
        Run(175);
        Assert.Same(handler, Find<GamestateHandler>());
        Run(10);
        Assert.NotSame(handler, Find<GamestateHandler>());
        Assert.Equal(GamestateHandler.GamestateEnum.JustStarted, State());
    }

    [Fact]
    public void EscapeShowsTheMenuWhoseItemsResumeOrStartANewGame()
    {
        ReachPlay();
        Press(KeyCode.Escape);
        Assert.Equal(GamestateHandler.GamestateEnum.Paused, State());
        Assert.True(Find<GamestateHandler>().MenuShown);
        // Escape pauses and shows the menu, and the click at (380, 240) hits the item that
        // resumes. Input.click is cleared after the first of the two frames, so the click acts
        // once.
        Input.click = new Vector3(380, 240, 0);
        Run(2);
        Assert.Equal(GamestateHandler.GamestateEnum.PlayerAlive, State());
        Assert.False(Find<GamestateHandler>().MenuShown);

        var handler = Find<GamestateHandler>();
        Press(KeyCode.Escape);
        // The click at (380, 270), 30 pixels lower, starts a new game. The scene is rebuilt at
        // that frame's end, and the new handler reports Paused.
        Input.click = new Vector3(380, 270, 0);
        Run(1);
        Assert.NotSame(handler, Find<GamestateHandler>());
        Assert.Equal(GamestateHandler.GamestateEnum.Paused, State());
    }

    [Fact]
    public void MismatchedMenuItemsAreLogged()
    {
        Play(1);
        // The menu has one name but no functions, so an error is logged. It is caught by
        // redirecting Console.Error for one frame, and finally restores the stream even if the
        // frame throws.
        Find<MenuHandler>().MenuItemNames = new[] { "Resume Game" };
        var log = new StringWriter();
        var standardError = Console.Error;
        Console.SetError(log);
        try
        {
            Run(1);
        }
        finally
        {
            Console.SetError(standardError);
        }
        Assert.Contains("MUST have the same number of items", log.ToString());
    }

    [Fact]
    public void ReachingTheExitOrF12LoadsTheNextLevelWrappingAfterTheLast()
    {
        ReachPlay();
        // Turning for 60 frames makes the monkey face +x, and walking then brings it into the exit
        // trigger at x 9 to 11 within 200 frames. After the win, one frame enters
        // GameEnteringNewLevel and the next loads level 2.
        Run(60, "Horizontal", 1);
        Input.axes["Vertical"] = 1;
        for (int i = 0; i < 200 && State() != GamestateHandler.GamestateEnum.PlayerWon; i++)
            Player.Frame();
        Input.axes.Clear();
        Assert.Equal(GamestateHandler.GamestateEnum.PlayerWon, State());
        Run(1);
        Assert.Equal(GamestateHandler.GamestateEnum.GameEnteringNewLevel, State());
        Run(1);
        Assert.Equal(2, Application.loadedLevel);

        ReachPlay();
        // F12 skips to level 2 within the press frame and three more.
        Press(KeyCode.F12);
        Run(3);
        Assert.Equal(2, Application.loadedLevel);

        // In the final scene, the handler goes on a fresh object that serves as its own MonkeyBox,
        // and one frame starts it. ProceedToNextLevel from the last index, 2, then wraps to 0,
        // loaded at the end of the next frame.
        var handler = new GameObject("Main Camera").AddComponent<GamestateHandler>();
        handler.MonkeyBox = handler.gameObject;
        Run(1);
        handler.ProceedToNextLevel();
        Run(1);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void EndingScreenClickFadesOutBackToTheTitle()
    {
        Play(2);
        Run(1);
        // A click in the middle of the 800 by 600 screen starts the ending's fade. 260 frames
        // later the level is still 2, and within 20 more it is the title.
        Input.click = new Vector3(400, 300, 0);
        Run(260);
        Assert.Equal(2, Application.loadedLevel);
        Run(20);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void HeadLampAlphaFollowsLampGlow()
    {
        Play(1);
        var pda = Find<PdaGui>();
        pda.LampGlow = 0.7f;
        Run(1);
        Assert.Equal(0.7f, pda.HeadLampGlow.color.a);
    }

    [Fact]
    public void EdgeDetectionBlitsWithTheSquaredThreshold()
    {
        Play(1);
        Run(1);
        var shader = Find<EdgeDetectEffect>().shader;
        // The shader picks out the edge material's blit from this frame's list, and its threshold
        // is checked to 5 decimals.
        Assert.Equal(0.04f, Graphics.blitted.Single(m => m.shader == shader).GetFloat("_Treshold"), 5);
    }

    [Fact]
    public void SepiaBlitsEachFrameWithItsOwnMaterial()
    {
        Play(1);
        Run(1);
        var shader = Find<SepiaToneEffect>().shader;
        var material = Graphics.blitted.Single(m => m.shader == shader);
        Run(1);
        // The same Material object is blitted again in the next frame, so the material made on
        // first use is reused.
        Assert.Same(material, Graphics.blitted.Single(m => m.shader == shader));
    }
}
