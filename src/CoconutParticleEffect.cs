/*
 * Plays a splash effect made of seven child particle systems, six named "1" to "6" plus one named
 * "splash". The lookup method is private and is reached only through playAnimation. playAnimation
 * must therefore run once before play, playAll or isPlaying, since their fields stay null until
 * then. setPosition turns the object on and places it at the shared fruit depth before playback.
 */
using UnityEngine;

public class CoconutParticleEffect : MonoBehaviour 
{
	#region variable declarations
	private ParticleSystem splashPs1;
	private ParticleSystem splashPs2;
	private ParticleSystem splashPs3;
	private ParticleSystem splashPs4;
	private ParticleSystem splashPs5;
	private ParticleSystem splashPs6;
	private ParticleSystem SplashPs;
	private GameObject main;
	#endregion
	
	#region initial methods
	void Start () 
	{
		
	}
	
	#region CoconutParticleNestedMethods
	private void getAllParticleSystem()
	{
		// These calls use GetComponent straight on the Transform that FindChild returns. A missing
		// child name gives null, the call on it throws, and the fields after it stay unassigned.
		splashPs1 = this.gameObject.transform.FindChild("1").GetComponent<ParticleSystem>();
		splashPs2 = this.gameObject.transform.FindChild("2").GetComponent<ParticleSystem>();
		splashPs3 = this.gameObject.transform.FindChild("3").GetComponent<ParticleSystem>();
		splashPs4 = this.gameObject.transform.FindChild("4").GetComponent<ParticleSystem>();
		splashPs5 = this.gameObject.transform.FindChild("5").GetComponent<ParticleSystem>();
		splashPs6 = this.gameObject.transform.FindChild("6").GetComponent<ParticleSystem>();
		SplashPs = this.gameObject.transform.FindChild("splash").GetComponent<ParticleSystem>();
		
	    // All seven renderers share GameData.fruitsRenderLayer and GameData.sortingorder, so they
	    // sort as one group against other renderers in that layer.
	    splashPs1.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		splashPs1.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		splashPs2.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		splashPs2.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		splashPs3.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		splashPs3.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		splashPs4.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		splashPs4.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		splashPs5.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		splashPs5.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		splashPs6.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		splashPs6.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		SplashPs.GetComponent<Renderer>().sortingLayerName = GameData.fruitsRenderLayer;
		SplashPs.GetComponent<Renderer>().sortingOrder = GameData.sortingorder;
		
	}
	#endregion

	#endregion 
	
	#region CoconutParticlePublicMethods
	public void toggleSetActive(bool active)
	{
		this.gameObject.SetActive(active);
	}
	
	public void setPosition(float x, float y)
	{
		toggleSetActive(true);
		this.gameObject.transform.position = new Vector3(x, y, GameData.fruits3Dposition);
	}
	
	public void playAnimation()
	{
		// Every call repeats the full child lookup and renderer setup before playing. play skips
		// that work and reuses the fields filled by the first call.
		getAllParticleSystem();
		playAll();
	}
	
	public void play()
	{
		playAll();
	}
	
	public void playAll()
	{
		// The splash system is started last, after the six numbered ones, and it alone drives
		// isPlaying.
		splashPs1.Play ();
		splashPs2.Play ();
		splashPs3.Play ();
		splashPs4.Play ();
		splashPs5.Play ();
		splashPs6.Play ();
		SplashPs.Play ();
	}
	
	public bool isPlaying()
	{
		// True only while the splash system plays; the six numbered systems may still be emitting
		// when this returns false.
		if(SplashPs.isPlaying)
		{	
			return true;
		}
		return false;
	}
	#endregion
}
