using UnityEngine;

/// <summary>
/// Grows a normal fruit while the inflator power-up is on; its collider grows with it.
/// </summary>
public class Inflator : MonoBehaviour
{
    /// <summary>
    /// The scale the fruit was made with, kept in Awake because the pool inflates a new fruit
    /// before its Start runs.
    /// </summary>
    Vector3 normalScale;
    float inflatedSize = 1.6f;

    void Awake()
    {
        normalScale = gameObject.transform.localScale;
    }

    public void inflateEffect()
    {
        LeanTween.scale(gameObject, normalScale * inflatedSize, 0.3f).setEase(LeanTweenType.easeOutBack);
    }

    public void resetScale()
    {
        gameObject.transform.localScale = normalScale;
    }

    public void forceInflateeffectOff()
    {
        LeanTween.scale(gameObject, normalScale, 0.3f).setEase(LeanTweenType.easeInBack);
    }
}
