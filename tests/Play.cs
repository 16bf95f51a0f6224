using System;
using System.IO;
using UnityEngine;

// Each test starts from empty PlayerPrefs on the title screen and plays through the start's
// scenes and frame loop, as a player would.
public abstract class Play
{
    protected StringWriter log = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        Game.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Command(command);
        }
    }

    protected static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static bool Shown(Component element)
    {
        return element.gameObject.activeInHierarchy;
    }

    // Opens the level through the level select, with every level before it completed.
    protected static GUI_Element Level(int level)
    {
        for (int i = 0; i < level; i++)
        {
            PlayerPrefs.SetInt("completed_level_" + i, 1);
        }
        Do("button_play", "wait 1", "game_play", "group_level " + level / 4, "button_id_level " + level % 4);
        return Find<GUI_Element>();
    }
}
