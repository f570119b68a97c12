/*
 * Schedules power-up and pumpkin fruits at random delays. Each public scheduler draws a spawn
 * count and a delay for each spawn, then queues a named Invoke. The invoked method starts a
 * coroutine that waits ObjectClassPool.timerExtended seconds and pushes a fixed fruit index onto
 * the pool through addToStackFruits. Power-up coroutines first reset timerExtended to 0, and
 * pumpkin coroutines read the same value, so a pumpkin coroutine that starts after a power-up
 * spawn gets no extra wait. stopFruitMachine cancels pending invokes and coroutines.
 */
using UnityEngine;
using System.Collections;
public class FruitsPowerUps : Persistent<FruitsPowerUps>
    {

    System.Collections.IEnumerator coroutine;

    /// <summary>
    /// Random.Range with ints excludes the maximum, so for mintimes below maxtimes the count stays
    /// under maxtimes and fits the timer array. For example, (1, 4) gives 1 to 3 pumpkins, each
    /// delayed a whole number of seconds in [minTime, maxTime).
    /// </summary>
    public void PumpkinGenerator(int mintimes, int maxtimes, int minTime, int maxTime)
        {
        int[] timer = new int[maxtimes];
        float randtimes = UnityEngine.Random.Range(mintimes, maxtimes);
        for (int i = 0; i < (int)randtimes; i++)
            {
            timer[i] = UnityEngine.Random.Range(minTime, maxTime);
            Invoke("createPumpkin",timer[i]);
            }
        }
    private void createPumpkin()
        {
            StartCoroutine(createPumpkinFruits(12));
        }
    IEnumerator createPumpkinFruits(int index)
        {
        // timerExtended is read when the wait is created, so later changes do not alter a wait
        // already begun.
        yield return new WaitForSeconds(Persistent<ObjectClassPool>.Instance.timerExtended);
        Persistent<ObjectClassPool>.Instance.addToStackFruits(index);
        }
    IEnumerator createPowerUpFruits(int index)
        {
            // Resetting the shared extension first means power-up spawns wait no extra time.
            // Pumpkin coroutines started afterwards also see 0.
            Persistent<ObjectClassPool>.Instance.timerExtended = 0;

        
        yield return new WaitForSeconds(Persistent<ObjectClassPool>.Instance.timerExtended);
       
        Persistent<ObjectClassPool>.Instance.addToStackFruits(index);
        }

    #region freezyNinja
    /// <summary>
    /// Loops maxtimes times, so exactly maxtimes freeze spawns are queued and mintimes has no
    /// effect. Each delay is a whole number of seconds from the integer Range overload.
    /// </summary>
    public void freeZfruit(int mintimes, int maxtimes, int minTime, int maxTime)
        {
        for (int i = 0; i < maxtimes; i++)
            {
            float time = UnityEngine.Random.Range(minTime, maxTime);
            Invoke("createFreezFruit", time);
            }
        }


    void createFreezFruit()
        {
        StartCoroutine(createPowerUpFruits(9));
        }
    #endregion

    #region I am lazer you are butter
    /// <summary>
    /// The drawn count is held as a float and compared with the int loop counter. With (1, 4) it is
    /// 1, 2 or 3 laser spawns.
    /// </summary>
    public void laserFruit(int mintimes, int maxtimes, int minTime, int maxTime)
        {
        float randtimes = UnityEngine.Random.Range(mintimes, maxtimes);

        for (int i = 0; i < randtimes; i++)
            {
            float time = UnityEngine.Random.Range(minTime, maxTime);
            Invoke("createLaserFruit", time);
            }
        }
    void createLaserFruit()
        {
        StartCoroutine(createPowerUpFruits(11));
        }
    #endregion

    #region deflator
    public void defletorFruit(int mintimes, int maxtimes, int minTime, int maxTime)
        {
        float randtimes = UnityEngine.Random.Range(mintimes, maxtimes);

        for (int i = 0; i < randtimes; i++)
            {
            float time = UnityEngine.Random.Range(minTime, maxTime);
            Invoke("createDefletorFruit", time);
            }
        }
    void createDefletorFruit()
        {
        StartCoroutine(createPowerUpFruits(10));
        }
    #endregion

    #region Inflator
    public void inflatorFruit(int mintimes, int maxtimes, int minTime, int maxTime)
        {
        float randtimes = UnityEngine.Random.Range(mintimes, maxtimes);

        for (int i = 0; i < randtimes; i++)
            {
            float time = UnityEngine.Random.Range(minTime, maxTime);
            Invoke("createInflatorFruit", time);
            }
        }
    void createInflatorFruit()
        {

        StartCoroutine(createPowerUpFruits(8));

        }
    #endregion

    #region TimerFruit
    /// <summary>
    /// Like freeZfruit, this queues exactly maxtimes timer spawns regardless of mintimes.
    /// </summary>
    public void timerFruit(int mintimes, int maxtimes, int minTime, int maxTime)
        {
        for (int i = 0; i < maxtimes; i++)
            {
            float time = UnityEngine.Random.Range(minTime, maxTime);
            Invoke("createTimerFruit", time);
            }
        }
    void createTimerFruit()
        {
        StartCoroutine(createPowerUpFruits(13));
        }
    #endregion

    public void tomatoFruit(int mintimes, int maxtimes, int minTime, int maxTime)
        {
        float randtimes = UnityEngine.Random.Range(mintimes, maxtimes);

        for (int i = 0; i < randtimes; i++)
            {
            float time = UnityEngine.Random.Range(minTime, maxTime);
            Invoke("createTomato", time);
            }
        }
    public void createTomato()
        {
        StartCoroutine(createPowerUpFruits(14));
        }

    /// <summary>
    /// The parameterless CancelInvoke clears every queued spawn, including createTomato, which has
    /// no named cancel. StopAllCoroutines drops spawns still waiting on timerExtended.
    /// </summary>
    public void stopFruitMachine()
        {
        StopCoroutine("createPowerUpFruits");
        StopAllCoroutines();
        CancelInvoke();
        CancelInvoke("createPumpkin");
        CancelInvoke("createFreezFruit");
        CancelInvoke("createLaserFruit");
        CancelInvoke("createDefletorFruit");
        CancelInvoke("createInflatorFruit");
        CancelInvoke("createTimerFruit");

        if (IsInvoking("createPowerUpFruits")) CancelInvoke("createPowerUpFruits");
        if (IsInvoking("createPumpkin")) CancelInvoke("createPumpkin");
        if (IsInvoking("createFreezFruit")) CancelInvoke("createFreezFruit");
        if (IsInvoking("createLaserFruit")) CancelInvoke("createLaserFruit");
        if (IsInvoking("createDefletorFruit")) CancelInvoke("createDefletorFruit");
        if (IsInvoking("createInflatorFruit")) CancelInvoke("createInflatorFruit");
        if (IsInvoking("createTimerFruit")) CancelInvoke("createTimerFruit");

        StopAllCoroutines();
        }
    }
