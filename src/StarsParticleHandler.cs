/*
 * Finds a particle system on this object or its children and starts, stops or queries it.
 */
using UnityEngine;

public class StarsParticleHandler : MonoBehaviour
{
    ParticleSystem ps;
    // Use this for initialization
    void Start()
    {

    }

    public void getRefOfparticleSystem()
    {
        ps = this.gameObject.GetComponentInChildren<ParticleSystem>();
        if (ps != null)
        {
            ps.Stop();
        }
    }

    public void playAnimation()
    {
        // Fetches and stops the system before playing, so every call restarts it. A ParticleSystem
        // must exist somewhere in the hierarchy.
        getRefOfparticleSystem();
        ps.Play();
    }

    /// <summary>
    /// getRefOfparticleSystem or playAnimation must have run first.
    /// </summary>
    public bool isPlaying()
    {
        if (ps.isPlaying)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
