// The engine's part for PowerPuzzle: loads level 1, runs the frames, and takes the player's keys, touches and clicks
// as commands from standard input, one a line, printing the screen after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The position of each name is the index into Level.Actions, so both arrays must keep the same
    /// order.
    /// </summary>
    private static readonly string[] Actions = { "grab", "use", "interact", "smash" };

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        // The loop stops at end of input or once a command reports that the game asked to quit.
        while ((line = Console.ReadLine()) != null && Command(line))
            Console.WriteLine(Screen());
    }

    public static void Start()
    {
        // The builder is registered before the load. Registering again, as each test's Start does,
        // only replaces the dictionary entry.
        Engine.RegisterScene(1, Level.Build);
        Engine.QuitRequested = false;
        Command("load 1");
    }

    // Runs one command and the frames it takes; false once the game asks to quit.
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The third word wins if present ("hold w 50" gives 50), else a numeric second word ("wait
        // 60" gives 60). Anything else gives 1, as in "click grab". A non-numeric third word
        // throws FormatException.
        int number = words.Length > 2 ? int.Parse(words[2]) : words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
        switch (words.FirstOrDefault())
        {
            // "hold s+d 10" holds s and d together for 10 frames. The idle frame at the end then
            // releases them, so GetKeyUp fires there.
            case "hold":
                for (int i = 0; i < number; i++)
                    Engine.Frame(words[1].Split('+'));
                break;
            case "wait":
                // Starting at 1 lets the closing frame below make exactly number frames, so "wait
                // 60" runs 60.
                for (int i = 1; i < number; i++)
                    Engine.Frame();
                break;
            case "touch":
                // The robot's detector is the trigger. A name missing from Level.Things throws
                // KeyNotFoundException.
                Engine.Touch(Level.Detector.gameObject, Level.Things[words[1]].GetComponent<Collider>());
                break;
            case "leave":
                Engine.Leave(Level.Detector.gameObject, Level.Things[words[1]].GetComponent<Collider>());
                break;
            case "load":
                SceneManager.LoadScene(number);
                break;
            case "click":
                Click(words[1], number);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                // An unknown command returns without running a frame, and the loop goes on.
                return true;
        }
        // Every known command ends with one idle frame. Components created by the command get
        // Awake and Start here, and pending Destroy calls are applied, before the screen is
        // printed.
        Engine.Frame();
        return !Engine.QuitRequested;
    }

    private static void Click(string button, int index)
    {
        int action = Array.IndexOf(Actions, button);
        if (Level.Scenes == null)
            Console.WriteLine("this scene has no buttons");
        else if (action >= 0 && !Level.Actions[action].interactable)
            Console.WriteLine($"the {button} button is off");
        else
        {
            // With no number in the command, index defaults to 1, so "click room" means room 1.
            Action handler = button switch
            {
                "grab" => Level.Robot.PickUpObject,
                "use" => Level.Detector.UseItemOnObject,
                "interact" => Level.Detector.InteractWithObject,
                "smash" => Level.Detector.SmashObject,
                "room" => Level.RoomButtons[index].ToggleRoomPower,
                "camera" => () => Level.Cameras.ChangeCamera(index),
                "pause" => Level.Scenes.PauseGame,
                "resume" => Level.Scenes.ResumeGame,
                "options" => Level.Scenes.OpenOptions,
                "close" => Level.Scenes.CloseOptions,
                "reset" => Level.Scenes.ResetLevel,
                "next" => Level.Scenes.NextLevel,
                "menu" => Level.Scenes.GoToMainMenu,
                "scene" => () => Level.Scenes.LoadSceneFromIndex(index),
                "quit" => Level.Scenes.QuitGame,
                _ => () => Console.WriteLine("no such button: " + button)
            };
            handler();
        }
    }

    public static string Screen()
    {
        if (Level.Scenes == null)
            return $"scene {Engine.ActiveScene}: empty, not in this project (load 1 starts the level again)";
        Transform robot = Level.Robot.transform;
        // Atan2(x, z) measures from +z towards +x, so facing +x gives 90. Adding 360 before the
        // modulo turns -18 into 342.
        float heading = (MathF.Atan2(robot.forward.x, robot.forward.z) * 180 / MathF.PI + 360) % 360;
        return $"scene {Engine.ActiveScene} | robot at {robot.position.x:0.00} {robot.position.y:0.00} {robot.position.z:0.00} heading {heading:0}\n"
            + $"held: {Level.HeldText.text} | grab button: {Level.GrabText.text} | on: {List(Actions.Where((a, i) => Level.Actions[i].interactable))}\n"
            + $"power: {List(Level.Symbols.Select(s => s.gameObject.activeSelf ? s.sprite.name : "hidden"))}"
            + $" | rooms: {List(Level.RoomButtons.Select(b => Colour(b.GetComponent<Image>())))}"
            + $" | cameras: {List(Level.CameraImages.Select(Colour))} | lights: {List(Level.Lamps.Select(l => l.activeSelf ? "on" : "off"))}"
            + $" | showing camera: {List(Enumerable.Range(0, 3).Where(i => Level.CameraList[i].enabled).Select(i => i.ToString()))}\n"
            + $"door at {Level.Door.transform.position.y:0.00} {(Level.Door.GetIsOpen() ? "open" : "closed")}"
            + $" | panels: {List(Level.Panels.Where(p => p.activeSelf).Select(p => p.name))}"
            + $" | objects: {List(Level.Things.Where(t => t.Value != null).Select(t => t.Key))}";
    }

    private static string List(System.Collections.Generic.IEnumerable<string> items) => items.Any() ? string.Join(", ", items) : "none";

    /// <summary>
    /// With Color32 channels, full red and green give yellow, full red alone gives red, and
    /// anything with red below 255 counts as green. For example, (0, 255, 0) is green, (255, 0, 0)
    /// red and (255, 255, 0) yellow.
    /// </summary>
    private static string Colour(Image image) => image.color.r < 255 ? "green" : image.color.g < 255 ? "red" : "yellow";
}
