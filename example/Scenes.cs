/*
 * Builds each scene from code when Host calls Build: index 0 makes the bridge and queues scene 1,
 * index 1 makes the menu, and every other index makes the same level. Fill gives each public
 * Unity-object field of a script a new root object named after the field. The builders then adjust
 * some of those objects. Build runs at the end of a Host frame, after that frame's scripts were
 * collected, so the new scripts' Awake and Start run on the following frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, in place of the game's scene files: 0 boots, 1 is the
/// menu, 2 to 13 are the levels (all with one layout).
/// </summary>
public static class Scenes
{
    public static void Build(int index)
    {
        if (index == 0)
        {
            Boot();
        }
        else if (index == 1)
        {
            Menu();
        }
        else
        {
            // Any index other than 0 and 1, including negative ones, builds a level.
            Level();
        }
    }

    public static void Boot()
    {
        new GameObject("NativeBridge").AddComponent<NativeBridge>();
        // Only queues the load: the bridge's scripts run for one frame, and then that frame ends
        // by building the menu.
        SceneManager.LoadSceneAsync(1);
    }

    public static void Menu()
    {
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        // Of the menu's GameObject fields, only LoadingPanel starts shown.
        Fill(menu, "LoadingPanel");
        for (int i = 1; i <= 11; i++)
        {
            // Eleven locked level buttons, "Level1" to "Level11", placed under the object Fill
            // made for LevelInnerPenal.
            Child("Level" + i, menu.LevelInnerPenal).AddComponent<Button>().interactable = false;
        }
        menu.Musicoff.AddComponent<Animator>();
        GameObject turntable = new GameObject("Turntable");
        turntable.tag = "quad";
        // The three bike objects become children of the turntable, so State lists them as
        // "Turntable/bike0" and so on and reports no position for them.
        menu.bike.ForEach(bike => bike.transform.parent = turntable.transform);
    }

    public static void Level()
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        // At 50 units per second and multiplier 1, a "wait 1" moves the player from z 0 to about z
        // 50 unless the brakes are on.
        player.AddComponent<playerBIKEControl>().carSpeed = 50;
        player.AddComponent<BoxCollider>();
        Player gun = Child("Gun", player).AddComponent<Player>();
        // Only the three explosion objects are shown among the gun's fields, and each gets a
        // ParticleSystem.
        Fill(gun, "Explosions_Fire_And_Smoke");
        gun.Explosions_Fire_And_Smoke.ForEach(explosion => explosion.AddComponent<ParticleSystem>());
        GameDesign design = new GameObject("Scripts").AddComponent<GameDesign>();
        Fill(design, "nitrousobject");
        // The object Fill made for objt is moved under the player, so State lists it as
        // "Player/objt".
        design.objt.transform.parent = player.transform;
        // With no names given, every GameObject field starts hidden; this includes gameEndMenu, so
        // GamePlayController reads isGameEnded as false until that menu is shown.
        Fill(new GameObject("GameController").AddComponent<GamePlayController>());
        // The missile button starts hidden.
        Child("MissileButton", Child("Controls", new GameObject("Canvas"))).AddComponent<Button>().gameObject.SetActive(false);
        GameObject heli = new GameObject("Heli");
        heli.AddComponent<Rotator>();
        heli.AddComponent<Rigidbody>();
        // The helicopter starts 1000 units ahead, with four rotor children.
        heli.transform.position = new Vector3(0, 0, 1000);
        for (int i = 0; i < 4; i++)
        {
            Child("Rotor" + i, heli);
        }
        GameObject car = new GameObject("Car");
        car.tag = "trafficCar";
        car.AddComponent<trafficCar>().speed = 20;
        car.AddComponent<BoxCollider>();
        car.transform.position = new Vector3(0, 0, 50);
        GameObject missile = new GameObject("Missile");
        missile.tag = "missile";
        // The missile starts hidden, aimed at the helicopter.
        missile.AddComponent<Missile>().Target = heli.transform;
        missile.SetActive(false);
        BIKECamera camera = new GameObject("Camera").AddComponent<BIKECamera>();
        Fill(camera);
        // Fill left all three cameras hidden; showing the first lets BIKECamera.ChangeCamera step
        // 0, 1, 2 and back to 0.
        camera.cameras[0].SetActive(true);
        new GameObject("Nitrous").AddComponent<NitrousIndicator>();
        GameObject tyre = new GameObject("Tyre");
        tyre.AddComponent<StopTyreSript>();
        tyre.AddComponent<Animator>();
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Gives each public field of the script a fresh object named after it: a GameObject
    /// (hidden unless the field is named in shown) or a component on its own object; a list gets
    /// three GameObjects.
    /// </summary>
    static void Fill(MonoBehaviour script, params string[] shown)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Names are matched exactly against field names.
            bool show = shown.Contains(field.Name);
            // Only List<GameObject> lists are filled, each with three objects named after the
            // field plus 0 to 2, such as "cameras0". Other field types, such as numbers, keep
            // their values.
            if (field.FieldType == typeof(List<GameObject>))
            {
                field.SetValue(script, Enumerable.Range(0, 3).Select(i => Make(field.Name + i, typeof(GameObject), show)).Cast<GameObject>().ToList());
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(script, Make(field.Name, field.FieldType, show));
            }
        }
    }

    static object Make(string name, Type type, bool show)
    {
        GameObject made = new GameObject(name);
        // An object that carries a component is always active; a plain GameObject is active only
        // when shown.
        made.SetActive(show || type != typeof(GameObject));
        return type == typeof(GameObject) ? made : made.AddComponent(type);
    }
}
