// The scenes in build order, built in code as the engine would load them, with the values an
// inspector would set. Ground and platforms are on the ground layer.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Used both as a layer number and, in Body, as the mask bit 1 &lt;&lt; 8 = 256 that counts as
    /// ground.
    /// </summary>
    public const int Ground = 8;

    /// <summary>
    /// Clears first so repeated calls add no duplicates; build indices are 0 main menu, 1 level
    /// won, 2 level lost, 3 the level.
    /// </summary>
    public static void Register()
    {
        Engine.scenes.Clear();
        Engine.scenes.AddRange(new System.Action[] { () => Menu("main menu"), () => Menu("level won"), () => Menu("level lost"), Level });
    }

    static void Menu(string name)
    {
        Make(name, 0, 0).AddComponent<UIELEMENTS>();
    }

    // From left to right: hazard, simple backpack, player, stationary spawner, wall, walker spawner,
    // wall, exit, button 2 and the driven platform between its bumpers, button 1 and the carrying
    // platform, button 3 and the always-running platform.
    static void Level()
    {
        // The two creatures are made first and taken out of the scene, so they exist only as
        // templates for the spawners, thrower, backpack and exit.
        Rigidbody2D stationary = Creature("stationary", true), walker = Creature("walker", false);
        Make("Main Camera", 0, 5, "MainCamera").AddComponent<Camera>();
        game_control control = Make("GameController", 0, 0, "GameController").AddComponent<game_control>();
        control.num_of_fens_in_scene = 3;
        // Centred at (40, -1) and 200 by 2, so its top is y 0 from x -60 to 140; it has no body,
        // so bodies land on it.
        Box(Make("Ground", 40, -1, layer: Ground), 200, 2, false);
        scroll background = Make("Background", 0, 10).AddComponent<scroll>();
        background.scrollSpeed = 1;
        background.tileSizeZ = 20;
        Box(Make("Hazard", -30, 1), 2, 2, true).gameObject.AddComponent<hazard>();
        GameObject backpack = Make("Backpack", -20, 1);
        backpack.AddComponent<Animator>();
        BackpackActions actions = backpack.AddComponent<BackpackActions>();
        actions.empty = false;
        actions.Spawnee = stationary;

        GameObject player = Make("Player", 0, 1, "Player");
        // A 1 by 2 body centred at y 1, so it stands on the ground's top at 0.
        Body(player, 1, 2, 10, 10).is_controlled = true;
        SpawThrower thrower = player.AddComponent<SpawThrower>();
        thrower.Spawnpoint = Make("Spawnpoint", 0, 2, parent: player.transform);
        thrower.Spawnee1 = stationary;
        thrower.Spawnee2 = walker;
        // Tagged inmovable so that a carrying platform moves the player, not the zone apart from it.
        Box(Make("PickUp", 1, 0, "inmovable", parent: player.transform), 2, 2, true).gameObject.AddComponent<pickUpscript>();
        GameObject art = Make("BackpackArt", -0.5f, 0.5f, parent: player.transform);
        art.AddComponent<Animator>();
        art.AddComponent<tempBackAnim>();

        Spawner(6, 0, stationary);
        Box(Make("Wall", 12, 1), 1, 4, true).gameObject.AddComponent<wallScript>();
        Spawner(18, 1, walker);
        Box(Make("Wall", 24, 1), 1, 4, true).gameObject.AddComponent<wallScript>();
        // 2 by 3 centred at y 1.5, so it rises from the ground's top; the controller is given this
        // object.
        exit exit = Box(Make("Exit", 32, 1.5f), 2, 3, true).gameObject.AddComponent<exit>();
        exit.Spawnee1 = stationary;
        exit.Spawnee2 = walker;
        control.exit = exit.gameObject;

        // Buttons are 2 at x 38, 1 at 60 and 3 at 76. Platform returns the slab, not its
        // main_movingplatform; gravity 0 keeps this body from falling, and a zero-gravity body
        // still counts as ground to land on.
        Platform<movingScript02>("Driven", 48, 3, 6, Button(38, 2), "moving_platform").AddComponent<Rigidbody2D>().gravityScale = 0;
        // The bumpers at 42 and 54 bracket the driven slab, which spans 45 to 51 at the start, and
        // get opposite x values.
        Box(Make("Bumper", 42, 0), 1, 1, true).gameObject.AddComponent<bumerScropt>().x = 3;
        Box(Make("Bumper", 54, 0), 1, 1, true).gameObject.AddComponent<bumerScropt>().x = -3;
        Platform<movingplatform>("Carrier", 66, 0.04f, 4, Button(60, 1), "Untagged");
        Platform<movingplatformLR>("Runner", 84, 3, 4, Button(76, 3), "Untagged").AddComponent<Rigidbody2D>().gravityScale = 0;
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", int layer = 0, Transform parent = null)
    {
        GameObject o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.SetParent(parent);
        // Set after SetParent, so x and y are relative to the parent, or world coordinates when
        // there is none.
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static Collider2D Box(GameObject o, float width, float height, bool trigger)
    {
        Collider2D c = o.AddComponent<Collider2D>();
        c.size = new Vector2(width, height);
        c.isTrigger = trigger;
        return c;
    }

    static PLAYER_ANIM_MOVE Body(GameObject o, float width, float height, float speed, float jump)
    {
        o.AddComponent<Rigidbody2D>();
        Box(o, width, height, false);
        o.AddComponent<Animator>();
        o.AddComponent<AudioSource>();
        o.AddComponent<AudioSource>();
        Make("GroundCheck", 0, -height / 2, parent: o.transform);
        PLAYER_ANIM_MOVE move = o.AddComponent<PLAYER_ANIM_MOVE>();
        move.speed = speed;
        move.jump_strength = jump;
        // The field is private, so it is set through reflection to the ground layer mask.
        typeof(PLAYER_ANIM_MOVE).GetField("m_WhatIsGround", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(move, (LayerMask)(1 << Ground));
        return move;
    }

    static Rigidbody2D Creature(string name, bool isStationary)
    {
        GameObject o = Make(name, 0, 0, "player_like_object");
        Body(o, 1, 1, 4, 6).is_stationary = isStationary;
        // Removes the object and its GroundCheck child from the scene; the returned Rigidbody2D is
        // what spawners are given.
        Engine.Remove(o);
        return o.GetComponent<Rigidbody2D>();
    }

    static void Spawner(float x, float speed, Rigidbody2D creature)
    {
        YBloodSpawner spawner = Make("Spawner", x, 1).AddComponent<YBloodSpawner>();
        spawner.speed = speed;
        spawner.Spawnee = creature;
    }

    static GameObject Button(float x, int type)
    {
        // 0.5 high centred at y 0.25, so it lies on the ground from 0 to 0.5.
        GameObject o = Make("Button" + type, x, 0.25f);
        Box(o, 2, 0.5f, true);
        o.AddComponent<Animator>();
        o.AddComponent<AudioSource>();
        o.AddComponent<buttonScript>().type = type;
        return o;
    }

    // A slab flush with the ground under a main_movingplatform, with a trigger above it for riders.
    static GameObject Platform<T>(string name, float x, float velocity, float width, GameObject button, string tag) where T : Component, new()
    {
        main_movingplatform main = Make(name, x, -0.25f).AddComponent<main_movingplatform>();
        main.velocity = velocity;
        main.button = button;
        GameObject o = Make(name + "Platform", 0, 0, tag, Ground, main.transform);
        Box(o, width, 0.5f, false);
        Box(o, width, 3, true);
        o.AddComponent<T>();
        return o;
    }
}
