/*
 * Plays a splash effect built from five child systems: "splash" and "1" to "4". setPosition turns
 * the object on and places it at the shared fruit depth. playAnimationFirstTime then finds the
 * children, sets their sorting and plays them, and play restarts them from the cached references.
 * All five fields stay null until that first lookup, so play, playAll and isPlaying throw a
 * NullReferenceException if called earlier.
 */
using UnityEngine;

public class BananaParticleEffects : MonoBehaviour 
{
	#region var declarations
	private ParticleSystem SplashPs;
	private ParticleSystem sp1;
	private ParticleSystem sp2;
	private ParticleSystem sp3;
	private ParticleSystem sp4;
	#endregion
	
	#region initial methods
	void Start () 
	{
		
	}
	
	#endregion
	
	#region BananaParticleNestedMethods
	public void getAllParticleSystem()
	{
		// Each lookup chains off FindChild, which yields null for a missing name, so a prefab
		// lacking any of the five children fails at its own line.
		SplashPs = this.gameObject.transform.FindChild ("splash").gameObject.GetComponent<ParticleSystem>();
		sp1 = this.gameObject.transform.FindChild ("1").gameObject.GetComponent<ParticleSystem>();
		sp2 = this.gameObject.transform.FindChild ("2").gameObject.GetComponent<ParticleSystem>();
		sp3 = this.gameObject.transform.FindChild ("3").gameObject.GetComponent<ParticleSystem>();
		sp4 = this.gameObject.transform.FindChild ("4").gameObject.GetComponent<ParticleSystem>();
		
		SplashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		// All five renderers here use the fixed order 2 rather than GameData.sortingorder, so
		// changing that shared value does not move this effect in the draw order.
		SplashPs.GetComponent<Renderer>().sortingOrder = 2;
		sp1.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp1.GetComponent<Renderer>().sortingOrder = 2;
		sp2.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp2.GetComponent<Renderer>().sortingOrder = 2;
		sp3.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp3.GetComponent<Renderer>().sortingOrder = 2;
		sp4.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp4.GetComponent<Renderer>().sortingOrder = 2;
		
	}
	
	#endregion

	#region BananaParticlePublicMethods
	public void toggleSetActive(bool active)
	{
		this.gameObject.SetActive(active);
	}
	
	public void setPosition(float x, float y)
	{
		// Turning the object on here means callers need not call toggleSetActive(true) before
		// positioning and playing.
		toggleSetActive(true);
		this.gameObject.transform.position = new Vector3(x, y, GameData.fruits3Dposition);
	}
	
	/// <summary>
	/// Play the animation first time.
	/// </summary>
	public void playAnimationFirstTime()
	{
		getAllParticleSystem();
		playAll();
	}
	
	public bool isPlaying()
	{
		// Only the splash system is checked; the four numbered systems are not consulted.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		return false;
	}
	
	public void play()
	{		
		playAll();
	}
	
	/// <summary>
	/// Play all the animations.
	/// </summary>
	public void playAll()
	{
		SplashPs.Play ();
		sp1.Play ();
		sp2.Play ();
		sp3.Play ();
		sp4.Play ();
	}
	
	#endregion
}
