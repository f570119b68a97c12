/*
 * Switches sound on or off in PlayerData, swaps the on and off images, and sends an analytics
 * event for each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggler : Persistent<SoundToggler>
{

    public GameObject on_img;
    public GameObject off_img;



    public void togglesound()
    {
        // Picks the opposite of the stored flag, so each call flips the setting.
        if (PlayerData.Sounds_isOn == true)
        {
            toggle_soundOfF();
        }
        else
        {
            toggle_soundOn();
        }
    }
    public void toggle_soundOn()
    {
        // Either image may be unassigned; the flag and the event are still updated.
        if (on_img != null)
        {
            on_img.SetActive(true);
        }
        if (off_img != null)
        {
            off_img.SetActive(false);
        }

        PlayerData.Sounds_isOn = true;
        GoogleAnalytics.Client.SendEventHit("Home Screen", "Sound", "Sound on", 1);
    }
    public void toggle_soundOfF()
    {
        if (on_img != null)
        {
            on_img.SetActive(false);
        }
        if (off_img != null)
        {
            off_img.SetActive(true);
        }

        PlayerData.Sounds_isOn = false;
        GoogleAnalytics.Client.SendEventHit("Home Screen", "Sound", "Sound Off", 1);
    }
}
