/*
 * Drives a splash particle effect made of three child particle systems named "splash", "1" and
 * "2". setPosition switches the object on and places it, and playAnimationFirstTime then looks up
 * the children, sets their sorting and starts them. Later replays use play. The fields stay null
 * until that first lookup, so play, playAll and isPlaying throw before it.
 */
using UnityEngine;

public class AppleParticleEffects : MonoBehaviour 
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
	
	#region AppleParticleNestedMethods
	/// <summary>
	/// Gets all the particle system.
	/// </summary>
	public void getAllParticleSystem()
	{
		// FindChild returns null for a missing name, so a prefab without one of these children
		// fails on the chained .gameObject call.
		SplashPs = this.gameObject.transform.FindChild ("splash").gameObject.GetComponent<ParticleSystem>();
		sp1 = this.gameObject.transform.FindChild ("1").gameObject.GetComponent<ParticleSystem>();
		sp2 = this.gameObject.transform.FindChild ("2").gameObject.GetComponent<ParticleSystem>();
		
		SplashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		// The splash uses a fixed sorting order of 2, while sp1 and sp2 take
		// GameData.sortingorder. Whether the splash draws above or below them therefore depends on
		// that shared value.
		SplashPs.GetComponent<Renderer>().sortingOrder = 2;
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
	
	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	public void setPosition(float x, float y)
	{
		toggleSetActive(true);
		// The caller sets only x and y; the depth always comes from GameData.fruits3Dposition.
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
		// Only the splash system decides the result, so sp1 and sp2 may still be emitting when
		// this returns false.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		return false;
	}
	
	#endregion
}
