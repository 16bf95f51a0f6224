/*
 * Each test opens a level through the helper that completes every earlier level, then acts with
 * spawn, drive, reverse, touch, drop and pause commands. It reads the static fuel, load and speed
 * values, the GUI texts and PlayerPrefs. PlayerPrefs start empty, so every amount of money and
 * every record asserted is earned inside the test.
 */
using System;
using UnityEngine;
using Xunit;

// A level: its set-up, the cargo, driving, the end of a run and the pause menu.
public class LevelTests : Play
{
    [Fact]
    public void Level_setup_takes_the_map_the_cars_fuel_and_grip_the_cargo_and_no_record()
    {
        // Car 2 must be both chosen and owned; its fuel level 3 gives 190 fuel, and its grip level
        // 5 gives friction 0.8 on level 2.
        PlayerPrefs.SetInt("id_car", 2);
        PlayerPrefs.SetInt("buy_car_2", 1);
        PlayerPrefs.SetInt("fuel2", 3);
        PlayerPrefs.SetInt("wheel2", 5);
        GUI_Element gui = Level(2);
        Assert.True(gui.map[2].activeSelf && !gui.map[0].activeSelf);
        Assert.Equal(2, Find<Car_Control>().index_car);
        Assert.Equal(190, GUI_Element.fuel);
        Assert.Equal(0.8, gui.material_wheel.friction, 3);
        Assert.Equal("1", gui.text_box_sum.text);
        Assert.Equal("1", gui.text_box_metal_sum.text);
        Assert.False(Shown(gui.button_spawn_silver));
        // No record_time_race2 is saved, so the record shows as --:--.
        Assert.EndsWith("Record: --:--", gui.text_time_race.text);
    }

    [Fact]
    public void Levels_12_to_15_have_less_grip()
    {
        PlayerPrefs.SetInt("wheel0", 5);
        // Level 13 is group 3, button 1; it loads map_3 with map[1] active, and grip level 5 gives
        // only 0.3 here against 0.8 on level 2.
        GUI_Element gui = Level(13);
        Assert.Equal("map_3", Application.loadedLevelName);
        Assert.True(gui.map[1].activeSelf);
        Assert.Equal(0.3, gui.material_wheel.friction, 3);
    }

    [Fact]
    public void Each_spawn_loads_one_of_its_kind_until_none_is_left()
    {
        GUI_Element gui = Level(1);
        Do("spawn 0");
        Assert.Equal(1, GUI_Element.load);
        Assert.Equal("1", gui.text_box_sum.text);
        Assert.True(Shown(gui.button_spawn_box_wood));
        // The third spawn finds nothing left: load stays at 2, only two load objects exist and the
        // wooden box button is hidden.
        Do("spawn 0", "spawn 0");
        Assert.Equal(2, GUI_Element.load);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<load>().Length);
        Assert.False(Shown(gui.button_spawn_box_wood));
    }

    [Fact]
    public void The_up_key_drives_forward_up_to_the_cars_power_using_fuel_only_while_driving()
    {
        GUI_Element gui = Level(0);
        Do("spawn 0", "drive 100");
        Car_Control car = Find<Car_Control>();
        Assert.True(car.transform.position.x > 10);
        // Fuel falls from 100 to 96 while driving and stays there through the wait, so standing
        // still uses none.
        Assert.Equal(96, GUI_Element.fuel, 2);
        // The top speed is 500 degrees in radians, about 8.727, so the gauge angle is about 135 -
        // 52.36 = 82.64 and the engine pitch about 1.745.
        Assert.Equal(500 * Math.PI / 180, Car_Control.speed, 3);
        Do("wait 10");
        Assert.Equal(96, GUI_Element.fuel, 2);
        Assert.Equal(0.96, gui.fuel_bar.fillAmount, 3);
        Assert.Equal(135 - Car_Control.speed * 6, gui.arrow.transform.rotation.eulerAngles.z, 3);
        Assert.Equal(Car_Control.speed / 5, car.audio.pitch, 3);
        // The distance slider shows the rounded x over 100, so x = 523 reads as 5.23.
        Assert.Equal(Mathf.RoundToInt(car.transform.position.x) / 100f, gui.Slider_dist.value, 1);
    }

    [Fact]
    public void The_down_key_and_the_bottom_corners_steer_and_elsewhere_does_nothing()
    {
        Level(0);
        // A touch at 400, 300 moves nothing and burns no fuel.
        Do("touch 400 300 20");
        Assert.Equal(0, Find<Car_Control>().transform.position.x);
        Assert.Equal(100, GUI_Element.fuel);
        Do("touch 790 50 20");
        Assert.True(Find<Car_Control>().rigidbody2D.velocity.x > 0);
        // Restarting with button_pause 3 before each input makes every direction start from rest.
        Do("button_pause 3", "touch 10 50 20");
        Assert.True(Find<Car_Control>().rigidbody2D.velocity.x < 0);
        Do("button_pause 3", "reverse 20");
        Assert.True(Find<Car_Control>().rigidbody2D.velocity.x < 0);
    }

    [Fact]
    public void The_shop_completes_the_level_pays_once_and_keeps_the_better_record()
    {
        GUI_Element gui = Level(0);
        Do("spawn 0", "drive 700");
        Assert.Equal("Level completed", gui.Text_finish.text);
        Assert.Equal(gui.color_level_completed, gui.Text_finish.color);
        Assert.True(Shown(gui.finish_box));
        Assert.Equal(1, PlayerPrefs.GetInt("completed_level_0"));
        // Integer division makes the pay 50 + 33 = 83.
        Assert.Equal(50 + 100 / 3, PlayerPrefs.GetInt("money"));
        float record = PlayerPrefs.GetFloat("record_time_race0");
        Assert.InRange(record, 10, 15);

        // Dropping the cargo after the finish neither changes the result nor pays again.
        Do("drop", "wait 10");
        Assert.Equal("Level completed", gui.Text_finish.text);
        Assert.Equal(83, PlayerPrefs.GetInt("money"));

        // Waiting 100 before the second run makes it slower, so it pays another 83 but keeps the
        // first record.
        Do("button_pause 3", "wait 100", "spawn 0", "drive 700");
        gui = Find<GUI_Element>();
        Assert.Equal("Level completed", gui.Text_finish.text);
        Assert.Equal(166, PlayerPrefs.GetInt("money"));
        Assert.Equal(record, PlayerPrefs.GetFloat("record_time_race0"));
        Assert.EndsWith("Record: " + record + " sec.", gui.text_time_race.text);
    }

    [Fact]
    public void Cargo_lost_and_no_fuel_pay_a_sixth_of_the_distance()
    {
        GUI_Element gui = Level(0);
        Do("spawn 0", "drive 100", "drop");
        // SendMessage runs the cargo's trigger handler with the collider tagged Shop, without
        // moving the cargo there.
        Find<load>().gameObject.SendMessage("OnTriggerEnter2D", GameObject.FindGameObjectWithTag("Shop").GetComponent<Collider2D>());
        Do("drive 300");
        Assert.Equal("Cargo lost", gui.Text_finish.text);
        Assert.Equal("0", gui.text_load.text);
        Assert.Equal(gui.color_level_failed, gui.Text_finish.color);
        // Pay is the rounded distance over 6 by integer division, so x = 600 pays 100, and the
        // level stays incomplete.
        int money = Mathf.RoundToInt(Find<Car_Control>().transform.position.x) / 6;
        Assert.Equal(money, PlayerPrefs.GetInt("money"));
        Assert.Equal(0, PlayerPrefs.GetInt("completed_level_0"));

        // Reversing 2600 from a restart runs the fuel out to the left, so the distance comes from
        // -x and its pay is added to the earlier amount.
        Do("button_pause 3", "spawn 0", "reverse 2600");
        gui = Find<GUI_Element>();
        Assert.Equal("No fuel", gui.Text_finish.text);
        Assert.Equal(money + Mathf.RoundToInt(-Find<Car_Control>().transform.position.x) / 6, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void Driving_off_without_all_the_cargo_loses_it()
    {
        GUI_Element gui = Level(1);
        // Level 1 needs two spawns, so driving off with one counts as cargo lost.
        Do("spawn 0", "drive 300");
        Assert.Equal("Cargo lost", gui.Text_finish.text);
    }

    [Fact]
    public void Pause_stops_the_timer_resume_starts_it_restart_reloads_and_menu_leaves()
    {
        GUI_Element gui = Level(5);
        // button_pause 0 pauses, 1 resumes, 3 restarts the same map and 4 goes to the menu.
        Do("wait 10", "button_pause 0");
        string paused = gui.text_time_race.text;
        Do("wait 10");
        Assert.Equal(paused, gui.text_time_race.text);
        Do("button_pause 1", "wait 10");
        Assert.NotEqual(paused, gui.text_time_race.text);

        Do("button_pause 0", "button_pause 3");
        Assert.Equal("map_1", Application.loadedLevelName);
        Assert.NotSame(gui, Find<GUI_Element>());
        Assert.StartsWith("Time: 0 sec.", Find<GUI_Element>().text_time_race.text);
        Do("button_pause 0", "button_pause 4");
        Assert.Equal("menu", Application.loadedLevelName);
        // Leaving from a paused game must still restore normal time.
        Assert.Equal(1, Time.timeScale);
    }
}
