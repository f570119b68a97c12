/*
 * Wraps two System.Random instances in static helpers for letters, ranged integers and signs.
 */
using System;
using UnityEngine;

public static class RandomLetter
{
    static System.Random _random = new System.Random();
    static System.Random rand = new System.Random();
    public static char GetLetter()
    {
        // Next(0, 2) gives 0 or 1, so the result is 'a' or 'b'.
        return (char)('a' + _random.Next(0, 2));
    }
    public static int getRandomNumber()
    {
        return _random.Next(0,10);
    }

    /// <summary>
    /// Uses the second generator. max is exclusive, so (10, 90) yields 10 to 89.
    /// </summary>
    public static int getRandomNumber(int min,int max)
    {
        return rand.Next(min, max);
    }
    public static int[] getNRandomNumber(int min,int max, int N)
    {
        // An N of 0 returns an empty array. Each entry lies in [min, max).
        int[] nrandomArray = new int[N];
        for (int i = 0; i < N; i++)
        {
            nrandomArray[i] = _random.Next(min, max);
        }
        return nrandomArray;
    }

    public static void randomBool()
    {

    }
    public static int getRandomXposition(int min, int max)
    {
        return _random.Next(min,max);
    }

    public static int getRandomNegativeOrPositive()
    {
        // The result is -1 or 1, since Next() is non-negative.
        return (_random.Next() % 2) * 2 - 1;
    }

}
