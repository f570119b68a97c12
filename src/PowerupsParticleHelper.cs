/*
 * Plays a splash effect made of several child particle systems at a chosen point. play(bool) looks
 * up the systems, gives them the sorting layer and order from GameData and plays them. play() and
 * setPosition replay the systems cached by that call.
 */
using UnityEngine;

public class PowerupsParticleHelper : MonoBehaviour 
{
    public GameObject dust;
    public GameObject splash;
    public GameObject stretch;
    ParticleSystem dustPs;
    ParticleSystem splashPs;
    ParticleSystem stretchPs;
    ParticleSystem textPs;
    void Start()
    {
    }

    /// <summary>
    /// The object is activated before it is moved and played. This depends on play(bool) having run
    /// once to cache the systems.
    /// </summary>
    public void setPosition(float x, float y)
    {
        toggleSetActive(true);
        this.gameObject.transform.position = new Vector2(x, y);
        play();
    }

    public void play(bool secondtime)
    {
         // Dust PS and Stretch PS are looked up under the splash child, not under this object.
         // These lookups overwrite the public fields.
         splash = this.gameObject.transform.FindChild("splash").gameObject;
         dust = splash.transform.FindChild("Dust PS").gameObject;
         stretch = splash.transform.FindChild("Stretch PS").gameObject;
        dustPs = dust.GetComponent<ParticleSystem>();
        splashPs = splash.GetComponent<ParticleSystem>();
        stretchPs = stretch.GetComponent<ParticleSystem>();
        textPs = splash.transform.FindChild("Stretch PS").gameObject.GetComponent<ParticleSystem>();
        // Each renderer gets the fruit layer and order from GameData, so the effect draws in the
        // same layer as the fruits.
        dustPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
        dustPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
        splashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
        splashPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
        stretchPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
        stretchPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
        textPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
        textPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
        dustPs.Play();
        stretchPs.Play();
        splashPs.Play();
        textPs.Play();
    }
    public void toggleSetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }
    /// <summary>
    /// Does no lookups and relies entirely on the fields set by play(bool).
    /// </summary>
    public void play()
    {
        dustPs.Play();
        stretchPs.Play();
        splashPs.Play();
        textPs.Play();
    }
}
