/*
 * Plays a splash effect made of the child particle systems "splash", "1" and "2". setPosition
 * activates the object and places it at the fruit depth from GameData. playAnimationFirstTime
 * finds the three systems, sets their render layer and order, and plays them. play reuses those
 * cached references, so it and isPlaying need that first call, or they throw on null fields.
 */
using UnityEngine;

public class KewiParticleEffect : MonoBehaviour 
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
	
	#region kewiFruitsParticleNestedMethods
	/// <summary>
	/// Gets all the particle system.
	/// </summary>
	public void getAllParticleSystem()
	{
		// FindChild returns null for an absent name, so the chained .gameObject call throws if the
		// prefab lacks any of these three children.
		SplashPs = this.gameObject.transform.FindChild ("splash").gameObject.GetComponent<ParticleSystem>();
		sp1 = this.gameObject.transform.FindChild ("1").gameObject.GetComponent<ParticleSystem>();
		sp2 = this.gameObject.transform.FindChild ("2").gameObject.GetComponent<ParticleSystem>();
		
		// All three renderers take the same layer and order from GameData, so they draw as one
		// group.
		SplashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		SplashPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp1.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp1.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp2.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp2.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
	}
	
	#endregion

	#region kewiFruitsParticlePublicMethods
	public void toggleSetActive(bool active)
	{
		this.gameObject.SetActive(active);
	}
	
	public void setPosition(float x, float y)
	{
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
		// Reports the splash system only; sp1 and sp2 can outlast it.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		
		return false;
	}
	
	#endregion
}
