/*
 * Drives the whole scene through the host's text commands ("wait", "click", "key", "down", "move",
 * "up", "quit") and checks what the scripts leave behind: object names, texts, animator flags,
 * positions, saved prefs and printed output. Each test first resets shared state and starts the
 * scene through SceneTest, then issues commands and reads globals such as GameObject.Find,
 * Time.timeScale, Engine.objects and the console capture. The order of commands matters because
 * each "wait" advances the frames that run the scripts, and a "click" names a panel object and
 * then the method to call on it. Animal indices are positions in PlayerChange.animalList, and the
 * theories below pin each index to its expected flags and timings.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AppTests : SceneTest
{
    [Fact]
    public void LaunchHidesThePlaceholderAndMarksWhereTheCameraLooks()
    {
        // Host.Start is called directly, not through Start, so no currAnimal pref is written and
        // the scene begins on its default animal; moving the camera before the first wait lets the
        // marker follow it.
        Host.Start();
        GameObject.Find("Main Camera").transform.position = new Vector3(0.5f, 1, -1);
        Run("wait 1");
        Assert.Null(Player);
        Assert.True(VoidAR.GetInstance().tracking);
        Vector3 sprite = GameObject.Find("SpawnSprite").transform.position;
        // Rounded to three places, so float noise in the marker's placement doesn't fail the
        // check; from a camera at (0.5, 1, -1) the marker is expected at (0.5, 0.02, 0).
        Assert.Equal((0.5f, 0.02f, 0f), (MathF.Round(sprite.x, 3), MathF.Round(sprite.y, 3), MathF.Round(sprite.z, 3)));
        Assert.Equal("Bear", Find<Text>("Text_AnimalName").text);
        Assert.NotNull(GameObject.Find("Panel_Actions_Bear"));
        Assert.Null(GameObject.Find("Panel_Actions_Cat"));
    }

    [Fact]
    public void SpawnPlacesTheAnimalAndDespawnRemovesIt()
    {
        Start();
        SpawnTarget target = Camera.main.GetComponent<SpawnTarget>();
        // The same ToggleTracking click both places and removes the animal, so the three clicks
        // below go place, remove, place.
        Run("click Button_Spawn ToggleTracking");
        GameObject animal = Player;
        Assert.Equal("Bear(Clone)", animal.name);
        Assert.Equal("ARPlane", animal.transform.parent.gameObject.name);
        Assert.Equal("DESPAWN ANIMAL", Find<Text>("Text").text);
        Assert.Null(GameObject.Find("SpawnSprite"));
        Assert.False(target.enabled);
        Assert.Contains("tracking reset", output.ToString());

        Run("click Button_Spawn ToggleTracking");
        // Compared with == null rather than Assert.Null, because a destroyed object still exists
        // as a C# reference and only the engine's == reports it gone.
        Assert.True(animal == null);
        Assert.Equal(0, Players);
        Assert.Equal("SPAWN ANIMAL", Find<Text>("Text").text);
        Assert.NotNull(GameObject.Find("SpawnSprite"));
        Assert.True(target.enabled);

        Run("click Button_Spawn ToggleTracking");
        animal = Player;
        // RefreshTracking on a placed animal is expected to replace it after half a second: the
        // old one is gone, tracking stays on, and exactly one active Player exists.
        Run("click Button_Spawn RefreshTracking", "wait 0.5");
        Assert.True(animal == null);
        Assert.True(Find<SpawnScript>("Button_Spawn").trackingOn);
        Assert.Equal(1, Players);
        Assert.Equal("DESPAWN ANIMAL", Find<Text>("Text").text);
    }

    [Fact]
    public void ChoosingAnAnimalSwapsItInPlaceAndIsRemembered()
    {
        Start();
        // At index 0 there is no previous animal, so the click changes nothing and its button is
        // hidden.
        Run("click Panel_Top PreviousAnimal");
        Assert.Null(GameObject.Find("Button_Previous"));
        Assert.Equal("Bear", Find<Text>("Text_AnimalName").text);

        Run("click Button_Spawn ToggleTracking", "wait 0.1");
        // The pose is set by hand so the swap to the next animal can be checked to keep local
        // position and yaw: (0.3, 0.4) and 70 degrees carry over to the Cat.
        Player.transform.localPosition = new Vector3(0.3f, 0, 0.4f);
        Player.transform.localRotation = Quaternion.Euler(0, 70, 0);
        Run("click Panel_Top NextAnimal");
        Assert.Equal(1, Players);
        Assert.Equal("Cat(Clone)", Player.name);
        Assert.Equal((0.3f, 0.4f, 70f), (Player.transform.localPosition.x, Player.transform.localPosition.z, MathF.Round(Player.transform.localEulerAngles.y)));
        Assert.Equal("Cat", Find<Text>("Text_AnimalName").text);
        Assert.NotNull(GameObject.Find("Panel_Actions_Cat"));
        Assert.Null(GameObject.Find("Panel_Actions_Bear"));
        Assert.NotNull(GameObject.Find("Button_Previous"));

        // A fresh Host.Start with no new pref shows the choice was saved: the scene comes back on
        // the Cat.
        Host.Start();
        Assert.Equal("Cat", Find<Text>("Text_AnimalName").text);
        // Index 15 is one below the last entry, so one Next reaches Wolf at 16, hides Button_Next,
        // and a second Next stays on Wolf.
        Start(15);
        Run("click Panel_Top NextAnimal");
        Assert.Equal("Wolf", Find<Text>("Text_AnimalName").text);
        Assert.Null(GameObject.Find("Button_Next"));
        Run("click Panel_Top NextAnimal");
        Assert.Equal("Wolf", Find<Text>("Text_AnimalName").text);
    }

    [Fact]
    public void TheAdCounterCountsPlayedSecondsAcrossStarts()
    {
        Start();
        Run("wait 10");
        int count = Change.currAdTime;
        // The counter gains about one per played second, so after the 1 second inside Start plus
        // 10 more it reads 11 or 12, depending on frame rounding.
        Assert.InRange(count, 11, 12);
        // Escape opens the settings panel and pauses, so ten more seconds add nothing.
        Run("key Escape", "wait 10");
        Assert.Equal(count, Change.currAdTime);
        Run("quit");
        Assert.Equal(count, PlayerPrefs.GetInt("CurrAdTime", 0));
        Host.Start();
        // After quitting saves the count, a restart is expected to read it back and add one more
        // played second.
        Assert.Equal(count + 1, Change.currAdTime);
    }

    /// <summary>
    /// 120 is the threshold: 119 shows no ad, 120 shows one and resets the counter to 0 only when
    /// an ad is ready, and the animal switches in every case.
    /// </summary>
    [Theory]
    [InlineData(119, true, false)]
    [InlineData(120, true, true)]
    [InlineData(120, false, false)]
    public void SwitchingShowsAnAdOnlyWhenOneIsDueAndReady(int count, bool ready, bool shown)
    {
        Start();
        Advertisement.ready = ready;
        Change.currAdTime = count;
        Run("click Panel_Top NextAnimal");
        Assert.Equal(shown, output.ToString().Contains("an ad is shown"));
        Assert.Equal(shown ? 0 : count, Change.currAdTime);
        Assert.Equal("Cat", Find<Text>("Text_AnimalName").text);
    }

    [Fact]
    public void TheSettingsPanelPausesTheGame()
    {
        // Index 1 is the Cat, whose attack lasts 1 second according to the action theory below.
        Start(1);
        Run("click Button_Spawn ToggleTracking", "wait 0.1", "click Panel_Actions_Cat ActionAttack");
        Animator anim = Player.GetComponent<Animator>();
        Run("key Escape");
        Assert.NotNull(GameObject.Find("Panel_Settings"));
        Assert.Equal(0f, Time.timeScale);
        // While timeScale is 0 the drag and the two-second wait must not move the animal, end the
        // attack or add played seconds.
        Drag(200);
        Vector3 before = Player.transform.position;
        int count = Change.currAdTime;
        Run("wait 2");
        Assert.Equal(before, Player.transform.position);
        Assert.True(anim.GetBool("isAttacking"));
        Assert.Equal(count, Change.currAdTime);

        // After resuming, the 1 second wait outlasts the Cat's attack, so its flag clears and the
        // held drag now moves the animal.
        Run("key Escape", "wait 1");
        Assert.Null(GameObject.Find("Panel_Settings"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(anim.GetBool("isAttacking"));
        Assert.NotEqual(before, Player.transform.position);

        Run("key Escape", "click Panel_Settings RateApp", "click Panel_Settings BuyFullVersion");
        Assert.Contains("OpenURL: market://details?id=com.example.aranimals\n", output.ToString().Replace("\r", ""));
        Assert.Contains("OpenURL: market://details?id=com.example.aranimals.full", output.ToString());
        // Host.Run returns false once Application.Quit is called, and the scene's objects are
        // expected to be gone.
        Assert.False(Host.Run("click Panel_Settings QuitGame"));
        Assert.Empty(Engine.objects);
    }

    [Fact]
    public void TheJoystickFollowsTheFingerWithinItsRange()
    {
        Start();
        D_Pad pad = Find<D_Pad>("Panel_D_Pad");
        Transform padBase = GameObject.Find("Button_D_Pad_Base").transform;
        Transform stick = GameObject.Find("Button_D_Pad_Stick").transform;
        // Pressing shows the pad base at the finger and turns both images on.
        Run("down 300 300");
        Assert.Equal(new Vector3(300, 300, 0), padBase.position);
        Assert.True(padBase.GetComponent<Image>().enabled && stick.GetComponent<Image>().enabled);

        // The stick sits twice as far from the base as the finger, clamped to 77 pixels: a 10
        // pixel move puts it 20 away, a 100 pixel move stops it at 77; the expected dragAmount of
        // 0, then 20, then 77 trails one move behind that distance.
        Run("move 310 300");
        Assert.Equal(new Vector3(320, 300, 0), stick.position);
        Assert.Equal(0f, pad.dragAmount);
        Run("move 400 300");
        Assert.Equal(new Vector3(377, 300, 0), stick.position);
        Assert.Equal(20f, pad.dragAmount);
        Run("move 300 500");
        Assert.Equal(77f, pad.dragAmount);
        Assert.Equal(77f, MathF.Round((stick.position - padBase.position).magnitude, 3));
        Assert.Equal(1f, MathF.Round(pad.direction.magnitude, 3));

        // Releasing recentres the stick, zeroes direction and dragAmount and hides both images.
        Run("up");
        Assert.Equal(padBase.position, stick.position);
        Assert.Equal(Vector3.zero, pad.direction);
        Assert.Equal(0f, pad.dragAmount);
        Assert.False(padBase.GetComponent<Image>().enabled || stick.GetComponent<Image>().enabled);

        // A narrower screen has a shorter range, yet a full drag still makes the animal run.
        Screen.width = 720;
        // Start is run again after narrowing the screen, so the scene is rebuilt with the new
        // width.
        Start();
        Run("click Button_Spawn ToggleTracking", "wait 0.1");
        Drag(200);
        Run("wait 0.1");
        Assert.True(Player.GetComponent<Animator>().GetBool("isRunning"));
    }

    // Each animal's run and walk flags (null: none) and the action flag that holds it still.
    [Theory]
    [InlineData(0, "isRunning", "isWalking", "isAttacking")]
    [InlineData(1, "isRunning", "isWalking", "isAttacking")]
    [InlineData(2, "isRunning", "isWalking", "isEating")]
    [InlineData(3, "isRunning", "isWalking", "isEating")]
    [InlineData(4, "isRunning", "isWalking", "isDrinking")]
    [InlineData(5, "isSwimming", "isSwimming", null)]
    [InlineData(6, "isRunning", "isWalking", "isEating")]
    [InlineData(7, "isRunning", "isWalking", "isEating")]
    [InlineData(8, null, null, null)]
    [InlineData(9, "isSwimming", "isSwimming", "isEating")]
    [InlineData(10, "isRunning", "isRunning", "isShaking")]
    [InlineData(11, "isRunning", "isJumping", "isLookingOut")]
    [InlineData(12, null, null, null)]
    [InlineData(13, "isSwimming", "isSwimming", "isAttacking")]
    [InlineData(14, "isWalking", "isWalking", "isScared")]
    [InlineData(15, null, null, null)]
    [InlineData(16, "isRunning", "isWalking", "isHowling")]
    public void AnimalsWalkAndRunWhereTheJoystickPoints(int animal, string run, string walk, string action)
    {
        Start(animal);
        Run("click Button_Spawn ToggleTracking", "wait 0.1");
        GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler(45, 90, 0);
        GameObject pet = Player;
        Component movement = pet.components.First(c => c.GetType().Name.StartsWith("Movement_"));
        // Reads the speed field by name through reflection, falling back to moveSpeed for scripts
        // without a run or walk speed.
        float Speed(string field) => (float)(movement.GetType().GetField(field) ?? movement.GetType().GetField("moveSpeed")).GetValue(movement);
        Animator anim = pet.GetComponent<Animator>();

        // The pad points right; turned by the camera's yaw of 90, the animal heads along -z.
        foreach (var (drag, flag, other, speed) in new[] { (200f, run, walk, Speed("runSpeed")), (70f, walk, run, Speed("walkSpeed")), (15f, null, null, 0f) })
        {
            Drag(drag);
            Vector3 start = pet.transform.position;
            Run("wait 1");
            Vector3 moved = pet.transform.position - start;
            Assert.Equal(0f, moved.x, 3);
            // The 5 percent tolerance allows for frame steps, and the extra 1e-4 keeps the idle
            // case at zero speed from needing an exact zero.
            Assert.Equal(-speed, moved.z, speed * 0.05f + 1e-4f);
            Assert.True(flag == null || anim.GetBool(flag));
            Assert.True(other == null || other == flag || !anim.GetBool(other));
            // Heading along -z shows up as a yaw of 180 degrees, checked only when the animal
            // moves.
            Assert.True(speed == 0 || MathF.Round(pet.transform.rotation.eulerAngles.y) == 180f);
        }
        // After the idle drag the run flag must be off again.
        Assert.True(run == null || !anim.GetBool(run));

        if (action != null)
        {
            // Shark and Orca lunge ahead at 1.5 times their speed; the others hold still.
            anim.SetBool(action, true);
            // A full drag while the action flag is on: only indices 9 and 13 still move, at 1.5
            // times moveSpeed.
            Drag(200);
            Vector3 start = pet.transform.position;
            Run("wait 1");
            float lunge = animal == 9 || animal == 13 ? 1.5f * Speed("moveSpeed") : 0f;
            Assert.Equal(-lunge, (pet.transform.position - start).z, 0.05f);
        }

        // Disabling and re-enabling the placed animal returns it to the plane's origin.
        pet.SetActive(false);
        pet.SetActive(true);
        Assert.Equal(Vector3.zero, pet.transform.localPosition);

        // A copy stays where it is placed before its Start, and a re-enable returns it there.
        Run("up");
        // A copy made at (0.3, 0, 0.4) and started by the wait is moved to zero; re-enabling it is
        // expected to bring it back to where it was made.
        GameObject copy = GameObject.Instantiate(Change.animalList[animal], new Vector3(0.3f, 0, 0.4f), Quaternion.identity);
        Run("wait 0.1");
        copy.transform.position = Vector3.zero;
        copy.SetActive(false);
        copy.SetActive(true);
        Assert.Equal(new Vector3(0.3f, 0, 0.4f), copy.transform.position);
    }

    // Each handler: its animal, the flag it sets for its time, and the flags it clears.
    [Theory]
    [InlineData(0, "ActionAttack", "isAttacking", 2f, "isRunning isStanding")]
    [InlineData(0, "ActionStandup", "isStanding", 6f, "isRunning isAttacking")]
    [InlineData(1, "ActionAttack", "isAttacking", 1f, "isRunning isWalking")]
    [InlineData(2, "ActionEat", "isEating", 3f, "isRunning isWalking")]
    [InlineData(3, "ActionEat", "isEating", 4f, "isRunning isWalking")]
    [InlineData(4, "ActionAttack", "isAttacking", 2f, "isRunning isDrinking")]
    [InlineData(4, "ActionDrink", "isDrinking", 7f, "isRunning isAttacking")]
    [InlineData(6, "ActionEat", "isEating", 1.5f, "isRunning isWalking")]
    [InlineData(7, "ActionEat", "isEating", 2f, "isRunning isWalking")]
    [InlineData(9, "ActionAttack", "isAttacking", 2f, "isSwimming isEating")]
    [InlineData(9, "ActionEat", "isEating", 1f, "isSwimming isAttacking")]
    [InlineData(10, "ActionShake", "isShaking", 2f, "isRunning")]
    [InlineData(11, "ActionJumpUp", "isJumping_Up", 2f, "isRunning isJumping isLookingOut")]
    [InlineData(11, "ActionLookOut", "isLookingOut", 2f, "isRunning isJumping isJumping_Up")]
    [InlineData(13, "ActionAttack", "isAttacking", 2f, "isSwimming")]
    [InlineData(14, "ActionAttack", "isAttacking", 1f, "isWalking isScared")]
    [InlineData(14, "ActionCower", "isScared", 3f, "isWalking isAttacking")]
    [InlineData(16, "ActionAttack", "isAttacking", 1f, "isRunning isWalking isHowling")]
    [InlineData(16, "ActionHowl", "isHowling", 4f, "isRunning isAttacking isWalking")]
    public void ActionsSetTheirFlagForTheirTime(int animal, string method, string flag, float seconds, string clears)
    {
        Start(animal);
        Run("click Button_Spawn ToggleTracking", "wait 0.1");
        Animator anim = Player.GetComponent<Animator>();
        string panel = "Panel_Actions_" + Change.animalList[animal].name;
        // A 15 pixel drag keeps the finger on the pad, and a click on the action during it must
        // not set the flag.
        Drag(15);
        Run($"click {panel} {method}");
        Assert.False(anim.GetBool(flag));

        Run("up");
        string[] others = clears.Split(' ');
        // The flags the action should clear are turned on first so that their clearing shows.
        Array.ForEach(others, other => anim.SetBool(other, true));
        MonoBehaviour actions = Find<MonoBehaviour>(panel);
        // Invoked by reflection rather than a click, since the panel's handler type differs per
        // animal.
        actions.GetType().GetMethod(method).Invoke(actions, null);
        Assert.True(anim.GetBool(flag));
        Assert.All(others, other => Assert.False(anim.GetBool(other)));
        // The flag must hold until 0.05 seconds before its time and be gone 0.05 seconds after.
        Run($"wait {seconds - 0.05f}");
        Assert.True(anim.GetBool(flag));
        Run("wait 0.1");
        Assert.False(anim.GetBool(flag));
    }

    [Fact]
    public void SceneHelpersFollowTheirRules()
    {
        Start();
        FixToTarget hud = Find<FixToTarget>("HUD Camera");
        hud.positionOffset = new Vector3(0, 0.5f, 0);
        Transform cam = GameObject.Find("Main Camera").transform;
        cam.position = new Vector3(1, 2, 3);
        cam.rotation = Quaternion.Euler(10, 20, 0);
        Run("click Button_Spawn ToggleTracking", "wait 0.1");
        Assert.Equal(new Vector3(1, 2.5f, 3), hud.transform.position);
        Assert.Equal(cam.rotation, hud.transform.rotation);

        Player.transform.localPosition = new Vector3(0.2f, 0.5f, 0.1f);
        // One frame is expected to put the animal back on the plane at local y 0 and leave the FPS
        // text at 60.
        Run("wait 0");
        Assert.Equal(new Vector3(0.2f, 0, 0.1f), Player.transform.localPosition);
        Assert.Equal(60f, float.Parse(Find<Text>("Text_FPS").text), 2);

        // ToInt maps true to 1 and false to 0; ToBool maps any nonzero, such as 2, to true.
        Assert.Equal((1, 0), (true.ToInt(), false.ToInt()));
        Assert.Equal((true, false), (2.ToBool(), 0.ToBool()));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheGyroscopeNoticeShowsOnlyWithoutAGyroscope(bool gyroscope)
    {
        SystemInfo.supportsGyroscope = gyroscope;
        Start();
        // The notice object exists only when the device lacks a gyroscope.
        Assert.Equal(gyroscope, GameObject.Find("Text_Gyroscope") == null);
    }
}
