/*
 * Plays a splash effect from three child particle systems named "splash", "1" and "2".
 * playAnimationFirstTime must be called once: it fills the cached fields, sets their sorting and
 * starts them. play, playAll and isPlaying read those fields and throw while they are null.
 * setPosition activates the object before moving it to the given x and y at the fruit depth.
 */
using UnityEngine;

public class OrangeFruitsParticleEffect : MonoBehaviour 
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
	
	public void toggleSetActive(bool active)
	{
		this.gameObject.SetActive(active);
	}
	
	public void getAllParticleSystem()
	{
		// A missing child makes FindChild return null, so the chained .gameObject throws at that
		// lookup.
		SplashPs = this.gameObject.transform.FindChild ("splash").gameObject.GetComponent<ParticleSystem>();
		sp1 = this.gameObject.transform.FindChild ("1").gameObject.GetComponent<ParticleSystem>();
		sp2 = this.gameObject.transform.FindChild ("2").gameObject.GetComponent<ParticleSystem>();
		
		// Layer and order come from GameData for all three systems, so they stay in step when
		// those shared values change.
		SplashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		SplashPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp1.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp1.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp2.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp2.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
	}
	
	#region OrangeParticlePublicMethods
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
		// True while the splash system plays; sp1 and sp2 are ignored.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		return false;
	}
	#endregion
}
