// The start: plays the engine's part for the scripts in src/. It sets up each scene, runs the frame
// loop, and takes the player's clicks and keys as lines on standard input.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    private static HashSet<GameObject> dropped = new HashSet<GameObject>();
    private static HashSet<GameObject> entered = new HashSet<GameObject>();

    public static void Main()
    {
        Start();
        Console.Write(Show());
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.Write(Show());
        }
    }

    // Sets up the title screen.
    public static void Start()
    {
        Engine.setUp = Scenes.SetUp;
        Engine.afterPhysics = Physics;
        Time.timeScale = 1;
        Application.LoadLevel("pred_menu");
        Engine.Step();
    }

    // One player's command, then the steps it takes.
    public static void Command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
        {
            return;
        }
        switch (word[0])
        {
            case "drive":
                Hold(1, int.Parse(word[1]));
                break;
            case "reverse":
                Hold(-1, int.Parse(word[1]));
                break;
            case "wait":
                Hold(0, int.Parse(word[1]));
                break;
            case "touch":
                Input.touches = new Touch[] { new Touch { position = new Vector2(float.Parse(word[1]), float.Parse(word[2])) } };
                Hold(0, int.Parse(word[3]));
                Input.touches = new Touch[0];
                break;
            case "drop":
                Drop();
                Engine.Step();
                break;
            default:
                Click(word[0], string.Join(" ", word), word.Length > 1 ? int.Parse(word[1]) : 0);
                Engine.Step();
                break;
        }
    }

    // The scene's name, then each active UI element.
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + "\n");
        foreach (GameObject go in Engine.objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            Slider slider = go.GetComponent<Slider>();
            Image image = go.GetComponent<Image>();
            if (text)
            {
                screen.AppendLine(go.name + ": " + text.text);
            }
            if (slider)
            {
                screen.AppendLine(go.name + ": " + Math.Round(slider.value, 2));
            }
            if (image)
            {
                float angle = go.transform.rotation.eulerAngles.z;
                screen.AppendLine(go.name + (image.fillAmount < 1 ? " fill " + Math.Round(image.fillAmount, 2) : "") + (angle != 0 ? " angle " + Math.Round(angle) : ""));
            }
            if (go.GetComponent<Button>())
            {
                screen.AppendLine(go.name);
            }
        }
        return screen.ToString();
    }

    // A click on the button wired to that public method of a script in the scene.
    private static void Click(string method, string click, int argument)
    {
        Component button;
        if (Scenes.buttons.TryGetValue(click, out button) && !button.gameObject.activeInHierarchy)
        {
            Console.WriteLine("The button for " + click + " is hidden");
            return;
        }
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo handler = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (handler != null)
            {
                handler.Invoke(script, handler.GetParameters().Length == 0 ? null : new object[] { argument });
                return;
            }
        }
        Console.WriteLine("No button here calls " + method);
    }

    // The key held for the given steps.
    private static void Hold(float vertical, int steps)
    {
        Input.vertical = vertical;
        for (int i = 0; i < steps; i++)
        {
            Engine.Step();
        }
        Input.vertical = 0;
    }

    // The oldest cargo item still on the truck falls onto the terrain.
    private static void Drop()
    {
        foreach (load cargo in UnityEngine.Object.FindObjectsOfType<load>())
        {
            if (dropped.Add(cargo.gameObject))
            {
                cargo.rigidbody2D.velocity = new Vector2(0, 0);
                cargo.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.FindGameObjectWithTag("Terrain") });
                return;
            }
        }
    }

    // The cargo on the truck takes the car's velocity; the car and the cargo enter the shop's
    // trigger once they reach its x.
    private static void Physics()
    {
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        GameObject shop = GameObject.FindGameObjectWithTag("Shop");
        if (!car || !shop)
        {
            return;
        }
        foreach (load cargo in UnityEngine.Object.FindObjectsOfType<load>())
        {
            if (!dropped.Contains(cargo.gameObject))
            {
                cargo.rigidbody2D.velocity = car.rigidbody2D.velocity;
                Enter(cargo.gameObject, shop);
            }
        }
        Enter(car, shop);
    }

    private static void Enter(GameObject body, GameObject shop)
    {
        if (body.transform.position.x >= shop.transform.position.x && entered.Add(body))
        {
            body.SendMessage("OnTriggerEnter2D", shop.GetComponent<Collider2D>());
        }
    }
}
