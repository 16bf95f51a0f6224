/*
 * Drives the level select through player commands and checks what it shows, where it puts the
 * player marker, which map it loads and what it saves. Completion flags are written to PlayerPrefs
 * before the screen opens, and the second test reopens the screen after adding one, so each check
 * sees the flags set so far.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelSelectTests : Play
{
    [Fact]
    public void Choosing_an_open_level_saves_it_and_loads_its_map()
    {
        // Group 0 is open from the start, so its level panel shows with no level completed.
        Do("button_play", "wait 1", "game_play", "group_level 0");
        Assert.True(Shown(Find<select_level>().panel_level_selected));
        Do("button_id_level 0");
        Assert.Equal("map_0", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void Groups_open_after_the_last_level_before_them_and_levels_after_the_one_before()
    {
        // With levels 0 to 2 done, level 3, the last of group 0, is still open, so group 1 stays
        // locked and the marker sits on group 0.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("completed_level_" + i, 1);
        }
        Do("button_play", "wait 1", "game_play", "group_level 1");
        select_level select = Find<select_level>();
        Assert.False(Shown(select.panel_level_selected));
        Assert.True(Shown(select.image_locked[0]) && !Shown(select.image_completed_group[0]));
        Assert.Equal(select.Button_level_group[0].transform, select.player_pos.transform.parent);

        PlayerPrefs.SetInt("completed_level_3", 1);
        Do("button 0", "game_play", "group_level 1");
        select = Find<select_level>();
        Assert.True(Shown(select.panel_level_selected));
        Assert.True(Shown(select.image_completed_group[0]) && !Shown(select.image_locked[0]) && Shown(select.image_locked[1]));
        Assert.Equal(select.Button_level_group[1].transform, select.player_pos.transform.parent);
        Assert.Equal(5, select.player_pos.transform.position.y);
        Assert.True(Shown(select.text_name_level[0]) && !Shown(select.Image_locked_level[0]));
        Assert.True(Shown(select.Image_locked_level[1]) && !Shown(select.text_name_level[1]));

        // Level 5 is locked because level 4 is not completed, so the screen stays; level 0 of
        // group 1 saves 1 * 4 + 0 = 4.
        Do("button_id_level 1");
        Assert.Equal("select_level", Application.loadedLevelName);
        Do("button_id_level 0");
        Assert.Equal("map_1", Application.loadedLevelName);
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void An_interstitial_loads_on_every_third_visit()
    {
        Do("button_play", "wait 1", "game_play", "button 0", "game_play");
        Assert.DoesNotContain("Ad: interstitial", log.ToString());
        Do("button 0", "game_play");
        // Single fails on two matches, so the third opening must log exactly one interstitial.
        Assert.Single(Regex.Matches(log.ToString(), "Ad: interstitial"));
    }
}
