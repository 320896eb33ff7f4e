/*
 * Builds the example's three scenes in code. Register puts the builders into Application.levels in
 * index order (0 title, 1 level, 2 final), and Player.Load(n) clears the scene and calls builder
 * n. Each builder makes GameObjects, adds components and sets the public fields the scripts read.
 * Find returns the first matching component in creation order, so Program and the tests reach the
 * objects built here.
 */
using UnityEngine;

/// <summary>
/// The host's part: the three scenes, holding only the objects the scripts need, wired as the
/// inspector would. Textures, shaders and clips are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Clearing first lets the host and every test call Register again without appending
    /// duplicates, so the indices stay 0 to 2.
    /// </summary>
    public static void Register()
    {
        Application.levels.Clear();
        Application.levels.Add(Title);
        Application.levels.Add(Level);
        Application.levels.Add(Final);
    }

    /// <summary>
    /// The MainCamera tag is what Camera.main looks for; the security camera below is left
    /// untagged.
    /// </summary>
    static GameObject MainCamera()
    {
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// Parenting only groups here: the child's own position stays at the origin and does not follow
    /// the parent.
    /// </summary>
    static Transform Child(string name, Transform parent)
    {
        var child = new GameObject(name).transform;
        child.parent = parent;
        return child;
    }

    static void Title()
    {
        var handler = MainCamera().AddComponent<FirstSceneHandler>();
        handler.ShowThisThing = new Texture2D();
        handler.BlackTextureUseForFading = new Texture2D();
    }

    static void Level()
    {
        var camera = MainCamera();
        camera.transform.position = new Vector3(0, 10, -10);

        var monkey = new GameObject("Monkey");
        monkey.AddComponent<CharacterController>();
        // Physics.Raycast tests only BoxColliders, so this box is what rays can hit on the monkey.
        // Extents are half-sizes, so it is 1 wide, 2 high and 1 deep around the origin.
        monkey.AddComponent<BoxCollider>().extents = new Vector3(0.5f, 1, 0.5f);
        monkey.AddComponent<Renderer>();
        monkey.AddComponent<BoxWalker>();
        monkey.AddComponent<Target>();
        monkey.AddComponent<AudioSource>();
        // With a 0.5 s delay, the tests expect two footsteps in one second of walking.
        monkey.AddComponent<MakeSoundWhenMoving>().footstepSoundDelay = 0.5f;
        monkey.AddComponent<Animation>();
        var animations = monkey.AddComponent<MonkeyAnimations>();
        animations.leftHand = Child("Left Hand", monkey.transform);
        animations.rightHand = Child("Right Hand", monkey.transform);
        animations.theTV = Child("TV", monkey.transform);
        Child("TV Screen", animations.theTV);
        Child("TV Antenna", animations.theTV);

        var handler = camera.AddComponent<GamestateHandler>();
        handler.MonkeyBox = monkey;
        handler.BlackTextureUseForFading = new Texture2D();
        camera.AddComponent<GameOverUi>();
        var menu = camera.AddComponent<MenuHandler>();
        // Both arrays are empty, which keeps their lengths equal; unequal lengths get logged.
        menu.MenuItemNames = new string[0];
        menu.MenuItemFunctions = new MenuHandler.MenuFunction[0];
        camera.AddComponent<PdaGui>().HeadLampGlow = new Material(Shader.Find("Head Lamp"));
        camera.AddComponent<EdgeDetectEffect>().shader = Shader.Find("Edge Detection");
        camera.AddComponent<SepiaToneEffect>().shader = Shader.Find("Sepia Tone");

        var security = new GameObject("Security Camera");
        security.transform.position = new Vector3(0, 2, 20);
        // A turn of 135 degrees about up turns forward (0, 0, 1) into about (0.71, 0, -0.71). The
        // tests see the camera sweep from here to 225 degrees and back.
        security.transform.rotation = Quaternion.AngleAxis(135, Vector3.up);
        security.AddComponent<Camera>();
        security.AddComponent<CameraDetector>();
        security.AddComponent<CameraMover>();
        security.AddComponent<AudioSource>();
        // gameState ties this camera's alarm to the level's handler.
        security.AddComponent<SoundAlarmOnSpotting>().gameState = handler;

        var lamp = new GameObject("Alarm Lamp");
        lamp.AddComponent<Renderer>();
        lamp.AddComponent<BlinkingAlarmButton>();

        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(5, 1, 5);
        // The wall spans x -1 to 11, y -1 to 3 and z 4.5 to 5.5. That puts it on the line from the
        // monkey's start at the origin to the security camera at z 20.
        wall.AddComponent<BoxCollider>().extents = new Vector3(6, 2, 0.5f);

        var exit = new GameObject("Exit");
        exit.transform.position = new Vector3(10, 0, 0);
        var trigger = exit.AddComponent<BoxCollider>();
        // This makes a trigger spanning x 9 to 11 and z -1 to 1. CharacterController.Move sends
        // OnTriggerEnter to this object's scripts when the monkey steps from outside into it.
        trigger.isTrigger = true;
        trigger.extents = new Vector3(1, 2, 1);
        exit.AddComponent<ExitTrigger>();
    }

    static void Final()
    {
        var handler = MainCamera().AddComponent<FinalSceneHandler>();
        handler.ShowThisThing = new Texture2D();
        handler.BlackTextureUseForFading = new Texture2D();
    }
}
