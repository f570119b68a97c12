/*
 * Plays sound effects through AudioSource components on its own object; each play method does
 * nothing while PlayerData.Sounds_isOn is false. Start fills four of the eight fields by component
 * index, so this object needs at least four AudioSource components.
 */
using UnityEngine;

public class AudioHandler : Persistent<AudioHandler> {

	

    AudioSource arrow;
    AudioSource fruitssplash;
    AudioSource BtnPress;
    AudioSource upgrade_sound;
    AudioSource scoreupdate_sound;
    AudioSource coinsupdate_sound;
    AudioSource highScore_sound;
    AudioSource gameover_sound;

    void Start()
    {
        // The AudioSource components on this object are taken by order: button, arrow, splash,
        // then upgrade.
        BtnPress = gameObject.GetComponents<AudioSource>()[0];
        // GetComponents builds a new array on each call, and the indices follow the order in which
        // the components sit on the object.
        arrow = gameObject.GetComponents<AudioSource>()[1];
        fruitssplash = gameObject.GetComponents<AudioSource>()[2];
        upgrade_sound = gameObject.GetComponents<AudioSource>()[3];
    }

    public void playFruitsSplash(){
        if (PlayerData.Sounds_isOn)
        {
            fruitssplash.Play();
        }
    }

    /// <summary>
    /// The score, coins, high-score and game-over sources are never assigned in Start, so they
    /// rely on other assignment before being played.
    /// </summary>
    public void playhighScore_sound()
    {
        if (PlayerData.Sounds_isOn)
        {
            highScore_sound.Play();
        }
    }

    public void playscoreupdate_sound()
    {
        if (PlayerData.Sounds_isOn)
        {
            scoreupdate_sound.Play();
        }
    }

    public void PlaybtnPressSound()
    {
        if (PlayerData.Sounds_isOn)
        {
            BtnPress.Play();
        }
    }

    public void playupgrade_sound()
    {
        if (PlayerData.Sounds_isOn)
        {
            upgrade_sound.Play();
        }
    }

    public void playarrowSound()
    {
        if (PlayerData.Sounds_isOn)
        {
            arrow.Play();
        }
    }

    public void playcoinsupdate_sound()
    {
        if (PlayerData.Sounds_isOn)
        {
            coinsupdate_sound.Play();
        }
    }

    /// <summary>
    /// Plays the same source as playupgrade_sound.
    /// </summary>
    public void playupgrade_sound1()
    {
        if (PlayerData.Sounds_isOn)
        {
            upgrade_sound.Play();
        }
    }

    public void playGameover_sound()
    {
        if (PlayerData.Sounds_isOn)
        {
            gameover_sound.Play();
        }
    }
}
