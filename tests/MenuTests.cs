/*
 * Plays the title screen and the garage by commands and checks the scenes loaded, the store links
 * written to the captured console log, the texts and shown elements, and the money, cars, upgrade
 * levels and sound setting kept in PlayerPrefs. Quitting and store payment are read from the
 * static Application.quitting and OpenIAB.testStorePays, which outlive a test, so each test that
 * uses one sets it first or puts it back afterwards.
 */
using OnePF;
using UnityEngine;
using Xunit;

// The title screen, the garage, its upgrades, cars and money packs.
public class MenuTests : Play
{
    [Fact]
    public void Title_opens_store_pages_quits_and_plays()
    {
        // Static and shared between tests, so it is cleared before button_exit is checked.
        Application.quitting = false;
        Do("button_more_game", "button_like", "button_exit");
        Assert.Contains("OpenURL http://play.google.com/store/apps/developer?id=SampleStudio", log.ToString());
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.samplestudio.trucks", log.ToString());
        Assert.True(Application.quitting);
        Do("button_play");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void Garage_gives_the_first_car_and_shows_it()
    {
        PlayerPrefs.SetInt("money", 500);
        // The garage grants car 0 on entry, so a new player can play at once.
        Do("button_play", "wait 1");
        menu garage = Find<menu>();
        Assert.Equal(1, PlayerPrefs.GetInt("buy_car_0"));
        Assert.Equal("500$", garage.text_money.text);
        Assert.True(Shown(garage.cars[0]) && !Shown(garage.cars[1]));
        Assert.True(Shown(garage.button_play) && !Shown(garage.button_buy_car) && !Shown(garage.lock_car));
        Assert.Equal("0/5", garage.text_fuel.text);
        // Upgrade 3 of car 0 costs 100$ at level 0.
        Assert.Equal("100$", garage.text_price_up_car[3].text);
        Do("game_play");
        Assert.Equal("select_level", Application.loadedLevelName);
    }

    [Fact]
    public void Car_choice_stays_within_the_four_cars()
    {
        // Going left from car 0 stays at 0, and four steps right stop at 3: 0, 1, 2, 3, 3.
        Do("button_play", "select_car 0");
        Assert.Equal(0, PlayerPrefs.GetInt("id_car"));
        Do("select_car 1", "select_car 1", "select_car 1", "select_car 1");
        menu garage = Find<menu>();
        Assert.Equal(3, PlayerPrefs.GetInt("id_car"));
        Assert.Equal(3, garage.Slider_select_car.value);
        Assert.True(Shown(garage.cars[3]) && !Shown(garage.cars[0]));
        Assert.True(Shown(garage.lock_car) && Shown(garage.button_buy_car) && !Shown(garage.button_play));
        // Car 3 is not owned, so the lock and the buy button replace play; this price text has a
        // space before $, unlike the others.
        Assert.Equal("12000 $", garage.Text_price_car.text);
        Assert.Equal("175$", garage.text_price_up_car[0].text);
    }

    [Fact]
    public void Sound_turns_off_and_on()
    {
        Do("button_play", "wait 1", "sound_select 0");
        menu garage = Find<menu>();
        // The stored sound value is 1 while the sound is off and 0 while it is on.
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(Shown(garage.sound_off) && !Shown(garage.sound_on));
        Do("sound_select 1");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(Shown(garage.sound_on) && !Shown(garage.sound_off));
    }

    [Fact]
    public void Promo_link_hides_the_promo_from_the_next_visit_and_back_goes_to_the_title()
    {
        Do("button_play", "url_game");
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.samplestudio.racer", log.ToString());
        // The promo stays on the visit where its link was opened and is hidden from the next one.
        Assert.True(Shown(Find<menu>().image_download_game));
        Do("button_back");
        Assert.Equal("pred_menu", Application.loadedLevelName);
        Do("button_play");
        Assert.False(Shown(Find<menu>().image_download_game));
    }

    [Fact]
    public void Upgrade_takes_its_price_and_raises_the_level_up_to_5()
    {
        PlayerPrefs.SetInt("money", 10000);
        // Upgrade 1 is power; its first level costs 100, taking the money from 10000 to 9900.
        Do("button_play", "wait 1", "upgrades_car 1", "_buy_ok");
        Assert.Equal(1, PlayerPrefs.GetInt("power0"));
        Assert.Equal(9900, PlayerPrefs.GetInt("money"));
        // Five more presses are one more than the levels left, yet the level ends at 5 and the
        // money at 9000.
        Do("_buy_ok", "_buy_ok", "_buy_ok", "_buy_ok", "_buy_ok");
        Assert.Equal(5, PlayerPrefs.GetInt("power0"));
        Assert.Equal(9000, PlayerPrefs.GetInt("money"));
        Assert.Equal("5/5", Find<menu>().text_power.text);
    }

    [Fact]
    public void Upgrade_is_refused_for_a_car_not_owned_and_without_the_money()
    {
        PlayerPrefs.SetInt("money", 1000);
        // Car 1 is not owned, so the buy panel does not open and its fuel level stays 0.
        Do("button_play", "select_car 1", "upgrades_car 0", "_buy_ok");
        Assert.False(Shown(Find<menu>().panel_buy));
        Assert.Equal(0, PlayerPrefs.GetInt("fuel1"));
        PlayerPrefs.SetInt("money", 50);
        // 50 money is short of the price, so neither the level nor the money changes.
        Do("select_car 0", "upgrades_car 0", "_buy_ok");
        Assert.Equal(0, PlayerPrefs.GetInt("fuel0"));
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void Buying_a_car_takes_its_price_and_makes_it_playable()
    {
        PlayerPrefs.SetInt("money", 5000);
        // Upgrade 4 on a car not owned buys it; car 1 costs 3000.
        Do("button_play", "select_car 1", "upgrades_car 4", "_buy_ok");
        menu garage = Find<menu>();
        Assert.Equal(2000, PlayerPrefs.GetInt("money"));
        Assert.True(Shown(garage.button_play) && !Shown(garage.lock_car));
        Do("game_play");
        Assert.Equal("select_level", Application.loadedLevelName);
    }

    [Fact]
    public void Money_pack_adds_only_what_the_store_is_paid()
    {
        PlayerPrefs.SetInt("money", 100);
        Do("button_play", "buy_money 0");
        Assert.Equal(100, PlayerPrefs.GetInt("money"));
        Assert.Contains("Purchase failed", log.ToString());
        // Reset in finally, so a failing purchase cannot leave the store paying for later tests.
        OpenIAB.testStorePays = true;
        try
        {
            Do("buy_money 2");
        }
        finally
        {
            OpenIAB.testStorePays = false;
        }
        // Pack 2 adds 25000 to the 100 already held.
        Assert.Equal(25100, PlayerPrefs.GetInt("money"));
        Assert.Equal("25100$", Find<menu>().text_money.text);
    }
}
