/*
 * Builds one shuffled pool of spawn delays, in seconds, at Start and lets five emitter methods
 * draw from it. Each emitter passes its delays to one PowerupsAndPumpkinMaker component on
 * FruitEmitterComponentsContainer. A drawn slot is set to 0, so each delay is handed out once
 * across all emitters, and zero slots are skipped. The pool is never refilled, so later calls get
 * fewer delays, or none, once it is used up. stopAllPowerFruitsEmitting cancels what the makers
 * have scheduled.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpsAndPumpkinEmitter : Persistent<PowerUpsAndPumpkinEmitter>
{
    int index;
    int[] fruitsInvokingTimeArray;
    public GameObject FruitEmitterComponentsContainer;
    List<PowerupsAndPumpkinMaker> PowerUpsAndPumpkinEmitterHandler;
    PowerupsAndPumpkinMaker[] powerupsAndPumpkinComponentHandlers;
    /// <summary>
    /// Pool length. The last two slots are never filled and stay 0.
    /// </summary>
    int size = 150;
    private void Start()
    {
        fruitsInvokingTimeArray = new int[size];
        // Handler order follows the component order on the container. The emitters index 0 to 4,
        // so at least five components are required, and Start must run before any emitter is
        // called.
        powerupsAndPumpkinComponentHandlers = FruitEmitterComponentsContainer.GetComponents<PowerupsAndPumpkinMaker>();
        initialiseFruitsTiming();
    }

    void initialiseFruitsTiming()
    {
        for (int i = 0; i < size - 2; i++)
        {
            // System.Random.Next excludes the upper bound, so each delay is 10 to 89. Indices 148
            // and 149 stay 0.
            fruitsInvokingTimeArray[i] = RandomLetter.getRandomNumber(10, 90);
        }
        // After sorting, the two zeros come first, followed by the random delays in ascending
        // order.
        System.Array.Sort(fruitsInvokingTimeArray);
        int prevIntreger = 0;
        // A value is kept only if it is more than 4 above the last kept one. For example, 10, 12,
        // 15, 16 keeps 10 and 15 and clears 12 and 16. The leading zeros never block the first
        // delay, which is at least 10 above them. With a gap of at least 5 over 10..89, at most 16
        // delays survive (10, 15, … 85).
        for (int i = 0; i < size - 1; i++)
        {         
            if(fruitsInvokingTimeArray[i + 1] - fruitsInvokingTimeArray[prevIntreger] <= 4)
            {
                System.Array.Clear(fruitsInvokingTimeArray,i+1,1 );
                continue;
            }
            prevIntreger = i + 1;
        }

        int count = 0;
        for (int i = 0; i < size - 2; i++)
        {
            if (fruitsInvokingTimeArray[i] > 0)
                count++;
        }
        
        // Shuffle array
        for (int i = 0; i < fruitsInvokingTimeArray.Length; i++)
        {
            int tmp = fruitsInvokingTimeArray[i];
            // r runs from i to the last index, so each slot can swap with itself or any later
            // slot, scattering the surviving delays among the zeros.
            int r = RandomLetter.getRandomNumber(i, fruitsInvokingTimeArray.Length);
            fruitsInvokingTimeArray[i] = fruitsInvokingTimeArray[r];
            fruitsInvokingTimeArray[r] = tmp;
        }
    }

    

    /// <summary>
    /// Scans from the start and schedules up to maxtimes delays on handler 0. The count is checked
    /// only after an emission, so a maxtimes of 0 or less still emits one delay when any remain.
    /// </summary>
    public void PumpkinEmitter(int mintimes, int maxtimes, int minTime, int maxTime)
    {
        float pumpkinEmittedupto = 0;
        for (int i = 0; i < fruitsInvokingTimeArray.Length; i++)
        {
            if (fruitsInvokingTimeArray[i] > 0) {
                // The delay becomes the maker's Invoke time, in seconds.
                powerupsAndPumpkinComponentHandlers[0].createFruite(12, fruitsInvokingTimeArray[i]);
                fruitsInvokingTimeArray[i] = 0;
                pumpkinEmittedupto += 1;
                if (pumpkinEmittedupto >= maxtimes)
                {
                    i = fruitsInvokingTimeArray.Length;
                    break;
                }
            }
            

        }
    }

    public void freezeFruitEmitter(int mintimes, int maxtimes, int minTime, int maxTime)
    {

        float powerUpEmittedupto = 0;
        // Scanning starts at index, which nothing changes from 0. Zeroed slots are skipped, so
        // the emitters share the pool without duplicates.
        for (int i = index; i < fruitsInvokingTimeArray.Length; i++)
        {
            if (fruitsInvokingTimeArray[i] > 0) {
                powerupsAndPumpkinComponentHandlers[1].createFruite(9, fruitsInvokingTimeArray[i]);
                // Zeroing the slot right after scheduling keeps every other emitter from reusing
                // this delay.
                fruitsInvokingTimeArray[i] = 0;
                powerUpEmittedupto += 1;
                if (powerUpEmittedupto >= maxtimes)
                {
                    i = fruitsInvokingTimeArray.Length;
                    break;
                }
            }
            

        }
    }
    public void inflateFruitEmitter(int mintimes, int maxtimes, int minTime, int maxTime)
    {
        float inflatorFruiteEmittedupto = 0;
        for (int i = index; i < fruitsInvokingTimeArray.Length; i++)
        {
            if (fruitsInvokingTimeArray[i] > 0) {
                powerupsAndPumpkinComponentHandlers[2].createFruite(8, fruitsInvokingTimeArray[i]);
                fruitsInvokingTimeArray[i] = 0;
                inflatorFruiteEmittedupto += 1;
                if (inflatorFruiteEmittedupto >= maxtimes)
                {
                    i = fruitsInvokingTimeArray.Length;
                    break;
                }
            }
            

        }

    }
    public void timerFruitFruitEmitter(int mintimes, int maxtimes, int minTime, int maxTime)
    {

        float TimerFruiteEmitted = 0;
        for (int i = index; i < fruitsInvokingTimeArray.Length; i++)
        {
            if (fruitsInvokingTimeArray[i] > 0) { 
                powerupsAndPumpkinComponentHandlers[3].createFruite(13, fruitsInvokingTimeArray[i]);
                fruitsInvokingTimeArray[i] = 0;
                TimerFruiteEmitted += 1;
                if (TimerFruiteEmitted >= maxtimes)
                {
                    i = fruitsInvokingTimeArray.Length;
                    break;
                }
            }
            
        }
    }

    public void deflectorFruitEmitter(int mintimes, int maxtimes, int minTime, int maxTime)
    {
        float deflectorFruitEmittedupto = 0;
        for (int i = index; i < fruitsInvokingTimeArray.Length; i++)
        {
            
            if (fruitsInvokingTimeArray[i] > 0) {
                powerupsAndPumpkinComponentHandlers[4].createFruite(10, fruitsInvokingTimeArray[i]);
                fruitsInvokingTimeArray[i] = 0;
                deflectorFruitEmittedupto += 1;
                if (deflectorFruitEmittedupto >= maxtimes)
                {
                    i = fruitsInvokingTimeArray.Length;
                    break;
                }
            }
            

        }
    }
    /// <summary>
    /// Cancels pending shots on each maker but leaves the pool as it is, so cancelled delays are
    /// not returned to it.
    /// </summary>
    public void stopAllPowerFruitsEmitting()
    {
        for (int i = 0; i < powerupsAndPumpkinComponentHandlers.Length; i++)
        {
            powerupsAndPumpkinComponentHandlers[i].stopInvokes();
        }
    }
    //pumpkin behaviour
    public void PumpkinGenerator(int mintimes, int maxtimes, int minTime, int maxTime)
    {
        // The array is newly allocated, so each delay read from it below is 0.
        int[] EmitTimesinArray = new int[maxtimes];
        float maxPumpkinSpawn = 5;
        for (int i = 0; i < maxPumpkinSpawn; i++)
        {
            // Schedules createPumpkin on the FruitsPowerUps instance by method name, five times in
            // all.
            Persistent<FruitsPowerUps>.Instance.Invoke("createPumpkin", EmitTimesinArray[i]);
        }
    }
}
