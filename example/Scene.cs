// The host's part: builds the objects of the GamePlay scene as Unity would load them, wired to
// GamePlayScript and the game's other scripts. Placeholder objects, no art.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Arrays not named in counts get 5 entries, one per item. Objects named in startsOff begin
/// switched off. The scripts cache lives across calls and is emptied at the start of each Build.
/// </summary>
public static class Scene
{
    // Array lengths other than the 5 items of each kind.
    static readonly Dictionary<string, int> counts = new()
    {
        ["LevelsObject"] = 10, ["Level_Cars"] = 10, ["ItemSelectionPanel"] = 10, ["changingtyre"] = 4,
        ["changingRim"] = 4, ["changingRimColour"] = 4, ["insTyres"] = 4, ["configtyres"] = 4, ["wheelCollider"] = 4
    };

    // Objects the scene keeps off until the game shows them.
    static readonly string[] startsOff = ("LevelsObject levelCollider ItemSelectionPanel tyres Rim Tools wrench screwdriver " +
        "tireKey oil paintGun buyDialogue notEnoughtMoneyDialogue rewardButton rewardDialogueObject carSwitchButton " +
        "robotSwitchButton workButton workDailoug_Box Levelobjective_ForDrive Levelobjective_ForMachanic machine_puncher_tyre " +
        "Puncher_repair_tyre repaired_tyre AirCylinder AirCyclinderWork loadingScreen levelComplete_Dialog workBar_UI").Split(' ');

    // One object for each of the scene's scripts, however many fields point at it.
    static readonly Dictionary<Type, Component> scripts = new();

    /// <summary>
    /// Builds a fresh GamePlay object with its mechanic, timer and drivable car, then fills every
    /// other reference through Wire, then places the level cars, wheels, tyres and tools.
    /// Level_Cars has 10 entries and is read at levelNo - 1, so levelNo must be 1 to 10.
    /// </summary>
    public static GamePlayScript Build()
    {
        // scripts is static, so without this a second Build would hand out the previous scene's
        // components again.
        scripts.Clear();
        var game = new GameObject("GamePlay").AddComponent<GamePlayScript>();
        game.machanic = new GameObject("machanic");
        game.machanic.AddComponent<ThirdPersonCharacter>();
        game.MechanicAnimator = game.machanic.AddComponent<Animator>();
        // Registered before wiring, so every MachanicController field that Wire fills gets the
        // mechanic's own component rather than a new object.
        scripts[typeof(MachanicController)] = game.machanic.AddComponent<MachanicController>();
        game.Timer = new GameObject("Timer");
        var countdown = game.Timer.AddComponent<Countdown>();
        game.cofigCar = new GameObject("cofigCar");
        var car = game.cofigCar.AddComponent<RCC_CarControllerV3>();
        // One colour per rim-colour item, index 0 to 4.
        game.RimColour = new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), Color.black, Color.yellow };
        // The GamePlayScript is wired first, so the loading, sound, game-over and mechanic scripts
        // exist before their own fields are filled next.
        Wire(game);
        // A script type that already exists, such as the sound manager, is reused from the cache,
        // so every field of that type across these scripts points at one instance.
        foreach (var script in new object[] { game.loadingScript, game.soundManager_Script, game.gameOverScript, game.machanicController, countdown })
            Wire(script);

        // Each car has 20 body parts, then wheels 0 to 3 at children 20 to 23, each holding its rim.
        var levelCar = game.Level_Cars[GameConstants.levelNo - 1].transform;
        // Each car goes under the level object with the same index, so the level's car hangs under
        // LevelsObject[levelNo - 1].
        for (int c = 0; c < game.Level_Cars.Length; c++)
        {
            var carTransform = game.Level_Cars[c].transform;
            carTransform.SetParent(game.LevelsObject[c].transform);
            // Cars start turned 35 degrees about y. The cutscene test expects the level's car back
            // at zero.
            carTransform.localRotation = Quaternion.Euler(new Vector3(0, 35, 0));
            // For children 20 to 23, the level's car takes the changingRim objects as its rims, so
            // rim work acts on what the car shows. Other cars get plain rims. For example, k = 22
            // makes wheel2, holding changingRim[2].
            for (int k = 0; k < 24; k++)
            {
                var child = new GameObject(k < 20 ? "part" + k : "wheel" + (k - 20)).transform;
                child.SetParent(carTransform);
                if (k >= 20)
                    (carTransform == levelCar ? game.changingRim[k - 20] : new GameObject("rim")).transform.SetParent(child);
            }
        }
        // Four wheel slots: the level car holds the changing tyres and rim colours, and the
        // drivable car holds the config positions, installed tyres and colliders.
        for (int i = 0; i < 4; i++)
        {
            game.changingtyre[i].transform.SetParent(levelCar);
            game.changingRimColour[i].transform.SetParent(levelCar);
            // Three materials per rim. The paint test checks that every one takes the chosen
            // colour.
            game.changingRimColour[i].AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material(), new Material() };
            game.configtyres[i].transform.SetParent(game.cofigCar.transform);
            // x is 0.8 for even i and -0.8 for odd i; z is 1.4 for the front pair 0 and 1 and -1.3
            // for the rear. So i = 3 gives (-0.8, 0.3, -1.3).
            game.configtyres[i].transform.localPosition = new Vector3(i % 2 == 0 ? 0.8f : -0.8f, 0.3f, i < 2 ? 1.4f : -1.3f);
            game.insTyres[i].transform.SetParent(game.cofigCar.transform);
            game.wheelCollider[i].transform.SetParent(game.cofigCar.transform);
            // Each collider starts out showing the installed tyre with the same index, the pairing
            // the switch test checks.
            game.wheelCollider[i].AddComponent<RCC_WheelCollider>().wheelModel = game.insTyres[i].transform;
        }
        // insTyres runs front right, front left, rear right, rear left, matching the configtyres
        // positions above.
        car.FrontRightWheelTransform = game.insTyres[0].transform;
        car.FrontLeftWheelTransform = game.insTyres[1].transform;
        car.RearRightWheelTransform = game.insTyres[2].transform;
        car.RearLeftWheelTransform = game.insTyres[3].transform;
        // Held tyres, rims and tools hang under the mechanic so they move with him.
        foreach (var held in game.tyres.Concat(game.Rim).Concat(game.Tools))
            held.transform.SetParent(game.machanic.transform);
        // One material per tool, which the colour preview tints.
        foreach (var tool in game.Tools)
            tool.AddComponent<MeshRenderer>().materials = new[] { new Material() };
        return game;
    }

    // Fills each empty reference of the script with a new object named after its field.
    static void Wire(object script)
    {
        foreach (var field in script.GetType().GetFields())
        {
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || field.GetValue(script) != null)
                continue;
            if (!field.FieldType.IsArray)
            {
                field.SetValue(script, Make(type, field.Name));
                continue;
            }
            // For example, wheelCollider is named in counts, so it gets 4 entries named
            // wheelCollider[0] to wheelCollider[3]; a field not named there gets 5.
            var array = Array.CreateInstance(type, counts.GetValueOrDefault(field.Name, 5));
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Make(type, field.Name + "[" + i + "]"), i);
            field.SetValue(script, array);
        }
    }

    /// <summary>
    /// GameObjects are made new. Other non-component objects, such as materials or clips, are
    /// created directly. Components get their own GameObject named after the field.
    /// </summary>
    static UnityEngine.Object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
        {
            var made = new GameObject(name);
            // Array entries match by the part before the bracket, so every levelCollider[i] starts
            // off.
            made.SetActive(!startsOff.Contains(name.Split('[')[0]));
            return made;
        }
        if (!typeof(Component).IsAssignableFrom(type))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        if (scripts.TryGetValue(type, out var script))
            return script;
        var component = new GameObject(name).AddComponent(type);
        // Only MonoBehaviour types are cached; any other component type is made anew for each
        // field.
        if (component is MonoBehaviour)
            scripts[type] = component;
        return component;
    }
}
