using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Apart of unity MonoBehaviors this class allow to define some global stuff
/// ex: GameObject MainMenu = MenuSingleton.Instance.gameObject;
/// </summary>
/// <typeparam name="T"></typeparam>
public class Persistent<T>: MonoBehaviour where T: Component
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // An existing component found by FindObjectOfType is reused; a new hidden object is
            // created only when none is found.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.hideFlags = HideFlags.HideAndDontSave;
                    instance = obj.AddComponent<T>();
                }
            }
            return instance; 
        }
    }
    public virtual void Awake () 
    {
      // Runs before the duplicate check, so even a copy about to be destroyed is first marked
      // persistent.
      DontDestroyOnLoad(this.gameObject);

        if (instance == null)
        {
            instance = this as T;
        }
        else if (instance != this)
        {
            // A later copy, e.g. from reloading a scene, destroys itself so the first instance
            // stays the only one.
            Destroy(gameObject);
        }
    }
}
