/*
 * Runs one delivery level. Start reads the chosen car and level from PlayerPrefs, shows the
 * matching map, and sets wheel friction, fuel and the cargo counts. FixedUpdate then refreshes the
 * HUD each physics step and decides whether the run has ended. State is shared with other classes
 * through static fields: load is the cargo count aboard, which load objects lower when they fall
 * or reach a shop; fuel feeds the bar and the out-of-fuel check; doings holds the outcome code.
 * Once finish is set, the payout is computed once and saved, and the finish panel is shown.
 * button_pause handles pause, restart and menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Element : MonoBehaviour {

    public PhysicsMaterial2D material_wheel;

    public RectTransform finish_box;
    public Button button_spawn_box_wood;
    public Button button_spawn_box_metal;
    public Button button_spawn_silver;
    public Button button_spawn_gold;
    public Image Image_click;
    public Image arrow;
    public Image fuel_bar;
    public Slider Slider_dist;
    public Text text_time_race;
    public Text text_box_sum;
    public Text text_box_metal_sum;
    public Text text_silver;
    public Text text_gold;
    public Text text_profit_wood;
    public Text text_profit_metal;
    public Text text_profit_silver;
    public Text text_profit_gold;
    public Text Text_finish;
    public Text Text_profit;
    public Text text_money;
    public Text text_load;

    public Color color_level_completed;
    public Color color_level_failed;

    /// <summary>
    /// Outcome code: 0 while running. FixedUpdate sets 1 (no fuel) or 2 (cargo lost) and treats 3
    /// as completion.
    /// </summary>
    public static int doings;
    /// <summary>
    /// Cargo pieces aboard. Each load object lowers it by one.
    /// </summary>
    public static int load;
    public static float fuel;

    /// <summary>
    /// Makes the payout run only once, since FixedUpdate keeps running after finish is set.
    /// </summary>
    private bool calc;
    public int box_wood_sum;
    public int box_metal_sum;
    public int silver_sum;
    public int gold_sum;
    private int level;
    private int level_load;
    private int fuel_up;
    private int wheel;
    /// <summary>
    /// Cargo still to be placed, by type: 0 wood, 1 metal, 2 silver, 3 gold. Start copies it from
    /// the level table, and the spawn buttons hide when a slot reaches zero.
    /// </summary>
    public static int[] type_load = new int[5];

    private int money_dist;

    private int id_car;
    private int money = 0;

    private int length_track;
    private int dist;
    private float time_race;
    private float record_time_race;
    private float thisAngle;

    private bool finish;

    private GameObject finish_point;
    private GameObject starting_point;
    private GameObject car_player;

    private Vector2 pos1;
    private Vector2 pos2;

    private float fuel_max;

    public GameObject[] map;

    void Start () {
        AdmobAd.Instance().HideBannerAd();
        id_car = PlayerPrefs.GetInt("id_car");
        fuel_up = PlayerPrefs.GetInt("fuel" + id_car);
        wheel = PlayerPrefs.GetInt("wheel" + id_car);

        level = PlayerPrefs.GetInt("level");

        if (Image_click && level > 0)
        {
            Image_click.gameObject.SetActive(false);
        }

        // The map index is the level's position within its group of four, so level 9 activates
        // map[1]. Levels of 28 or more activate none. This must run before the tag lookups below,
        // because FindGameObjectWithTag only finds active objects.
        if(level < 4)
        {
            map[level].SetActive(true);
        }
        if(level > 3 & level < 8)
        {
            map[level - 4].SetActive(true);
        }
        if (level > 7 & level < 12)
        {
            map[level - 8].SetActive(true);
        }
        if (level > 11 & level < 16)
        {
            map[level - 12].SetActive(true);
        }
        if (level > 15 & level < 20)
        {
            map[level - 16].SetActive(true);
        }
        if (level > 19 & level < 24)
        {
            map[level - 20].SetActive(true);
        }
        if (level > 23 & level < 28)
        {
            map[level - 24].SetActive(true);
        }

        if (!finish_point)
        {
            finish_point = GameObject.FindGameObjectWithTag("finish_point");
        }
        if (!starting_point)
        {
            starting_point = GameObject.FindGameObjectWithTag("starting_point");
        }

        // Fixed start point that every later distance is measured from.
        pos1 = new Vector2(starting_point.transform.position.x, starting_point.transform.position.y);

        // Each wheel upgrade adds 0.1 friction to the shared material, so wheel 2 gives 0.5.
        material_wheel.friction = 0.3f + wheel * 0.1f;

        // With car 2 and three fuel upgrades: 100 + 60 + 30 = 190, which also becomes the bar's
        // full value.
        fuel = 100 + id_car * 30 + fuel_up * 10;
        fuel_max = fuel;

        load = 0;

        doings = 0;
        finish = false;

        // Straight-line start-to-finish distance, rounded. It is the slider's denominator.
        length_track = Mathf.RoundToInt(Vector3.Distance(starting_point.transform.position, finish_point.transform.position));

        // Overrides the friction set above for levels 12–15, so wheel 2 gives 0.05 + 0.1 = 0.15.
        if (level > 11 & level < 16)
        {
            material_wheel.friction = 0.05f + wheel * 0.05f;
        }

        //             ____map_0____
        switch (level)
        {
            // Cargo per level: wood, metal, silver and gold counts. Level numbers match the map
            // groups used for activation above.
            case 0: box_wood_sum = 1; box_metal_sum = 0; silver_sum = 0; gold_sum = 0; break;
            case 1: box_wood_sum = 2; box_metal_sum = 0; silver_sum = 0; gold_sum = 0; break;
            case 2: box_wood_sum = 1; box_metal_sum = 1; silver_sum = 0; gold_sum = 0; break;
            case 3: box_wood_sum = 2; box_metal_sum = 1; silver_sum = 0; gold_sum = 0; break;
            //             ____map_1____
            case 4: box_wood_sum = 3; box_metal_sum = 0; silver_sum = 0; gold_sum = 0; break;
            case 5: box_wood_sum = 1; box_metal_sum = 2; silver_sum = 0; gold_sum = 0; break;
            case 6: box_wood_sum = 0; box_metal_sum = 3; silver_sum = 0; gold_sum = 0; break;
            case 7: box_wood_sum = 2; box_metal_sum = 2; silver_sum = 0; gold_sum = 0; break;
            //             ____map_2____
            case 8: box_wood_sum = 0; box_metal_sum = 0; silver_sum = 1; gold_sum = 0; break;
            case 9: box_wood_sum = 2; box_metal_sum = 0; silver_sum = 1; gold_sum = 0; break;
            case 10: box_wood_sum = 1; box_metal_sum = 1; silver_sum = 1; gold_sum = 0; break;
            case 11: box_wood_sum = 0; box_metal_sum = 2; silver_sum = 1; gold_sum = 0; break;
            //             ____map_3____
            case 12: box_wood_sum = 1; box_metal_sum = 0; silver_sum = 2; gold_sum = 0; break;
            case 13: box_wood_sum = 0; box_metal_sum = 1; silver_sum = 2; gold_sum = 0; break;
            case 14: box_wood_sum = 0; box_metal_sum = 2; silver_sum = 1; gold_sum = 0; break;
            case 15: box_wood_sum = 0; box_metal_sum = 0; silver_sum = 3; gold_sum = 0; break;
            //             ____map_4____
            case 16: box_wood_sum = 1; box_metal_sum = 1; silver_sum = 1; gold_sum = 0; break;
            case 17: box_wood_sum = 0; box_metal_sum = 1; silver_sum = 2; gold_sum = 0; break;
            case 18: box_wood_sum = 2; box_metal_sum = 0; silver_sum = 0; gold_sum = 1; break;
            case 19: box_wood_sum = 1; box_metal_sum = 1; silver_sum = 0; gold_sum = 1; break;
            //             ____map_5____
            case 20: box_wood_sum = 0; box_metal_sum = 2; silver_sum = 0; gold_sum = 1; break;
            case 21: box_wood_sum = 0; box_metal_sum = 1; silver_sum = 1; gold_sum = 1; break;
            case 22: box_wood_sum = 1; box_metal_sum = 0; silver_sum = 2; gold_sum = 1; break;
            case 23: box_wood_sum = 1; box_metal_sum = 1; silver_sum = 1; gold_sum = 1; break;
            //             ____map_6____
            case 24: box_wood_sum = 2; box_metal_sum = 1; silver_sum = 2; gold_sum = 0; break;
            case 25: box_wood_sum = 2; box_metal_sum = 1; silver_sum = 1; gold_sum = 1; break;
            case 26: box_wood_sum = 0; box_metal_sum = 2; silver_sum = 2; gold_sum = 1; break;
            case 27: box_wood_sum = 0; box_metal_sum = 0; silver_sum = 0; gold_sum = 5; break;
        }

        time_race = 0;

        record_time_race = PlayerPrefs.GetFloat("record_time_race" + level);

        // A stored 0 means there is no record yet. It is replaced by the sentinel 1000, which the
        // HUD shows as "--:--" and any finishing time beats.
        if(record_time_race == 0)
        {
            PlayerPrefs.SetFloat("record_time_race" + level, 1000);

            record_time_race = PlayerPrefs.GetFloat("record_time_race" + level);
        }
        
        // Must follow the switch so the shared counts reflect this level's cargo.
        type_load[0] = box_wood_sum;
        type_load[1] = box_metal_sum;
        type_load[2] = silver_sum;
        type_load[3] = gold_sum;
    }

    void FixedUpdate () {
        // Money is re-read every step, so the additions below build on the stored total, not on a
        // stale copy.
        money = PlayerPrefs.GetInt("money");

        if (!finish)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the timer advances per
            // physics step and stops once the run finishes.
            time_race += Time.deltaTime;
        }
        if (record_time_race == 1000)
        {
            text_time_race.text = "Time: " + Mathf.Round(time_race * 10f) / 10f  + " sec. | Record: " + "--:--";
        }
        else
        {
            text_time_race.text = "Time: " + Mathf.Round(time_race * 10f) / 10f + " sec. | Record: " + record_time_race + " sec.";
        }
        
        if (!car_player)
        {
            car_player = GameObject.FindGameObjectWithTag("Player");
        }

        // Uses dist from the previous step, because dist is recomputed further down. The 1f forces
        // float division.
        Slider_dist.value = dist * 1f / length_track;

        // Maps speed to a needle angle: speed 0 gives -135, so the needle is rotated +135 degrees,
        // and speed 45 gives +135.
        thisAngle = Car_Control.speed * 6 - 135;
        arrow.transform.rotation = Quaternion.Euler(0, 0, -thisAngle);

        // level_load rises by at most one per step until it reaches load, so it holds the highest
        // load seen. Once load falls below it, the check below fails the run.
        if(load > level_load)
        {
            level_load += 1;
        }

        // Within 30 units of the start, loading is still allowed; each spawn button hides when its
        // count is zero.
        if (dist < 30)
        {
            if (type_load[0] == 0)
            {
                button_spawn_box_wood.gameObject.SetActive(false);
            }
            if (type_load[1] == 0)
            {
                button_spawn_box_metal.gameObject.SetActive(false);
            }
            if (type_load[2] == 0)
            {
                button_spawn_silver.gameObject.SetActive(false);
            }
            if (type_load[3] == 0)
            {
                button_spawn_gold.gameObject.SetActive(false);
            }
        }
        else
        {
            // Past 30 units, the run fails as cargo lost if any type still has pieces left, or if
            // load has fallen below its tracked peak.
            for (int a = 0; a < type_load.Length; a++)
            {
                if (type_load[a] > 0 & !finish | level_load > load & !finish)
                {
                    doings = 2;
                    finish = true;
                }
            }
        }

        text_load.text = "" + load;
        text_money.text = money + "";
        text_box_sum.text = "" + type_load[0];
        text_box_metal_sum.text = "" + type_load[1];
        text_silver.text = "" + type_load[2];
        text_gold.text = "" + type_load[3];

        fuel_bar.fillAmount = fuel / fuel_max;

        if (car_player)
        {
            pos2 = new Vector2(car_player.transform.position.x, car_player.transform.position.y);
            // Straight-line distance from the start in whole units, not distance along the track.
            dist = Mathf.RoundToInt(Vector2.Distance(pos1, pos2));
        }

        if (fuel <= 0 & !finish)
        {
            doings = 1;
            finish = true;
        }
        // Every piece is gone after leaving the loading zone.
        if(load == 0 & dist > 30 & !finish)
        {
            doings = 2;
            finish = true;
        }

        // Completion is taken from doings only while the run is still open, and the level is
        // marked completed under a per-level key.
        if (doings == 3 & !finish)
        {
            PlayerPrefs.SetInt("completed_level_" + level, 1);
            finish = true;
        }

        if (finish)
        {
            // Runs on every step after finishing, so the label follows doings.
            switch (doings)
            {
                case 1: Text_finish.color = color_level_failed; Text_finish.text = "No fuel";
                    break;
                case 2: Text_finish.color = color_level_failed; Text_finish.text = "Cargo lost";
                    break;
                case 3: Text_finish.color = color_level_completed; Text_finish.text = "Level completed";
                    break;
            }

            // On completion each piece pays by type: wood 50, metal 75, silver 100, gold 125.
            // Level 23 (one of each) pays 350. Failures show zero cargo profit.
            if (!calc)
            {
                if (doings == 3)
                {
                    text_profit_wood.text = "+" + box_wood_sum * 50 + "$";
                    text_profit_metal.text = "+" + box_metal_sum * 75 + "$";
                    text_profit_silver.text = "+" + silver_sum * 100 + "$";
                    text_profit_gold.text = "+" + gold_sum * 125 + "$";

                    money += box_wood_sum * 50 + box_metal_sum * 75 + silver_sum * 100 + gold_sum * 125;
                    PlayerPrefs.SetInt("money", money);
                }
                else
                {
                    text_profit_wood.text = "+ 0 $";
                    text_profit_metal.text = "+ 0 $";
                    text_profit_silver.text = "+ 0 $";
                    text_profit_gold.text = "+ 0 $";
                }
                // Distance bonus uses integer division: dist 95 pays 15 on a failure, or 31 on
                // completion.
                if (doings == 1)
                {
                    money_dist = dist / 6;
                }
                if (doings == 2)
                {
                    money_dist = dist / 6;
                }
                if (doings == 3)
                {
                    money_dist = dist / 3;
                }

                money += money_dist;
                PlayerPrefs.SetInt("money", money);

                // Only completed runs can set a record, which is saved rounded to 0.1 s like the
                // HUD time.
                if (time_race < record_time_race & doings == 3)
                {
                    PlayerPrefs.SetFloat("record_time_race" + level, Mathf.Round(time_race * 10f) / 10f);
                }

                calc = true;
            }

            // money_dist keeps its value, so this label stays correct on later steps when calc
            // skips the payout.
            Text_profit.text = "Distance: +" + money_dist + "$";

            finish_box.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// id 0 pauses, 1 resumes, 2 opens a store page, 3 restarts the current map, 4 returns to the
    /// menu.
    /// </summary>
    public void button_pause(int id_button)
    {
        if(id_button == 0)
        {
            Time.timeScale = 0;
        }
        if (id_button == 1)
        {
            Time.timeScale = 1;
        }
        if (id_button == 2)
        {
            Application.OpenURL("http://play.google.com/store/apps/developer?id=SampleStudio");
        }
        if (id_button == 3)
        {
            AdmobAd.Instance().LoadInterstitialAd(false);
            // Time scale persists across scene loads, so it is reset here. Otherwise a restart
            // from pause would stay frozen.
            Time.timeScale = 1;

            // Chooses the scene for the level's group of four, as in Start: level 13 loads map_3.
            if (level < 4)
            {
                Application.LoadLevel("map_0");
            }
            if (level > 3 & level < 8)
            {
                Application.LoadLevel("map_1");
            }
            if (level > 7 & level < 12)
            {
                Application.LoadLevel("map_2");
            }
            if (level > 11 & level < 16)
            {
                Application.LoadLevel("map_3");
            }
            if (level > 15 & level < 20)
            {
                Application.LoadLevel("map_4");
            }
            if (level > 19 & level < 24)
            {
                Application.LoadLevel("map_5");
            }
            if (level > 23 & level < 28)
            {
                Application.LoadLevel("map_6");
            }
        }
        if (id_button == 4)
        {
            Time.timeScale = 1;
            // The time scale reset just above keeps a pause from carrying into the menu.
            Application.LoadLevel("menu");
        }
    }
}
