/*
 * Holds the game's current state string and a freeze flag as a singleton, and sets Time.timeScale
 * to pause and resume.
 */
#region using
    using UnityEngine;
#endregion

public class GameState : Persistent<GameState>
    {
    public string state = "idle";
    public bool freezIsOn = false;

    /// <summary>
    /// Only "loop", "idle", "pause", "counter" and "init" change the state; any other value, such
    /// as "gameover", leaves it unchanged. "pause" also sets timeScale to 0, which resumeGame sets
    /// back to 1; changeState never restores it.
    /// </summary>
    public void changeState(string from, string State)
        {
       
       
        if (State == "loop")
            {
            state = State;
            }
        if (State == "idle")
            {
            state = State;
            Debug.Log(from + "---state is changed from:" + State);
            }
        if (State == "pause")
            {
            Time.timeScale = 0.0f;
            state = State;
            Debug.Log(from + "---state is changed from:" + State);
            }

        if (State == "counter")
            {
            state = State;
            Debug.Log(from + "---state is changed from:" + State);
            }
        if (State == "init")
            {
            state = State; 
            Debug.Log(from + "---state is changed from:" + State);
            }

        }

    public string getState()
        {
        return state;
        }
    /// <summary>
    /// pauseGame and resumeGame change only the time scale, not the state string.
    /// </summary>
    public void pauseGame(string from, string reason)
        {
        Time.timeScale = 0.0f;
        }

    public void resumeGame(string from, string reason)
        {
        Time.timeScale = 1.0f;
        }
    }
