/*
 * Badge holder that shows at most one of three icons: every setter hides all three through
 * clearIcon before activating its own.
 */
using UnityEngine;

public class NewPastilleBehavior : MonoBehaviour 
{
	public GameObject StarIcon;
	public GameObject NewIcon;
    public GameObject HelpIcon;
	
	// Update is called once per frame
	public void Update (){}
		
    public void clearIcon()
	{
		StarIcon.SetActive (false);
		NewIcon.SetActive (false);
        HelpIcon.SetActive(false);
	}
	
    public void setStarIcon()
	{
		this.clearIcon ();		
		StarIcon.SetActive (true);
	}
	
	public void setNewIcon()
	{
		this.clearIcon ();		
		NewIcon.SetActive (true);
	}

    public void setHelpIcon()
    {
        this.clearIcon();
        HelpIcon.SetActive(true);
    }

    /// <summary>
    /// Applies the same world rotation to all three icons, hidden ones included.
    /// </summary>
    public void SetIconRotation(Quaternion quaternion)
    {
        StarIcon.transform.rotation = quaternion;
        NewIcon.transform.rotation = quaternion;
        HelpIcon.transform.rotation = quaternion;
    }
}
