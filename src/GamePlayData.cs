/*
 * Keeps a private running score that updateScore increases by its argument.
 */
#region using
    using UnityEngine;
    using UnityEngine.SceneManagement;
#endregion

public class GamePlayData {

    int score;

    void updateScore(int val)
        {
        score += val;
        }
    }
