// One test for each thing the game does, through the scenes the start builds, then the rules and
// branches they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Runs once before the first test touches the class, so every scene the tests load is
    /// registered before Engine.Load is called.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
    }

    // Loads the level and runs its first frame, as `ui HOVER 3` does from the main menu.
    static GameObject Level()
    {
        // Every test starts from a freshly loaded scene 3 and one stepped frame, so the spawned
        // creatures and the player exist before any lookup.
        Engine.Load(3);
        Engine.Step();
        return Named("Player");
    }

    /// <summary>
    /// Returns the earliest object in Engine.objects with that exact name. Because First throws
    /// when nothing matches, a missing object fails the test at the lookup itself.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.First(o => o.name == name);

    static T Of<T>(string name) => Named(name).GetComponent<T>();

    /// <summary>
    /// Each command must be accepted by Program.Command. A rejected or mistyped command fails the
    /// test at once instead of silently doing nothing.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string c in commands)
        {
            Assert.True(Program.Command(c));
        }
    }

    /// <summary>
    /// Moves the object only along x, keeping its y and forcing z to 0, so placing an object never
    /// lifts it or drops it.
    /// </summary>
    static void Place(GameObject o, float x) => o.transform.position = new Vector3(x, o.transform.position.y, 0);

    // The player holds Horizontal while pressing Fire1 in one frame.
    static void ThrowWhileMoving(float horizontal)
    {
        // The axis value is set before fire1, so the throw reads it on the same frame. Passing 1
        // or -1 decides which way the thrown creature walks.
        Input.axes["Horizontal"] = horizontal;
        Run("fire1");
    }

    /// <summary>
    /// Reads the live counter on GameController. The exit tests expect it to rise as creatures or
    /// an empty player enter and to fall as they leave.
    /// </summary>
    static int Rescued => Of<game_control>("GameController").num_of_rescued_fens;

    [Fact]
    public void Walk()
    {
        GameObject player = Level();
        // Ten right moves must end at x 2 facing right. Five left moves and a wait then end at x 1
        // facing left, with the walking flag cleared once no key is held.
        Run("right 10");
        Assert.Equal(2, player.transform.position.x, 3);
        Assert.Equal(1, player.transform.localScale.x);
        Assert.True(player.GetComponent<Animator>().GetBool("iswalking"));
        Run("left 5", "wait 1");
        Assert.Equal(1, player.transform.position.x, 3);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.False(player.GetComponent<Animator>().GetBool("iswalking"));
    }

    [Fact]
    public void Jump()
    {
        GameObject player = Level();
        Animator anim = player.GetComponent<Animator>();
        Run("jump", "wait 1");
        // After one frame the upward velocity must lie between 9.5 and 10, and the jump sound has
        // played once.
        Assert.InRange(player.GetComponent<Rigidbody2D>().velocity.y, 9.5f, 10);
        Assert.Equal(1, player.GetComponent<AudioSource>().plays);
        // A jump pressed 15 frames later, while still airborne, must not play the sound again: the
        // count stays at 1.
        Run("wait 15", "jump");
        Assert.True(anim.GetBool("jumpUP"));
        Assert.Equal(1, player.GetComponent<AudioSource>().plays);
        Run("wait 50");
        Assert.True(anim.GetBool("jumpDOWN"));
        Run("wait 60");
        // About 110 frames after take-off the player is back at y 1 with both jump flags cleared.
        Assert.Equal(1, player.transform.position.y, 3);
        Assert.False(anim.GetBool("jumpUP") || anim.GetBool("jumpDOWN"));
    }

    [Fact]
    public void SpawnersMakeAStationaryCreatureAndAWalker()
    {
        GameObject player = Level();
        GameObject stationary = Named("stationary(Clone)"), walker = Named("walker(Clone)");
        float top = 0;
        // Samples the highest y over 110 frames. The stationary creature must stay at x 6 while
        // rising above 0.6, and the walker, moving at 2, must get past x 22.
        for (int i = 0; i < 110; i++)
        {
            Run("wait 1");
            top = System.Math.Max(top, stationary.transform.position.y);
        }
        Assert.Equal(6, stationary.transform.position.x, 3);
        Assert.True(top > 0.6f);
        Assert.Equal(2, walker.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(walker.transform.position.x > 22);
        // The player must ignore collisions with both spawned creatures, so it can walk through
        // them.
        Assert.True(Physics2D.GetIgnoreCollision(player.GetComponent<Collider2D>(), stationary.GetComponent<Collider2D>()));
        Assert.True(Physics2D.GetIgnoreCollision(player.GetComponent<Collider2D>(), walker.GetComponent<Collider2D>()));
    }

    [Fact]
    public void WallsTurnCreaturesBack()
    {
        Level();
        Run("wait 130");
        // After 130 frames a wall has turned the walker: input_rl -1 gives velocity -2, twice the
        // input.
        Assert.Equal(-1, Of<PLAYER_ANIM_MOVE>("walker(Clone)").input_rl);
        Assert.Equal(-2, Of<Rigidbody2D>("walker(Clone)").velocity.x);
        GameObject stationary = Named("stationary(Clone)");
        // A stationary creature placed at 12 keeps input_rl 0 and does not drift.
        Place(stationary, 12);
        Run("wait 10");
        Assert.Equal(0, stationary.GetComponent<PLAYER_ANIM_MOVE>().input_rl);
        Assert.Equal(12, stationary.transform.position.x, 3);
    }

    [Fact]
    public void PickUp()
    {
        GameObject player = Level();
        Place(player, 4);
        // Picking up at x 4 takes the stationary creature as type 1, removes it from the scene and
        // shows backpack colour 1.
        Run("fire2", "wait 1");
        Assert.False(player.GetComponent<SpawThrower>().empty);
        Assert.Equal(1, player.GetComponent<SpawThrower>().type);
        Assert.DoesNotContain(Engine.objects, o => o.name == "stationary(Clone)");
        Assert.False(Of<Animator>("BackpackArt").GetBool("EMPTY"));
        Assert.Equal(1, Of<Animator>("BackpackArt").GetInteger("color"));
    }

    [Fact]
    public void PickUpTakesAWalkerAsType2AndNothingOutOfReachOrWhenFull()
    {
        GameObject player = Level();
        SpawThrower thrower = player.GetComponent<SpawThrower>();
        // At the start position fire2 reaches nothing, so the thrower stays empty.
        Run("fire2");
        Assert.True(thrower.empty);
        Place(player, 17);
        Run("fire2");
        Assert.Equal(2, thrower.type);
        Place(player, 4);
        // Once full, another fire2 next to the stationary creature must keep type 2 and leave that
        // creature in the scene.
        Run("fire2", "wait 1");
        Assert.Equal(2, thrower.type);
        Assert.Contains(Engine.objects, o => o.name == "stationary(Clone)");
    }

    [Fact]
    public void Throw()
    {
        GameObject player = Level();
        Place(player, 4);
        Run("fire2");
        // The throw empties the thrower and plays the second AudioSource on the player. Its
        // input_rl of 0.5 is half the Horizontal value of 1.
        ThrowWhileMoving(1);
        Assert.True(player.GetComponent<SpawThrower>().empty);
        Assert.Equal(1, player.transform.GetComponents<AudioSource>()[1].plays);
        GameObject thrown = Engine.objects.Last(o => o.name == "stationary(Clone)");
        Assert.Equal(0.5f, thrown.GetComponent<PLAYER_ANIM_MOVE>().input_rl);
        Assert.True(thrown.transform.position.y > 2.5f);
        // After 150 frames the creature must have landed past x 6, and it must not move over the
        // next 20 frames.
        Run("wait 150");
        float x = thrown.transform.position.x;
        Run("wait 20");
        Assert.True(x > 6);
        Assert.Equal(x, thrown.transform.position.x, 3);
        int count = Engine.objects.Count;
        // With nothing carried, fire1 must add no object.
        Run("fire1");
        Assert.Equal(count, Engine.objects.Count);
    }

    [Fact]
    public void ThrownCreatureStandsWhenThePlayerStoodAndWalksLeftWhenItMovedLeft()
    {
        GameObject player = Level();
        Place(player, 17);
        // Thrown while the player stood still, the walker ends with velocity 0.
        Run("fire2", "fire1", "wait 120");
        Assert.Equal(0, Of<Rigidbody2D>("walker(Clone)").velocity.x);
        Run("fire2");
        Place(player, 40);
        ThrowWhileMoving(-1);
        Run("wait 120");
        // Thrown while moving left, the walker gets input_rl -0.5 and velocity -1, the same
        // doubling seen in the wall test.
        Assert.Equal(-0.5f, Of<PLAYER_ANIM_MOVE>("walker(Clone)").input_rl);
        Assert.Equal(-1, Of<Rigidbody2D>("walker(Clone)").velocity.x);
    }

    [Fact]
    public void Rescue()
    {
        GameObject player = Level();
        Place(player, 4);
        Run("fire2");
        Place(player, 29);
        // Walking in while carrying must drop the creature at x 32. The count becomes 2: the
        // creature plus the now-empty player.
        Run("right 10");
        Assert.Equal(2, Rescued);
        Assert.True(player.GetComponent<SpawThrower>().empty);
        Assert.Equal(32, Named("stationary(Clone)").transform.position.x, 3);
        // Walking on out of the exit removes the player's share, leaving 1.
        Run("right 20");
        Assert.Equal(1, Rescued);
    }

    [Fact]
    public void ExitCountsCreaturesAndAnEmptyPlayerAndUncountsThemOnLeaving()
    {
        GameObject player = Level();
        GameObject walker = Named("walker(Clone)");
        // A creature inside the exit counts 1 and stops, its input_rl set to 0.
        Place(walker, 31);
        Run("wait 1");
        Assert.Equal(1, Rescued);
        Assert.Equal(0, walker.GetComponent<PLAYER_ANIM_MOVE>().input_rl);
        // Adding the player gives 2. Moving first the player, then the walker, to 36 takes the
        // count back down to 0.
        Place(player, 31);
        Run("wait 1");
        Assert.Equal(2, Rescued);
        Place(player, 36);
        Run("wait 1");
        Assert.Equal(1, Rescued);
        Place(walker, 36);
        Run("wait 1");
        Assert.Equal(0, Rescued);
    }

    [Fact]
    public void WinLoadsTheLevelWonSceneAfterFiveSeconds()
    {
        GameObject player = Level();
        Assert.Equal(3, PlayerPrefs.GetInt("current_level"));
        // Preset to 2, so the player's entry below is the one that wins.
        Of<game_control>("GameController").num_of_rescued_fens = 2;
        Place(player, 29);
        Run("right 10");
        // Winning takes control away, and the player must hold still afterwards.
        Assert.False(player.GetComponent<PLAYER_ANIM_MOVE>().is_controlled);
        float x = player.transform.position.x;
        Run("wait 240");
        // Scene 1 must still be unloaded at 240 frames and loaded by 260.
        Assert.Equal(3, Engine.scene);
        Assert.Equal(x, player.transform.position.x);
        Run("wait 20");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void Zoom()
    {
        Level();
        Run("zoom 0.5");
        Assert.Equal(22, Of<Camera>("Main Camera").orthographicSize);
        // The second step shows one unit of zoom moving orthographicSize by 10, from 22 down to
        // 12.
        Run("zoom -1");
        Assert.Equal(12, Of<Camera>("Main Camera").orthographicSize);
    }

    [Fact]
    public void EscapeGivesUp()
    {
        Level();
        // Escape must load scene 2, the same scene the hazard tests expect.
        Run("esc");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void HazardEndsTheRunForThePlayerAndForACreature()
    {
        // x -29.5 lies inside the hazard. One frame there, for the player or a walker, must load
        // scene 2.
        Place(Level(), -29.5f);
        Run("wait 1");
        Assert.Equal(2, Engine.scene);
        Level();
        Place(Named("walker(Clone)"), -29.5f);
        Run("wait 1");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void ButtonIsPressedByThePlayer()
    {
        GameObject player = Level();
        Place(player, 58);
        // Stepping on Button1 sets its state and its animator flag, and plays its sound once.
        Run("right 5");
        Assert.True(Of<buttonScript>("Button1").state);
        Assert.True(Of<Animator>("Button1").GetBool("state"));
        Assert.Equal(1, Of<AudioSource>("Button1").plays);
    }

    [Fact]
    public void ButtonTypesStayOnToggleAndHoldWhileOccupied()
    {
        GameObject player = Level();
        // Visits Button1 at 60 twice and Button2 at 38 twice, stepping off in between. Button1
        // stays on after one sound. Button2 toggles on and then off, with two sounds.
        foreach (float x in new[] { 60, 56, 60, 38, 35, 38 })
        {
            Place(player, x);
            Run("wait 1");
        }
        Assert.True(Of<buttonScript>("Button1").state);
        Assert.Equal(1, Of<AudioSource>("Button1").plays);
        Assert.False(Of<buttonScript>("Button2").state);
        Assert.Equal(2, Of<AudioSource>("Button2").plays);
        GameObject walker = Named("walker(Clone)");
        // Button3 is on only while the walker stands on it, and turns off once the walker leaves.
        Place(walker, 76);
        Run("wait 2");
        Assert.True(Of<buttonScript>("Button3").state);
        Place(walker, 71);
        Run("wait 1");
        Assert.False(Of<buttonScript>("Button3").state);
    }

    [Fact]
    public void CarryingPlatform()
    {
        GameObject player = Level();
        GameObject carrier = Named("CarrierPlatform");
        Place(player, 66);
        // Standing on the carrier alone must not move it.
        Run("wait 5");
        Assert.Equal(66, carrier.transform.position.x);
        // A visit to x 60 comes first; only after it does the carrier move. It then carries the
        // player along: both advance 0.4 in 10 frames.
        Place(player, 60);
        Run("wait 1");
        Place(player, 66);
        Run("wait 1");
        float x = carrier.transform.position.x, px = player.transform.position.x;
        Run("wait 10");
        Assert.Equal(x + 0.4f, carrier.transform.position.x, 3);
        Assert.Equal(px + 0.4f, player.transform.position.x, 3);
    }

    [Fact]
    public void DrivenPlatform()
    {
        GameObject player = Level();
        GameObject platform = Named("DrivenPlatform");
        Place(player, 48);
        Run("wait 5");
        // The platform gives no velo_move until the toggle at x 38 is visited.
        Assert.Equal(0, player.GetComponent<PLAYER_ANIM_MOVE>().velo_move);
        Place(player, 38);
        Run("wait 1");
        Place(player, 48);
        // After the toggle the platform moves at 3, reaches x 48.6 within 10 frames and passes its
        // speed of 3 to the player.
        Run("wait 10");
        Assert.Equal(3, platform.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(48.6f, platform.transform.position.x, 3);
        Assert.Equal(3, player.GetComponent<PLAYER_ANIM_MOVE>().velo_move);
        // A second visit to 38 stops the platform and clears the player's velo_move.
        Place(player, 38);
        Run("wait 1");
        float x = platform.transform.position.x;
        Run("wait 5");
        Assert.Equal(x, platform.transform.position.x);
        Assert.Equal(0, player.GetComponent<PLAYER_ANIM_MOVE>().velo_move);
    }

    [Fact]
    public void BumpersTurnTheDrivenPlatformBack()
    {
        Place(Level(), 38);
        Run("wait 60");
        // Bumpers reverse x to -3 within 60 frames and back to 3 within a further 90.
        Assert.Equal(-3, Of<movingScript02>("DrivenPlatform").x);
        Run("wait 90");
        Assert.Equal(3, Of<movingScript02>("DrivenPlatform").x);
    }

    [Fact]
    public void AlwaysRunningPlatform()
    {
        GameObject player = Level();
        GameObject runner = Named("RunnerPlatform");
        Run("wait 10");
        // The runner moves without any button and is at 84.6 after 10 frames. A player standing on
        // it takes its speed of 3.
        Assert.Equal(84.6f, runner.transform.position.x, 3);
        Place(player, runner.transform.position.x);
        Run("wait 3");
        Assert.Equal(3, player.GetComponent<PLAYER_ANIM_MOVE>().velo_move);
        Assert.Equal(3, player.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void Menus()
    {
        Engine.Load(0);
        Run("ui HOVER 3");
        Assert.Equal(3, Engine.scene);
        // Escape leaves the level, and restart must load scene 3 again.
        Run("wait 1", "esc", "ui restart");
        Assert.Equal(3, Engine.scene);
        Engine.Load(1);
        // With 3 saved by loading the level, nextlv lands on scene 0.
        Run("ui nextlv");
        Assert.Equal(0, Engine.scene);
        Run("ui Exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void NextLevelLoadsTheSceneAfterTheSavedOne()
    {
        // With 1 saved, nextlv must load scene 2.
        PlayerPrefs.SetInt("current_level", 1);
        Engine.Load(1);
        Run("ui nextlv");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void ScrollingBackground()
    {
        Level();
        GameObject background = Named("Background");
        float last = background.transform.position.x;
        bool wrapped = false;
        // Over 1001 frames each step adds 0.02 to x unless x falls. At least one such fall, a wrap
        // back, must occur.
        for (int i = 0; i < 1001; i++)
        {
            Run("wait 1");
            float x = background.transform.position.x;
            if (x < last)
            {
                wrapped = true;
            }
            else
            {
                Assert.Equal(last + 0.02f, x, 3);
            }
            last = x;
        }
        Assert.True(wrapped);
    }

    [Fact]
    public void SimpleBackpack()
    {
        Level();
        Run("fire1", "wait 1");
        // One fire1 must create exactly one small player_like_object, placed last at x -20, and
        // leave the Backpack empty.
        Assert.Single(Engine.objects, o => o.tag == "player_like_object" && o.transform.localScale.y < 0.5f);
        Assert.Equal(-20, Engine.objects.Last().transform.position.x);
        Assert.True(Of<BackpackActions>("Backpack").empty);
        Assert.True(Of<Animator>("Backpack").GetBool("EMPTY"));
        Run("fire1", "wait 1");
        // After a second fire1 there must be three objects tagged player_like_object.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("player_like_object").Length);
    }
}
