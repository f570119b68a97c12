/*
 * Static integer tuning tables for fruit launch force, gravity and vertical speed limits. forceY,
 * gravity and forceX have five entries each, while verticalSpeedReset, verticalSpeedMaximum and
 * coeficientY have three, so an index valid for one group may fall outside the other.
 */
using UnityEngine;

/// <summary>
/// The fields are public and mutable, so any caller can change a table for all later readers.
/// </summary>
public static class FruitsData  {

    #region forceY
    //!!!!MAIN---forceY | speed---!!
    public static int[] forceY = new int[]{
        3200,
        3500,
        4200,
        4800,
        5000

    };
    #endregion

    #region Gravity
    //!!!!MAIN---gravity---!!
    public static int[] gravity = new int[]{
            45,
             50,
             70,
             90,
             90


        };

    #endregion

    #region verticalSpeedReset
    //!!!!PHYSICS SPEED ---!!
    public static int[] verticalSpeedReset = new int[]{
            -450,-850,-1450
         };
    #endregion

    #region verticalSpeedMaximum
    //!!!!MAXIMUM SPEED LIMIT---!!
    public static int[] verticalSpeedMaximum = new int[]{
            -450,-950,-1450
     };
    #endregion

    #region coeficientY
    //!!!!PHYSICS VAL------!!!!
    public static int[] coeficientY = new int[]{
            0,-10,-10
        };
    #endregion
    
    #region forceX
    //!!!!MAIN---forceX---!!
    public static int[] forceX = new int[]{

            50,
            60,
            100,
            150,
            150

        };
    #endregion

}
