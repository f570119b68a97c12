using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Schedules one delayed power-up spawn and drops it if spawn conditions fail when the timer fires.
/// </summary>
public class PowerupsAndPumpkinMaker : MonoBehaviour
{
    int fruitindex;
    public PowerupsAndPumpkinMaker()
    {
      
    }
    public void createFruite(int fruitIndex, int time)
    {
        // A single field holds the index, so a later call overwrites the index for any invoke
        // still pending.
        fruitindex = fruitIndex;
        Invoke("checkingAndShooting", time);
    }

    void checkingAndShooting()
    {
        // A spawn is skipped while the laser is active, while more than 2 power fruits are in
        // play, or while a laser fruit is on screen.
        if (GameData.isLaserEffectOn)
        {
            return;
        }
        if (GameData.noOfPowerFruitsInGame > 2)
        {
            return;
        }
        if (GameData.isLaserFruitOnScreen)
        {
            return;
        }
        StartCoroutine(shoot());
    }
    
    IEnumerator shoot()
    {
        // The extra wait is read when the coroutine starts.
        yield return new WaitForSeconds(GameData.extendedTime);
         Persistent<ObjectClassPool>.Instance.createPowerUpAndObstaclesFruits(fruitindex);
    }

    /// <summary>
    /// One CancelInvoke already removes every pending invocation of the method. The loop and the
    /// check repeat it harmlessly. A shoot still waiting on its extra delay is stopped too.
    /// </summary>
    public void stopInvokes()
    {
        StopAllCoroutines();
        for (int i = 0; i < 4; i++)
        {
            CancelInvoke("checkingAndShooting");
            if (IsInvoking("checkingAndShooting"))
            {
                CancelInvoke("checkingAndShooting");
            }
        }
    }
}
