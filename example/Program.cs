/*
 * Runs the example from standard input: after the title scene is built, each line gives a frame
 * count and input words, the frames run through Player.Frame, and one status line is printed. Hold
 * turns each word into the engine's input hooks. Axes last for the whole line, while key presses
 * and the click act only in its first frame, because Player.Frame clears them after each frame.
 * After every line, read or not, all input is cleared, so nothing carries into the next line.
 * Status reads the live scene with Find and adds the level's details only when a GamestateHandler
 * is present.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example host: builds the title scene, then reads lines "FRAMES [Axis=value]... [Key]...
/// [click=X,Y]", runs that many frames and prints one status line after each.
/// </summary>
public static class Program
{
    static int frame;

    public static void Main()
    {
        // Invariant culture makes float parsing and the printed numbers use a dot, as in
        // click=400.5,300.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Player.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Text after '#' is dropped, so "60 Vertical=1 # walk" gives ["60", "Vertical=1"]; a
            // blank or comment-only line is skipped with no output.
            var words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int frames;
            if (words.Length == 0)
                continue;
            // All stops at the first word Hold rejects. Words before it have already set input,
            // but the clearing below removes it, so a rejected line runs no frames.
            if (!int.TryParse(words[0], out frames) || frames < 0 || !words.Skip(1).All(Hold))
            {
                Console.WriteLine("cannot read: " + line.Trim());
            }
            else
            {
                // frame counts every frame run, across level loads; a count of 0 prints the status
                // at once.
                for (int i = 0; i < frames; i++, frame++)
                    Player.Frame();
                Console.WriteLine(Status());
            }
            Input.axes.Clear();
            Input.keysDown.Clear();
            Input.click = null;
        }
    }

    /// <summary>
    /// Holds an axis for the line's frames, or presses a key or clicks in its first frame.
    /// </summary>
    static bool Hold(string word)
    {
        var parts = word.Split('=');
        KeyCode key;
        float value, x, y;
        // Enum.TryParse also accepts numbers, so IsDefined rejects numbers outside the enum; the
        // match is case-sensitive, so "space" fails.
        if (parts.Length == 1 && Enum.TryParse(word, out key) && Enum.IsDefined(typeof(KeyCode), key))
        {
            Input.keysDown.Add(key);
            return true;
        }
        var xy = parts.Length == 2 ? parts[1].Split(',') : new string[0];
        if (parts[0] == "click" && xy.Length == 2 && float.TryParse(xy[0], out x) && float.TryParse(xy[1], out y))
        {
            Input.click = new Vector3(x, y, 0);
            return true;
        }
        // A word starting with click= that is not two numbers is rejected here rather than taken
        // as an axis named click.
        if (parts.Length == 2 && parts[0] != "click" && float.TryParse(parts[1], out value))
        {
            Input.axes[parts[0]] = value;
            return true;
        }
        return false;
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return (T)UnityEngine.Object.FindSceneObjectsOfType(typeof(T)).FirstOrDefault();
    }

    static string Status()
    {
        var status = string.Format("frame {0} scene {1}", frame, Application.loadedLevel);
        var handler = Find<GamestateHandler>();
        if (handler != null)
        {
            var monkey = handler.MonkeyBox.transform;
            var detector = Find<CameraDetector>();
            var animations = Find<MonkeyAnimations>();
            // Gives the first of the three names that is playing, else null, printed as "-".
            var anim = new[] { "walk", "idle", "facepalm" }.FirstOrDefault(animations.animation.IsPlaying);
            status += string.Format(" state {0} pos ({1:0.00},{2:0.00},{3:0.00}) facing {4:0} danger {5:0.00} lamp {6} alarm {7} steps {8} anim {9} tv {10}",
                handler.Gamestate(), monkey.position.x, monkey.position.y, monkey.position.z, monkey.rotation.eulerAngles.y,
                detector.dangerLevel, Find<BlinkingAlarmButton>().renderer.material.GetColor("_Emission").r > 0 ? "red" : "dark",
                detector.audio.isPlaying ? "on" : "off", monkey.GetComponent<AudioSource>().playCount, anim ?? "-",
                animations.leftHand.childCount > 0 ? "left" : "right");
        }
        status += string.Format(" fade {0:0.00}", GUI.drawnAlpha);
        if (handler != null)
            status += " menu " + (handler.MenuShown ? "shown" : "hidden");
        return status;
    }
}
