/*
 * Builds the whole scene in code: Build resets the engine, then creates the main camera with its
 * SpawnTarget, a HUD camera that follows it, a plane with a collider, and the UI objects, setting
 * each script's references by hand. For each row of the animal table, Prefab makes an out-of-scene
 * prefab whose Movement_ script is looked up by name through Script and given its speeds by
 * reflection. The same loop makes a hidden action panel for that animal. The animal list and the
 * panel list are filled side by side, so index i in one matches index i in the other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the scripts look up, as the engine loads it on the phone: its objects, their
/// components and the animal prefabs. Missing art (models, sprites) is a blank object.
/// </summary>
public static class AppScene
{
    // Walk and run speeds in metres a second; an animal that has one speed takes the first.
    static readonly (string name, float walk, float run)[] animals =
    {
        ("Bear", 0.3f, 0.8f), ("Cat", 0.2f, 0.6f), ("Cow", 0.25f, 0.6f), ("Deer", 0.3f, 1f),
        ("Elephant", 0.25f, 0.6f), ("Fish", 0.3f, 0f), ("Giraffe", 0.3f, 0.8f), ("Horse", 0.35f, 1.2f),
        ("JellyFish", 0.1f, 0f), ("Orca", 0.5f, 0f), ("Penguin", 0.2f, 0f), ("Rabbit", 0.2f, 0.7f),
        ("Seagull", 0.4f, 0.9f), ("Shark", 0.5f, 0f), ("Spider", 0.15f, 0f), ("Starfish", 0.05f, 0f),
        ("Wolf", 0.3f, 1f)
    };

    public static void Build()
    {
        // Clears any scene left by an earlier Build, so objects and behaviours are not listed
        // twice.
        Engine.Reset();
        // Above the plane and tilted down, so that its forward ray meets the plane at the origin.
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 1, -1);
        // Pitched 45 degrees, the forward ray is about (0, -0.71, 0.71). From (0, 1, -1) it drops
        // one unit in y while it gains one in z, so it reaches (0, 0, 0).
        cam.transform.rotation = Quaternion.Euler(45, 0, 0);
        cam.AddComponent<Camera>();
        SpawnTarget target = cam.AddComponent<SpawnTarget>();

        GameObject hud = new GameObject("HUD Camera");
        Camera hudCam = hud.AddComponent<Camera>();
        hud.AddComponent<FixToTarget>().target = cam.transform;

        GameObject plane = new GameObject("ARPlane");
        // A Collider makes this object a flat surface through its position for Physics.Raycast, so
        // this plane is what the camera's ray can hit.
        plane.AddComponent<Collider>();
        target.groundPlane = plane.transform;
        target.spawnSprite = new GameObject("SpawnSprite").transform;
        new GameObject("Player") { tag = "Player" }.transform.SetParent(plane.transform);

        GameObject top = new GameObject("Panel_Top");
        PlayerChange change = top.AddComponent<PlayerChange>();
        change.animalName = Child(top, "Text_AnimalName").AddComponent<Text>();
        change.buttonPrevious = Child(top, "Button_Previous");
        change.buttonNext = Child(top, "Button_Next");
        // Both lists grow one entry per animal in the loop below, keeping an animal and its action
        // panel at the same index.
        change.animalList = new List<GameObject>();
        change.actionPanelList = new List<GameObject>();
        foreach (var animal in animals)
        {
            change.animalList.Add(Prefab(animal.name, animal.walk, animal.run));
            GameObject panel = Child(top, "Panel_Actions_" + animal.name);
            // Each action panel starts hidden, so GameObject.Find, and with it the click command,
            // cannot reach it until something activates it.
            panel.SetActive(false);
            Type actions = Script("Actions_" + animal.name);
            // Script gives null for an animal that has no Actions_ class; its panel then stays
            // without a script.
            if (actions != null)
            {
                // Added while the panel is inactive, so no OnEnable is sent until the panel is
                // shown.
                panel.AddComponent(actions);
            }
            change.actionPanelList.Add(panel);
        }

        GameObject spawn = new GameObject("Button_Spawn");
        spawn.AddComponent<SpawnScript>();
        Child(spawn, "Text").AddComponent<Text>().text = "SPAWN ANIMAL";

        GameObject pad = new GameObject("Panel_D_Pad");
        D_Pad dPad = pad.AddComponent<D_Pad>();
        dPad.hideOnTouchEnded = true;
        dPad.hudCam = hudCam;
        GameObject padBase = Child(pad, "Button_D_Pad_Base");
        // The stick is made as a child after this, and Child zeroes its local position, so it
        // starts on the base at (270, 400).
        padBase.transform.position = new Vector3(270, 400, 0);
        padBase.AddComponent<Image>();
        Child(padBase, "Button_D_Pad_Stick").AddComponent<Image>();

        // Created before the panel, so that one Escape opens the panel and the next closes it.
        Button_Settings settings = new GameObject("Button_Settings").AddComponent<Button_Settings>();
        settings.panel = new GameObject("Panel_Settings");
        Panel_Settings panelSettings = settings.panel.AddComponent<Panel_Settings>();
        panelSettings.rateURL = "market://details?id=com.example.aranimals";
        panelSettings.buyURL = "market://details?id=com.example.aranimals.full";

        GameObject fps = new GameObject("Text_FPS");
        fps.AddComponent<Text>();
        fps.AddComponent<FPS_Counter>();
        GameObject gyroscope = new GameObject("Text_Gyroscope");
        gyroscope.AddComponent<Text>().text = "This device has no gyroscope";
        gyroscope.AddComponent<CheckGyroscope>();
    }

    /// <summary>
    /// SetParent keeps the new object's world position, which is the origin, so localPosition is
    /// zeroed afterwards to put the child at its parent's position.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    static Type Script(string name)
    {
        // Looks the class up by its full name in the assembly that holds the scripts; a name with
        // no such class gives null rather than an exception.
        return typeof(SpawnScript).Assembly.GetType(name);
    }

    // An animal kept outside the scene, copied by Instantiate.
    static GameObject Prefab(string name, float walk, float run)
    {
        // The true argument marks it a prefab: it is not added to the scene list, so Find, frames
        // and raycasts skip it until Instantiate copies it in.
        GameObject animal = new GameObject(name, true) { tag = "Player" };
        Animator anim = animal.AddComponent<Animator>();
        animal.AddComponent<Rigidbody>();
        Component movement = animal.AddComponent(Script("Movement_" + name));
        foreach (var (field, speed) in new[] { ("walkSpeed", walk), ("runSpeed", run), ("moveSpeed", walk) })
        {
            // Only public fields the script declares are set; GetField gives null for the others
            // and ?. skips them. moveSpeed takes the walk speed, so a one-speed animal such as
            // Fish gets 0.3.
            movement.GetType().GetField(field)?.SetValue(movement, speed);
        }
        animal.AddComponent<LockYTransform>();
        // Only the Orca's animator maps state names to bools, so for every other animal
        // GetCurrentAnimatorStateInfo matches no named state.
        if (name == "Orca")
        {
            anim.states["Orca_Eat"] = "isEating";
            anim.states["Orca_Attack"] = "isAttacking";
        }
        return animal;
    }
}
