/*
 * Plays a splash effect made of child particle systems: one named "splash" and others found by
 * numeric names. This class has no Start or Awake, so nothing is cached until
 * playAnimationFirstTime runs the lookup, sets every renderer's layer and order from GameData, and
 * starts playback. play, playAll and isPlaying read the cached fields and throw on null before
 * that first call. setPosition activates the object and moves it to the given x and y at the
 * shared fruit depth, so a caller typically positions first and then plays.
 */
using UnityEngine;

public class WatermelonFruitsParticleEffect : MonoBehaviour 
{
	#region var declarations
	private ParticleSystem SplashPs;
	private ParticleSystem sp1;
	private ParticleSystem sp2;
	private ParticleSystem sp3;
	private ParticleSystem sp4;
	private ParticleSystem sp5;
	private ParticleSystem sp6;
	private ParticleSystem sp7;
	public bool canUse = true;
	#endregion
	
	#region initial methods
	
	#endregion
	
	#region watermelonFruitParticleNestedMethods
	/// <summary>
	/// Gets all the particle system.
	/// </summary>
	public void getAllParticleSystem()
	{
		// FindChild returns null when no child has the name, so the chained .gameObject call
		// throws and leaves every later field unassigned.
		SplashPs = this.gameObject.transform.FindChild ("splash").gameObject.GetComponent<ParticleSystem>();
		sp1 = this.gameObject.transform.FindChild ("1").gameObject.GetComponent<ParticleSystem>();
		sp2 = this.gameObject.transform.FindChild ("2").gameObject.GetComponent<ParticleSystem>();
		sp3 = this.gameObject.transform.FindChild ("3").gameObject.GetComponent<ParticleSystem>();
		sp4 = this.gameObject.transform.FindChild ("4").gameObject.GetComponent<ParticleSystem>();
		sp5 = this.gameObject.transform.FindChild ("5").gameObject.GetComponent<ParticleSystem>();
		sp6 = this.gameObject.transform.FindChild ("4").gameObject.GetComponent<ParticleSystem>();
		sp7 = this.gameObject.transform.FindChild ("5").gameObject.GetComponent<ParticleSystem>();
		
		// Every renderer takes the same layer and order from GameData, so the systems sort as one
		// group, and changing those values moves them all together.
		SplashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		SplashPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp1.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp1.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp2.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp2.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp3.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp3.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp4.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp4.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp5.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp5.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp6.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp6.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		sp7.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		sp7.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
	}
	
	#endregion
	
	#region watermelonFruitParticlePublicMethods
	
	public void toggleSetActive(bool active)
	{
		this.gameObject.SetActive(active);
	}
	
	public void setPosition(float x, float y)
	{
		toggleSetActive(true);
		// Activation happens before the move, so a deactivated effect reappears at the new
		// position.
		this.gameObject.transform.position = new Vector3(x, y, GameData.fruits3Dposition);
	}
	
	/// <summary>
	/// Play the animation first time.
	/// </summary>
	public void playAnimationFirstTime()
	{
		// This call repeats the child lookup and renderer setup on every call; play skips both and
		// reuses the cached fields.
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
		// The splash system starts first, and it alone is what isPlaying reports on.
		SplashPs.Play ();
		sp1.Play ();
		sp2.Play ();
		sp3.Play ();
		sp4.Play ();
		sp5.Play ();
		sp6.Play ();
		sp7.Play ();
		
	}
	
	public bool isPlaying()
	{
		// Only the splash system is checked; the other systems may keep emitting after this
		// returns false.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		return false;
	}
	#endregion
}
