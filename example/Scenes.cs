// Each scene's objects, set up in code as the scene files would hold them. UI objects are named
// after the field that holds them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The clicks that a scene wires to a button, with the object that must be shown to click it.
    public static Dictionary<string, Component> buttons = new Dictionary<string, Component>();

    /// <summary>
    /// Engine.Step calls this through Engine.setUp after destroying the old scene's objects, then
    /// sends Awake, so the scripts made here wake only after it returns.
    /// </summary>
    public static void SetUp(string scene)
    {
        // Emptied first, since every entry points at an object of the previous scene.
        buttons.Clear();
        if (scene == "pred_menu")
        {
            Script<pred_menu>("pred_menu");
        }
        if (scene == "menu")
        {
            // Sized before Wire, which skips a null array field because its type is an array, not
            // a Component; four slots give cars[0] to cars[3].
            menu garage = Script<menu>("menu");
            garage.cars = new Image[4];
            garage.text_price_up_car = new Text[4];
            Wire(garage);
            // Hidden, so the _buy_ok click is refused until something shows panel_buy.
            garage.panel_buy.gameObject.SetActive(false);
            buttons["_buy_ok"] = garage.panel_buy;
            // Game.Click matches the whole command line, so only exactly upgrades_car 4 is checked
            // against button_buy_car; other arguments go unchecked.
            buttons["upgrades_car 4"] = garage.button_buy_car;
            buttons["game_play"] = garage.button_play;
            buttons["sound_select 0"] = garage.sound_on;
            buttons["sound_select 1"] = garage.sound_off;
            buttons["url_game"] = garage.image_download_game;
            Script<Billing>("Billing");
        }
        if (scene == "select_level")
        {
            select_level select = Script<select_level>("select_level");
            select.Button_level_group = new Button[7];
            select.image_completed_group = new Image[7];
            select.image_locked = new Image[6];
            select.Image_locked_level = new Image[4];
            select.text_name_level = new Text[4];
            Wire(select);
            Hide(select.panel_level_selected);
            Hide(select.image_completed_group);
            Hide(select.image_locked);
            Hide(select.Image_locked_level);
            // Spreads the seven level buttons along x: button 3 sits at x 300.
            for (int i = 0; i < select.Button_level_group.Length; i++)
            {
                select.Button_level_group[i].transform.position = new Vector3(i * 100, 0, 0);
            }
            for (int i = 0; i < select.text_name_level.Length; i++)
            {
                // Under the panel, the four names and locks are inactive while it is hidden, and
                // button_id_level 0 to 3 are refused until it is shown.
                select.text_name_level[i].transform.parent = select.panel_level_selected.transform;
                select.Image_locked_level[i].transform.parent = select.panel_level_selected.transform;
                buttons["button_id_level " + i] = select.panel_level_selected;
            }
        }
        if (scene.StartsWith("map_"))
        {
            Level();
        }
    }

    // Every map scene holds the same objects; GUI_Element picks the level's map child.
    private static void Level()
    {
        GUI_Element gui = Script<GUI_Element>("GUI_Element");
        Wire(gui);
        // Set by hand: Wire fills only Component fields, and these are not components.
        gui.material_wheel = new PhysicsMaterial2D();
        gui.color_level_completed = Color.green;
        gui.color_level_failed = Color.red;
        Hide(gui.finish_box);
        // Under finish_box, these stay inactive while it is hidden.
        foreach (Text text in new Text[] { gui.Text_finish, gui.Text_profit, gui.text_profit_wood, gui.text_profit_metal, gui.text_profit_silver, gui.text_profit_gold })
        {
            text.transform.parent = gui.finish_box;
        }
        // Each inactive map holds starting_point at x 0 and finish_point and Shop at x 100;
        // FindGameObjectWithTag cannot find them until a map is active.
        gui.map = new GameObject[4];
        for (int i = 0; i < gui.map.Length; i++)
        {
            gui.map[i] = new GameObject("map" + i);
            gui.map[i].SetActive(false);
            Point("starting_point", 0, gui.map[i]);
            Point("finish_point", 100, gui.map[i]);
            Point("Shop", 100, gui.map[i]).AddComponent<Collider2D>();
        }
        for (int i = 0; i < 4; i++)
        {
            Car_Control car = Script<Car_Control>("car" + i);
            car.gameObject.tag = "Player";
            car.index_car = i;
            car.car_power = 500 + i * 100;
            car.audioClipSpeed = 5;
            car.spring_wheel = 10;
            car.wheel_forvard_factor = 1;
            car.gameObject.AddComponent<Rigidbody2D>();
            car.gameObject.AddComponent<AudioSource>();
            // The joints sit on the car's own object, so the engine's step drives the car body
            // from the first joint's motor; the wheels have no joint and move only by their own
            // velocity.
            car.Joint_move = new WheelJoint2D[] { car.gameObject.AddComponent<WheelJoint2D>(), car.gameObject.AddComponent<WheelJoint2D>() };
            car.wheel_forvard = new GameObject[] { Point("front_wheel", 1, car.gameObject) };
            car.wheel_back = new GameObject[] { Point("back_wheel", -1, car.gameObject) };
            car.wheel_forvard[0].AddComponent<Rigidbody2D>();
            car.wheel_back[0].AddComponent<Rigidbody2D>();
        }
        spawn_load spawner = Script<spawn_load>("spawn_load");
        spawner.transform.position = new Vector3(-1, 0, 0);
        spawner.load = new GameObject[4];
        string[] kinds = { "wood", "metal", "silver", "gold" };
        Button[] spawns = { gui.button_spawn_box_wood, gui.button_spawn_box_metal, gui.button_spawn_silver, gui.button_spawn_gold };
        for (int i = 0; i < spawner.load.Length; i++)
        {
            // spawn 2, for example, needs button_spawn_silver shown and uses load[2], named
            // silver.
            buttons["spawn " + i] = spawns[i];
            // A prefab: not in the scene until copied.
            spawner.load[i] = new GameObject(kinds[i]);
            spawner.load[i].AddComponent<load>();
            spawner.load[i].AddComponent<Rigidbody2D>();
            // Out of the scene list, a prefab is skipped by finds, broadcasts and Show;
            // Instantiate's copy, e.g. silver(Clone), joins the list.
            Engine.objects.Remove(spawner.load[i]);
        }
        // Game.Drop sends this object as what dropped cargo hits.
        new GameObject("terrain").tag = "Terrain";
    }

    private static T Script<T>(string name) where T : MonoBehaviour
    {
        return new GameObject(name).AddComponent<T>();
    }

    // An object tagged with its name, at x under the parent.
    private static GameObject Point(string name, float x, GameObject parent)
    {
        GameObject point = new GameObject(name);
        point.tag = name;
        point.transform.position = new Vector3(x, 0, 0);
        point.transform.parent = parent.transform;
        return point;
    }

    private static void Hide(params Component[] elements)
    {
        foreach (Component element in elements)
        {
            element.gameObject.SetActive(false);
        }
    }

    // Gives each empty UI field, and each empty slot of a UI array, an object named after it.
    private static void Wire(MonoBehaviour script)
    {
        // Only public fields are seen. A non-array field gets a new object even when already set,
        // and each slot of a sized array is replaced; field Text_finish becomes object
        // Text_finish, the name Game.Show prints.
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            Array slots = field.GetValue(script) as Array;
            Type type = slots != null ? field.FieldType.GetElementType() : field.FieldType;
            if (!type.IsSubclassOf(typeof(Component)))
            {
                continue;
            }
            if (slots == null)
            {
                field.SetValue(script, new GameObject(field.Name).AddComponent(type));
            }
            for (int i = 0; slots != null && i < slots.Length; i++)
            {
                slots.SetValue(new GameObject(field.Name + "[" + i + "]").AddComponent(type), i);
            }
        }
    }
}
