using UnityEngine;

/// <summary>
/// The laser power-up: its object, whose beam a linerenderer draws, shows for
/// PlayerData.laser_duration seconds. While it is on, no power-up fruit is made.
/// </summary>
public class Laser : Persistent<Laser>
{
    public void turnOnLaser()
    {
        CancelInvoke("turnOffLaser");
        gameObject.SetActive(true);
        GameData.isLaserEffectOn = true;
        Invoke("turnOffLaser", PlayerData.laser_duration);
    }

    public void turnOffLaser()
    {
        gameObject.SetActive(false);
        GameData.isLaserEffectOn = false;
        Persistent<ObjectClassPool>.Instance.laserModeIsOnScreen = false;
    }
}
