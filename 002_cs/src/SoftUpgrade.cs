/*
 * A dismissable notice: SetText fills its label and ClickOK destroys the whole object.
 */
using UnityEngine;

public class SoftUpgrade : MonoBehaviour 
{
    public UILabel LabelText;

    public void ClickOK()
    {
        GameObject.Destroy(gameObject);
    }

    internal void SetText(string text)
    {
        LabelText.text = text;
    }
}
