/*
 * Sets the label and colour of a child Text object named "Text".
 */
using UnityEngine;
using UnityEngine.UI;

public class TextClipHandler : MonoBehaviour
{
    Transform text;
    void Start()
    {

    }

    public void activateClip(string textasComment)
    {
        text = this.gameObject.transform.FindChild("Text");
        text.GetComponent<Text>().text = textasComment;
    }
    public void changeFontColor(Color32 color)
    {
        // Uses the reference cached by activateClip, which must be called first.
        text.GetComponent<Text>().color = color;
    }

    void onComplete()
    {
    }

    void resetScaleCompleted()
    {
        Destroy(this.gameObject);

    }
}
