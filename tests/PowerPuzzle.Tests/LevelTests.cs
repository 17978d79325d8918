/*
 * Exercises level 1 end to end by sending the same text commands a player would and checking the
 * printed screen. Each test gets a new instance whose constructor redirects Console output and
 * errors to fresh writers and then reloads level 1 through Program.Start. Play runs commands and
 * returns the final screen. Sounds and refused clicks are checked in the speaker writer, and
 * script exceptions in the errors writer. Parallel runs are turned off because Console, Level and
 * Engine are static and shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays level 1 as the example builds it, through the player's commands.
public class LevelTests
{
    /// <summary>
    /// Collects all standard output, including "[sound]" lines and messages such as "the grab
    /// button is off".
    /// </summary>
    private readonly StringWriter speaker = new StringWriter();
    /// <summary>
    /// Engine reports script exceptions to standard error, so checks against this writer show that
    /// a script's Update never threw.
    /// </summary>
    private readonly StringWriter errors = new StringWriter();

    public LevelTests()
    {
        Console.SetOut(speaker);
        Console.SetError(errors);
        Program.Start();
    }

    /// <summary>
    /// The bool from Command is ignored, so a quit midway would not stop the remaining commands.
    /// </summary>
    private static string Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
        return Program.Screen();
    }

    /// <summary>
    /// Uses the same two-decimal form as Screen, so positions compare as text.
    /// </summary>
    private static string At(Vector3 p) => $"{p.x:0.00} {p.y:0.00} {p.z:0.00}";

    private static string At(string thing) => At(Level.Things[thing].transform.position);

    [Fact]
    public void DrivingMovesTurnsAndJumps()
    {
        // At 0.02 s a frame, 50 frames at speed 5 move 5.00 units, and 50 frames at 90 degrees a
        // second turn 90 degrees.
        Assert.Contains("robot at 0.00 0.00 5.00 heading 90", Play("hold w 50", "hold d 50"));
        Play("hold space 10");
        Assert.True(Level.Robot.transform.position.y > 0.5f);
        // After the jump, 60 idle frames bring the robot back down to the height where it started.
        Assert.Contains("robot at 0.00 0.00 5.00", Play("wait 60"));
    }

    [Fact]
    public void BackingReversesTurningAndNeitherAJumpInTheAirNorAPausedRobotMoves()
    {
        // Reversing while turning right gives 10 × 0.02 × 90 = 18 degrees the other way, printed
        // as 342; 10 frames of d then return it to 0.
        Assert.Contains("heading 342", Play("hold s+d 10"));
        Assert.Contains("heading 0", Play("hold d 10"));
        Play("hold space 1", "hold space 1");
        // A second space press while airborne must not reset the upward speed to the jump velocity
        // of 5.
        Assert.True(Level.Robot.GetComponent<Rigidbody>().velocity.y < 5);
        string before = Play("wait 60", "click pause");
        // Once paused, held keys change nothing on screen.
        Assert.Equal(before, Play("hold w+d+space 10"));
    }

    [Fact]
    public void GrabCarriesAnItemAndDropSetsItDownInFront()
    {
        // The robot, 1.00 along z after 10 frames at speed 5, carries the Battery one unit ahead
        // and half a unit up.
        Assert.Contains("held: Battery | grab button: Drop Item", Play("touch Battery", "click grab", "hold w 10"));
        Assert.Equal("0.00 0.50 2.00", At("Battery"));
        Assert.Contains("held: None | grab button: Grab Item", Play("click grab", "hold s 10"));
        Assert.Equal("0.00 0.75 2.00", At("Battery"));
    }

    [Fact]
    public void ActionButtonsFollowWhatTheRobotTouchesAndHolds()
    {
        // Touching a Crate or Generator with empty hands enables no action.
        Assert.Contains("on: none", Play("touch Crate", "touch Generator"));
        Assert.Contains("on: grab\n", Play("touch Battery"));
        Assert.Contains("on: grab, use\n", Play("click grab"));
        Assert.Contains("on: interact\n", Play("click use"));
        Assert.Contains("on: none", Play("leave Generator"));
        Assert.Contains("on: grab, smash", Play("leave Battery", "touch Mallet", "click grab"));
    }

    [Fact]
    public void BatteryInTheGeneratorAddsAUnitAndCannotBeGrabbedOnlyTakenBack()
    {
        string screen = Play("touch Battery", "click grab", "touch Generator", "click use", "click grab");
        Assert.Contains("the grab button is off", speaker.ToString());
        Assert.Contains("held: None", screen);
        Assert.Contains("power: full, full, empty", screen);
        // The Generator at (4, 0, 2) plus its batteryLocation (0, 1, 0) gives (4, 1, 2).
        Assert.Equal("4.00 1.00 2.00", At("Battery"));
        Assert.Contains("held: Battery | grab button: Drop Item", Play("click interact"));
        Assert.Contains("power: full, empty, empty", Program.Screen());
        Assert.DoesNotContain("Generator.Update", errors.ToString());
    }

    [Fact]
    public void PowerButtonAddsAUnitAndTakesItAway()
    {
        Assert.Contains("power: full, full, empty", Play("touch PowerButton", "click interact"));
        Assert.Contains("power: full, empty, empty", Play("click interact"));
        // Presses alternate between adding and removing a unit. The third press gives 2 free, room
        // 1 then takes one, and the fourth press removes the last.
        Assert.Contains("power: empty, empty, empty | rooms: green, green, red | cameras: green, yellow, red | lights: on, on, off",
            Play("click interact", "click room 1", "click interact"));
    }

    [Fact]
    public void RoomButtonGivesAFreeUnitToItsRoomAndTakesItBack()
    {
        Assert.Contains("power: empty, empty, empty | rooms: green, green, red | cameras: green, yellow, red | lights: on, on, off", Play("click room 1"));
        Assert.Contains("power: full, empty, empty | rooms: green, red, red | cameras: green, red, red | lights: on, off, off", Play("click room 1"));
    }

    [Fact]
    public void WithNoFreeUnitARoomButtonWaitsAndTakingAUnitSwitchesOffTheFirstPoweredRoom()
    {
        // With no free unit, the room 2 click leaves everything as it was. Removing the Battery
        // later switches off room 0, the first powered room.
        Assert.Contains("power: empty, empty, empty | rooms: green, green, red", Play("click room 1", "click room 2"));
        Play("touch Battery", "click grab", "touch Generator", "click use", "click room 2");
        Assert.Contains("power: empty, empty, empty | rooms: red, green, green | cameras: red, green, yellow | lights: off, on, on | showing camera: 1",
            Play("click interact"));
    }

    [Fact]
    public void DoorButtonOpensAndClosesItsDoorOnlyWhileItsRoomIsPowered()
    {
        Assert.Contains("door at 0.00 closed", Play("touch DoorButton", "click interact", "wait 80"));
        // The door moves 2 × 0.02 = 0.04 a frame, so 80 frames cover the full 3-unit travel.
        Assert.Contains("door at 3.00 open", Play("click room 1", "click interact", "wait 80"));
        Assert.Contains("door at 2.00 closed", Play("click room 1", "wait 25"));
        Assert.Contains("door at 0.00 closed", Play("wait 80"));
    }

    [Fact]
    public void CameraButtonsShowOnlyPoweredRoomsAndTheViewFollowsThePower()
    {
        // Room 1 is unpowered, so the view stays on camera 0.
        Assert.Contains("cameras: green, red, red | lights: on, off, off | showing camera: 0", Play("click camera 1"));
        Assert.Contains("cameras: yellow, green, red | lights: on, on, off | showing camera: 1", Play("click room 1", "click camera 1"));
        Assert.Contains("cameras: green, red, red | lights: on, off, off | showing camera: 0", Play("click room 1"));
        // Cutting room 0's power leaves no camera enabled.
        Assert.Contains("showing camera: none", Play("click room 0"));
    }

    [Fact]
    public void PortableCameraMountsAtItsOffsetAndAngleAndComesBack()
    {
        Assert.Contains("held: None", Play("touch PortableCamera", "click grab", "touch CameraMount", "click use"));
        Transform camera = Level.Things["PortableCamera"].transform;
        // The CameraMount at (-4, 0, 2) plus cameraLocation (0, 2, 0) gives (-4, 2, 2). Euler (30,
        // 180, 0) turns the forward direction to -z and tilts it down 30 degrees, giving y = -sin
        // 30 = -0.5 and z = -cos 30 = -0.866.
        Assert.Equal("-4.00 2.00 2.00", At(camera.position));
        Assert.Equal(-0.5f, camera.forward.y, 3);
        Assert.Equal(-0.866f, camera.forward.z, 3);
        Assert.Contains("held: Portable Camera", Play("click interact"));
        Assert.DoesNotContain("CameraMount.Update", errors.ToString());
    }

    [Fact]
    public void MalletSmashesTheTouchedCrate()
    {
        string screen = Play("touch Mallet", "click grab", "touch Crate", "click smash");
        Assert.Contains("[sound] smash", speaker.ToString());
        Assert.Contains("on: grab\n", screen);
        Assert.DoesNotContain("Crate", screen);
    }

    [Fact]
    public void LeavingTheCrateTurnsSmashOffWhileAnotherThingIsTouched()
    {
        // Leaving the Crate turns smash off even though the Battery is still being touched.
        Assert.Contains("on: grab\n", Play("touch Mallet", "click grab", "touch Crate", "touch Battery", "leave Crate"));
    }

    [Fact]
    public void DataDiskUploadsOnlyToAPoweredComputerAndFinishesTheLevel()
    {
        // Room 2 is unpowered, so use neither opens a panel nor consumes the disk.
        string screen = Play("touch DataDisk", "click grab", "touch Computer", "click use");
        Assert.Contains("panels: none", screen);
        Assert.Contains("DataDisk", screen);
        screen = Play("click room 2", "click use", "hold w 10");
        Assert.Contains("[sound] upload", speaker.ToString());
        // After the upload, 10 frames of w leave the robot where it was.
        Assert.Contains("robot at 0.00 0.00 0.00", screen);
        Assert.Contains("panels: Level Completed Menu", screen);
        Assert.DoesNotContain("DataDisk", screen);
    }

    [Fact]
    public void MenusOpenAndCloseAndScenesLoad()
    {
        Assert.Contains("panels: Pause Menu", Play("click pause"));
        Assert.Contains("panels: Options Menu", Play("click resume", "click options"));
        Assert.Contains("panels: none", Play("click close"));
        Assert.Contains("robot at 0.00 0.00 0.00", Play("hold w 10", "click reset"));
        // Scene 2 is not registered, so it loads empty; each "load 1" rebuilds the level before
        // the next click.
        Assert.StartsWith("scene 2: empty", Play("click next"));
        Assert.StartsWith("scene 0: empty", Play("load 1", "click menu"));
        Assert.StartsWith("scene 2: empty", Play("load 1", "click scene 2"));
        Play("load 1");
        // QuitGame ends in a raised quit flag, which makes Command return false.
        Assert.False(Program.Command("click quit"));
    }

    [Fact]
    public void AfterAResetOneSoundObjectStaysAndTheNewLevelPlaysThroughIt()
    {
        Play("click reset", "touch Mallet", "click grab", "touch Crate", "click smash", "click grab", "leave Mallet",
            "touch DataDisk", "click grab", "touch Computer", "click room 2", "click use");
        // Build makes a new Sound object on every load, yet exactly one SoundController is found
        // after the reset.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundController>());
        Assert.Contains("[sound] smash", speaker.ToString());
        Assert.Contains("[sound] upload", speaker.ToString());
    }
}
