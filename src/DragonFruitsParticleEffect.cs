/*
 * Plays a splash effect from three child particle systems, "splash", "1" and "2". All three share
 * the fruit render layer and GameData.sortingorder. The caller positions and activates the object
 * with setPosition, then calls playAnimationFirstTime once to cache the systems and start them.
 * After that, play restarts them without repeating the lookup. Before that first call the fields
 * are null, and play, playAll or isPlaying throw.
 */
using UnityEngine;

public class DragonFruitsParticleEffect : MonoBehaviour 
{
	#region var declarations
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
	
	#region dragonFruitParticleNestedMethods
	/// <summary>
	/// Gets all the particle system.
	/// </summary>
	public void getAllParticleSystem()
	{
		// A missing child name makes FindChild return null, and the chained .gameObject access
		// then throws here.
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
	
	#region dragonFruitsParticlePublicMethods
	public void toggleSetActive(bool active)
	{
		this.gameObject.SetActive(active);
	}
	
	public void setPosition(float x, float y)
	{
		toggleSetActive(true);
		// The object is activated before it is moved, so a hidden effect becomes visible at the
		// new x and y at the shared fruit depth.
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
		// The result depends on the splash system alone, not on sp1 or sp2.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		return false;
	}
	
	#endregion
}
