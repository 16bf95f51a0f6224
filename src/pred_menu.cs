/*
 * Title screen whose buttons load the menu scene, quit the app, or open store pages in the
 * browser.
 */
using UnityEngine;

public class pred_menu : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void button_play()
    {
        Application.LoadLevel("menu");
    }

    public void button_exit()
    {
        Application.Quit();
    }

    public void button_more_game()
    {
        Application.OpenURL("http://play.google.com/store/apps/developer?id=SampleStudio");
    }

    public void button_like()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.samplestudio.trucks");
    }
}
