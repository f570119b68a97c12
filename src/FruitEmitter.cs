/*
 * Spawns normal fruits on timers through the ObjectClassPool singleton. startContinuesFruitMachine
 * uses InvokeRepeating by method name to spawn one fruit per interval. startFruitMachine instead
 * starts a coroutine burst each interval, which releases a few fruits half a second apart.
 * stopFruitMachine cancels pending invokes and running bursts, so both modes end together.
 */
#region using
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
#endregion

public class FruitEmitter : Persistent<FruitEmitter>
    {
    Transform Parent;
    private void Start()
        {
        }
        

    
    public void startContinuesFruitMachine(float startTime, float interval)
        {
        InvokeRepeating("loopMachineRepat", startTime, interval);
        }


    private void loopMachineRepat()
        {
        int randfruitindex = RandomLetter.getRandomNumber(0, 7);
        if (randfruitindex >= 0) Persistent<ObjectClassPool>.Instance.createNormalFruits("Fruits", randfruitindex);
        }



    public void startFruitMachine(float startTime, float interval)
        {
        InvokeRepeating("loopMachine", startTime, interval);
        }


    private void loopMachine()
        {
        StartCoroutine(Wait());
        }
    /// <summary>
    /// Draws a fruit count, then a fresh index for each fruit, waiting 0.5 seconds before each
    /// spawn. A count of 3 spreads the spawns over 1.5 seconds.
    /// </summary>
    System.Collections.IEnumerator Wait()
        {

        int randfruitindex = RandomLetter.getRandomNumber(0, 8);
        int randfruitcount = RandomLetter.getRandomNumber(0, 4);

        for (int i = 0; i < randfruitcount; i++)
            {
            randfruitindex = RandomLetter.getRandomNumber(0, 8);
            if (randfruitindex <= 8 && randfruitindex >= 0)
                {
                yield return new WaitForSeconds(0.5f);
                randomTimeFruit(randfruitindex);
                }
            }
        }


    public void randomTimeFruit(int randfruitindex)
        {
        Persistent<ObjectClassPool>.Instance.createNormalFruits("Fruits", randfruitindex);
        }
    public void stopFruitMachine()
        {
        // CancelInvoke with no name cancels all invokes on this behaviour, and StopAllCoroutines
        // ends bursts that are still waiting between spawns.
        CancelInvoke();
        CancelInvoke("loopMachineRepat");
        CancelInvoke("loopMachine");

        if (IsInvoking("loopMachineRepat")) CancelInvoke("loopMachineRepat");
        if (IsInvoking("loopMachine")) CancelInvoke("loopMachine");

        StopAllCoroutines();
        StopCoroutine("Wait");

        for (int i = 0; i < 10; i++)
            {
            CancelInvoke("loopMachineRepat");
            CancelInvoke("loopMachine");

            if (IsInvoking("loopMachineRepat")) CancelInvoke("loopMachineRepat");
            if (IsInvoking("loopMachine")) CancelInvoke("loopMachine");

            StopAllCoroutines();
            StopCoroutine("Wait");
            }
        }

    }
