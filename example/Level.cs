// Level 1, built in code as its scene file would be: each [SerializeField] field set by the engine's field setter.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static handles to the objects that Build makes, so that Program and the tests can drive and read
/// the level. Build reassigns every handle each time scene 1 is loaded.
/// </summary>
public static class Level
{
    public static Robot Robot;
    public static RobotObjectDetector Detector;
    /// <summary>
    /// After another scene is loaded, this still points at a removed object. That object compares
    /// equal to null through UnityEngine.Object's == operator, which is how Program tells that no
    /// level is showing.
    /// </summary>
    public static SceneController Scenes;
    public static CameraController Cameras;
    public static Button[] Actions;
    public static TextMeshProUGUI HeldText, GrabText;
    public static Image[] Symbols, CameraImages;
    public static RoomPowerButton[] RoomButtons;
    public static GameObject[] Lamps, Panels;
    public static Camera[] CameraList;
    public static Door Door;
    /// <summary>
    /// Keys are the names passed to Thing, and they are the words the touch and leave commands
    /// take. For example, the key "PortableCamera" differs from that item's objectName, "Portable
    /// Camera".
    /// </summary>
    public static Dictionary<string, GameObject> Things;

    /// <summary>
    /// Engine.Load runs this builder for scene 1 only after removing the previous scene's objects
    /// that are not persistent. Objects created here get their Awake and Start calls in the next
    /// frame.
    /// </summary>
    public static void Build()
    {
        GameObject sound = new GameObject("Sound");
        sound.AddComponent<Singleton>();
        // The AudioSource sits on the same object as the SoundController, and Set wires it into
        // the controller's private audioSource field.
        Set(sound.AddComponent<SoundController>(), "audioSource", sound.AddComponent<AudioSource>());

        PowerController power = Add<PowerController>("PowerController");
        Symbols = new Image[3];
        CameraImages = new Image[3];
        RoomButtons = new RoomPowerButton[3];
        Lamps = new GameObject[3];
        CameraList = new Camera[3];
        // Index i ties one room together: room 1's button gets CameraImages[1] and roomIndex 1,
        // and its light gets Lamps[1].
        for (int i = 0; i < 3; i++)
        {
            Symbols[i] = Add<Image>("Power Symbol " + i);
            CameraImages[i] = Add<Image>("Camera Button " + i);
            RoomButtons[i] = Add<RoomPowerButton>("Room Button " + i, "powerController", power, "cameraButton", CameraImages[i], "roomIndex", i);
            // Program.Screen reads each room button's colour from this Image.
            RoomButtons[i].gameObject.AddComponent<Image>();
            // Lamps are bare GameObjects separate from the Light scripts, so Screen can report on
            // or off from their activeSelf.
            Lamps[i] = new GameObject("Lamp " + i);
            Add<Light>("Light " + i, "light", Lamps[i], "roomIndex", i);
            CameraList[i] = Add<Camera>("Camera " + i);
        }
        // The level starts with one free unit out of three and only room 0 powered. The sprites
        // are named because Screen prints sprite names, such as "full".
        Set(power, "powerAvailable", 1, "maxPower", 3, "poweredRooms", new[] { true, false, false },
            "fullPower", new Sprite { name = "full" }, "emptyPower", new Sprite { name = "empty" }, "symbolList", Symbols, "powerButtons", RoomButtons);
        Cameras = Add<CameraController>("CameraController", "powerController", power, "cameraIndex", 0, "cameraList", CameraList, "buttonImages", CameraImages, "maxCameras", 3);

        Robot = Add<Robot>("Robot");
        Robot.gameObject.AddComponent<Rigidbody>();
        Detector = Add<RobotObjectDetector>("Robot Object Detector");
        Detector.gameObject.AddComponent<BoxCollider>();
        // The order (grab, use, interact, smash) must match Program.Actions, which looks up these
        // buttons by position.
        Actions = new[] { Add<Button>("Grab Button"), Add<Button>("Use Button"), Add<Button>("Interact Button"), Add<Button>("Smash Button") };
        HeldText = Add<TextMeshProUGUI>("Held Item Text");
        GrabText = Add<TextMeshProUGUI>("Grab Button Text");
        Set(Robot, "moveSpeed", 5f, "turnSpeed", 90f, "jumpVelocity", 5f, "velocityBuffer", 0.01f, "deltaHorizontal", 1f, "deltaVertical", 0.5f,
            "objectDetector", Detector, "heldItemText", HeldText, "grabButtonText", GrabText);
        Set(Detector, "robot", Robot, "grabButton", Actions[0], "useButton", Actions[1], "interactButton", Actions[2], "smashButton", Actions[3]);

        Panels = new[] { new GameObject("Pause Menu"), new GameObject("Options Menu"), new GameObject("Level Completed Menu") };
        // Only scene 1 is registered, so NextLevel (2) and GoToMainMenu (0) lead to empty scenes.
        Scenes = Add<SceneController>("SceneController", "mainMenu", 0, "currentLevel", 1, "nextLevel", 2,
            "pauseMenu", Panels[0], "optionsMenu", Panels[1], "levelCompletedMenu", Panels[2], "robot", Robot);

        Things = new Dictionary<string, GameObject>();
        Set(Thing("Battery", 2, 2).AddComponent<Carryable>(), "objectName", "Battery");
        Set(Thing("Mallet", -2, 2).AddComponent<Carryable>(), "objectName", "Mallet");
        Set(Thing("PortableCamera", 2, 4).AddComponent<Carryable>(), "objectName", "Portable Camera");
        // Set returns the Carryable, so .gameObject reaches the same object, which also gets a
        // DataDisk script.
        Set(Thing("DataDisk", -2, 4).AddComponent<Carryable>(), "objectName", "Data Disk").gameObject.AddComponent<DataDisk>();
        // Only the placed machines get the "Interactable" tag; carryable items and the Crate keep
        // "Untagged".
        Set(Thing("Generator", 4, 2, "Interactable").AddComponent<Generator>(), "batteryLocation", new Vector3(0, 1, 0), "powerController", power);
        Set(Thing("PowerButton", 4, 4, "Interactable").AddComponent<PowerButton>(), "powerController", power);
        Set(Thing("CameraMount", -4, 2, "Interactable").AddComponent<CameraMount>(), "cameraLocation", new Vector3(0, 2, 0), "cameraRotation", new Vector3(30, 180, 0));
        // The Door is made with Add rather than Thing. It therefore has no collider and no entry
        // in Things, and no command can touch it.
        Door = Add<Door>("Door", "glideSpeed", 2f, "closeY", 0f, "openY", 3f);
        GameObject doorButton = Thing("DoorButton", -4, 4, "Interactable");
        // The button's collider field gets the BoxCollider that Thing added. roomIndex 1 ties the
        // door to room 1's power.
        Set(doorButton.AddComponent<DoorButton>(), "connectedDoor", Door, "collider", doorButton.GetComponent<BoxCollider>(), "powerController", power, "roomIndex", 1);
        // The Computer belongs to room 2. The upload clip's name is what the sound output prints.
        Set(Thing("Computer", 0, 8, "Interactable").AddComponent<Computer>(), "sceneController", Scenes, "powerController", power, "roomIndex", 2,
            "uploadSFX", new AudioClip { name = "upload" });
        Set(Thing("Crate", 0, 6).AddComponent<Smashable>(), "smashSFX", new AudioClip { name = "smash" });
    }

    /// <summary>
    /// Arguments come in name and value pairs. An odd count throws IndexOutOfRangeException on the
    /// missing value, and a misspelt field name makes Engine.SetField fail. The component is
    /// returned so calls can chain.
    /// </summary>
    private static T Set<T>(T component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            Engine.SetField(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    private static T Add<T>(string name, params object[] fields) where T : Component, new()
    {
        return Set(new GameObject(name).AddComponent<T>(), fields);
    }

    /// <summary>
    /// Each thing stands on the y = 0 plane at (x, 0, z). Its BoxCollider is what the touch and
    /// leave commands pass to the engine. A repeated name would overwrite the earlier entry in
    /// Things.
    /// </summary>
    private static GameObject Thing(string name, float x, float z, string tag = "Untagged")
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector3(x, 0, z);
        thing.AddComponent<BoxCollider>();
        Things[name] = thing;
        return thing;
    }
}
