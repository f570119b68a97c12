/*
 * Plays a splash effect made of three child particle systems, "splash", "1" and "2". setPosition
 * activates the object and places it; playAnimationFirstTime then finds and configures the systems
 * and starts them. play and isPlaying rely on the fields that lookup fills and throw on null if it
 * has not run. Every renderer uses the shared fruit layer and GameData.sortingorder.
 */
using UnityEngine;

public class PineappleFruitsParticleEffect : MonoBehaviour 
{
	#region variable declarations
	private ParticleSystem SplashPs;
	private ParticleSystem sp1;
	private ParticleSystem sp2;
	public bool canUse = true;
	#endregion
	#region initial methods
	void Start() 
	{
		
	}
	
	#endregion
	#region PineAppleNestedMethods
	/// <summary>
	/// Gets all the particle system.
	/// </summary>
	public void getAllParticleSystem()
	{
		// FindChild gives null for an absent name, and the chained .gameObject call then throws
		// before the remaining fields are set.
		SplashPs = this.gameObject.transform.FindChild ("splash").gameObject.GetComponent<ParticleSystem>();
		sp1 = this.gameObject.transform.FindChild ("1").gameObject.GetComponent<ParticleSystem>();
		sp2 = this.gameObject.transform.FindChild ("2").gameObject.GetComponent<ParticleSystem>();
		
		SplashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		SplashPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp1.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp1.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp2.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp2.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
	}

	#endregion
	#region AppleParticlePublicMethods
	public void toggleSetActive(bool active)
	{
		this.gameObject.SetActive(active);
	}
	
	public void setPosition(float x, float y)
	{
		toggleSetActive(true);
		// The depth always comes from GameData.fruits3Dposition; only x and y come from the
		// caller.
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
	}
	
	public bool isPlaying()
	{
		// Only the splash system counts, so the numbered systems may still be emitting after this
		// returns false.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		return false;
	}
	#endregion
}
