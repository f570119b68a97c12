/*
 * Shakes this object by chaining short LeanTween moves between two fixed points.
 */
using UnityEngine;

public class ShakeEffect : Persistent<ShakeEffect>
{

    LTDescr tween;
    int count = 0;

    float shakeX=1;
    float shakeY=1;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// One call runs 17 out-and-back pairs, since the chain repeats while count is below 16: 34
    /// moves of 0.04 s, about 1.36 s in all. Moves go to (-1,-1) and then (1,1) as absolute
    /// positions, so the object ends at (1,1).
    /// </summary>
    public void shakeEffect()
    {
        shakeX *= -1;
        shakeY *= -1;
        tween = LeanTween.move(this.gameObject, new Vector2(shakeX, shakeY), 0.04f);
        tween.setOnComplete(camerashakemoveContinues2);
    }
    void camerashakemoveContinues2()
    {
        shakeX *= -1;
        shakeY *= -1;
        tween = LeanTween.move(this.gameObject, new Vector2(shakeX, shakeY), 0.04f);
        tween.setOnComplete(camerashakechain);
    }
    void camerashakechain()
    {
        if (count < 16)
        {
            shakeEffect();
            count++;
        }
        else
        {
            count = 0;
        }
    }
    void camerashakeEnd()
    {
    }

}
