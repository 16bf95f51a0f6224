/*
 * Garage menu. Each frame, Update re-reads money, the selected car, its four upgrade levels,
 * whether it is bought, and the sound flag from PlayerPrefs, then rebuilds buttons, car image,
 * texts and prices. The button handlers only write PlayerPrefs, so their effects show on the next
 * frame. upgrades_car records which purchase was picked and opens the confirm panel; _buy_ok then
 * charges money and raises the chosen upgrade or marks the car bought. Car selection moves the
 * stored id_car between 0 and 3, which indexes both the car price array and the car images.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu : MonoBehaviour
{
    //--------Деньги--------
    private int money;
    //--------Для покупки джипа-------
    private int[] price_buy_car = {0, 3000, 9000, 12000};
    private int download_game;
    private int buy_car;
    private int sound;
    //--------Наземные средства transport_land--------
    private int id_car;
    private int fuel;
    private int power;
    private int wheel;
    private int spring;

    public int id_upgrades;
    private int[] price_upgrades_car = new int[5];
    //---------Джипы---------
    public Image[] cars;
    //---------Улучшения---------
    public Slider Slider_select_car;
    public Text[] text_price_up_car;
    //--------Кнопки----------
    public Button sound_off;
    public Button sound_on;
    public Button button_play;
    public Button button_buy_car;
    public Image image_download_game;
    public Image panel_buy;
    public Image lock_car;
    //--------Тексты----------
    public Text text_fuel;
    public Text text_power;
    public Text text_Wheel;
    public Text text_Spring;
    public Text Text_price_car;
    public Text text_money;

    private bool buy_ok;

    void Start()
    {
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Universal_SmartBanner, AdmobAd.AdLayout.Top_Centered);

        download_game = PlayerPrefs.GetInt("download_game");
        if(download_game == 1)
        {
            image_download_game.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        money = PlayerPrefs.GetInt("money");
        id_car = PlayerPrefs.GetInt("id_car");
        sound = PlayerPrefs.GetInt("sound");
        fuel = PlayerPrefs.GetInt("fuel" + id_car);
        power = PlayerPrefs.GetInt("power" + id_car);
        wheel = PlayerPrefs.GetInt("wheel" + id_car);
        spring = PlayerPrefs.GetInt("spring" + id_car);
        buy_car = PlayerPrefs.GetInt("buy_car_" + id_car);

        //--------Вкл вык звука--------
        if (sound == 0)
        {
            // A sound flag of 0 shows only sound_on, and any other value shows only sound_off.
            sound_off.gameObject.SetActive(false);
            sound_on.gameObject.SetActive(true);
        }
        else
        {
            sound_off.gameObject.SetActive(true);
            sound_on.gameObject.SetActive(false);
        }

        ///-------Первый стартовый джип-------
        if (id_car == 0 & buy_car == 0)
        {
            // Car 0 is free, so it is marked bought the first time it is selected. Buttons follow
            // on the next frame, because buy_car was read before this write.
            PlayerPrefs.SetInt("buy_car_" + id_car, 1);
        }

        ///-------Показ кнопок play and buy-------
        if (buy_car == 0)
        {
            button_play.gameObject.SetActive(false);
            button_buy_car.gameObject.SetActive(true);

            lock_car.gameObject.SetActive(true);
        }
        else
        {
            button_play.gameObject.SetActive(true);
            button_buy_car.gameObject.SetActive(false);

            lock_car.gameObject.SetActive(false);
        }

        Text_price_car.text = price_buy_car[id_car] + " $";

        for (int a = 0; a < cars.Length; a++)
        {
            cars[a].gameObject.SetActive(false);
        }
        cars[id_car].gameObject.SetActive(true);

        Slider_select_car.value = id_car;

        text_money.text = money + "$";

        text_fuel.text = fuel + "/5";
        text_power.text = power + "/5";
        text_Wheel.text = wheel + "/5";
        text_Spring.text = spring + "/5";

        //------Цены улучшений------
        price_upgrades_car[0] = 100 + (fuel * 50 + id_car * 25);
        // Price grows 50 per level and 25 per car id: car 2 with fuel level 3 costs 100 + 150 + 50
        // = 300.
        price_upgrades_car[1] = 100 + (power * 50 + id_car * 25);
        price_upgrades_car[2] = 100 + (wheel * 50 + id_car * 25);
        price_upgrades_car[3] = 100 + (spring * 50 + id_car * 25);

        text_price_up_car[0].text = price_upgrades_car[0] + "$";
        text_price_up_car[1].text = price_upgrades_car[1] + "$";
        text_price_up_car[2].text = price_upgrades_car[2] + "$";
        text_price_up_car[3].text = price_upgrades_car[3] + "$";
    }

    //--------------Улучшения--------------
    public void upgrades_car(int id_up)
    {
        // Upgrades open the panel only for a bought car. id 4 (buying the car) is always allowed.
        if(buy_car == 1 | id_up == 4)
        {
            id_upgrades = id_up;

            panel_buy.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Relies on money, the upgrade levels and prices from the last Update. Each upgrade is capped
    /// at 5 and needs enough money; on failure nothing changes.
    /// </summary>
    public void _buy_ok()
    {
        switch (id_upgrades)
        {
            case 0: if(money >= price_upgrades_car[id_upgrades] & fuel < 5)
                    {
                        fuel += 1;
                        money -= price_upgrades_car[id_upgrades];
                        PlayerPrefs.SetInt("fuel" + id_car, fuel);

                        PlayerPrefs.SetInt("money", money);
                    }
                    break;

            case 1: if (money >= price_upgrades_car[id_upgrades] & power < 5)
                    {
                        power += 1;
                        money -= price_upgrades_car[id_upgrades];
                        PlayerPrefs.SetInt("power" + id_car, power);

                        PlayerPrefs.SetInt("money", money);
                    }
                    break;

            case 2: if (money >= price_upgrades_car[id_upgrades] & wheel < 5)
                    {
                        wheel += 1;
                        money -= price_upgrades_car[id_upgrades];
                        PlayerPrefs.SetInt("wheel" + id_car, wheel);

                        PlayerPrefs.SetInt("money", money);
                    }
                    break;

            case 3: if (money >= price_upgrades_car[id_upgrades] & spring < 5)
                    {
                        spring += 1;
                        money -= price_upgrades_car[id_upgrades];
                        PlayerPrefs.SetInt("spring" + id_car, spring);

                        PlayerPrefs.SetInt("money", money);
                    }
                    break;

            case 4: if (money >= price_buy_car[id_car])
                    {
                        money -= price_buy_car[id_car];
                        
                        PlayerPrefs.SetInt("buy_car_" + id_car, 1);
                        PlayerPrefs.SetInt("money", money);
                    }
                    break;
        }
    }

    //-----------Выбор джипа---------------
    public void select_car(int id_button)
    {
        // Keeps id_car within 0..3, the range of the car price array.
        if (id_button == 0 & id_car > 0)
        {
            PlayerPrefs.SetInt("id_car", id_car - 1);
        }
        if (id_button == 1 & id_car < 3)
        {
            PlayerPrefs.SetInt("id_car", id_car + 1);
        }
    }

    //-----------Выбор звука---------------
    public void sound_select(int id_button)
    {
        // Button 0 stores 1, and any other button stores 0.
        if (id_button == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
    }

    //---------------Начать игру-----------
    public void game_play()
    {
        Application.LoadLevel("select_level");
    }

    public void button_back()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        Application.LoadLevel("pred_menu");
    }

    //------------ссылка на игру------------
    public void url_game()
    {
        // Stored flag hides the download image at the next Start of this scene.
        PlayerPrefs.SetInt("download_game", 1);
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.samplestudio.racer");
    }
}
