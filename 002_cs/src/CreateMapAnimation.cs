/*
 * Slides groups of map UI objects off screen and back using 0.3 s position tweens. Start records
 * each object's local position under its name. ShowDefenceViews moves every left, right, bottom
 * and top object 200 units outward, and the back button 200 units right. HideDefenceViews tweens
 * them all back to the recorded spots. Show and Hide depend on Start having run, and each object
 * must still have the name it had at that point.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateMapAnimation : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	public static CreateMapAnimation Instance;
	
	public List<GameObject>		leftObjs;
	public List<GameObject> 	rightObjs;
	public List<GameObject> 	buttomObjs;
	public List<GameObject> 	topObjs;
	public GameObject backBtn;
	
	/// <summary>
	/// Resting local positions keyed by GameObject name. Names must be unique across all four
	/// lists, because Dictionary.Add throws on a repeated key.
	/// </summary>
	Dictionary<string,Vector3> positions;
	/// <summary>
	/// Resting local position of the back button; Show offsets it by 200 on x and Hide returns it
	/// here.
	/// </summary>
	Vector3 bacKBtnPos;
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		if( null != backBtn )
			bacKBtnPos = backBtn.transform.localPosition;
		
		positions = new Dictionary<string,Vector3>();
		if(null != leftObjs){
			for(int i=0;i<leftObjs.Count;i++)
				positions.Add( leftObjs[i].name, leftObjs[i].transform.localPosition ); 
		}
		if(null != rightObjs){
			for(int i=0;i<rightObjs.Count;i++)
				positions.Add( rightObjs[i].name, rightObjs[i].transform.localPosition ); 
		}
		if(null != buttomObjs){
			for(int i=0;i<buttomObjs.Count;i++)
				positions.Add( buttomObjs[i].name, buttomObjs[i].transform.localPosition ); 
		}
		if(null != topObjs){
			for(int i=0;i<topObjs.Count;i++)
				positions.Add( topObjs[i].name, topObjs[i].transform.localPosition ); 
		}
	}

	void Destroy()
	{
		positions.Clear();
	}
	/// <summary>
	/// Each object moves relative to its recorded rest position, not its current one, so calling
	/// this twice or during a Hide tween still ends at rest plus 200. For example, a left object
	/// resting at x=-300 tweens to x=-500.
	/// </summary>
	public void ShowDefenceViews()
	{
		if( null != backBtn )
		TweenPosition.Begin(backBtn, 0.3f, new Vector3(bacKBtnPos.x+200, bacKBtnPos.y, bacKBtnPos.z));
		
		Vector3 p;
		if(null != leftObjs){
			for(int i=0;i<leftObjs.Count;i++){
				p = positions[ leftObjs[i].name ];
				TweenPosition.Begin(leftObjs[i], 0.3f, new Vector3(p.x-200, p.y, p.z));
			}
		}
		if(null != rightObjs){
			for(int i=0;i<rightObjs.Count;i++){
				p = positions[ rightObjs[i].name ];
				TweenPosition.Begin(rightObjs[i], 0.3f, new Vector3(p.x+200, p.y, p.z));
			}
		}
		if(null != buttomObjs){
			for(int i=0;i<buttomObjs.Count;i++){
				p = positions[ buttomObjs[i].name ];
				TweenPosition.Begin(buttomObjs[i], 0.3f, new Vector3(p.x, p.y-200, p.z));
			}
		}
		if(null != topObjs){
			for(int i=0;i<topObjs.Count;i++){
				p = positions[ topObjs[i].name ];
				TweenPosition.Begin(topObjs[i], 0.3f, new Vector3(p.x, p.y+200, p.z));
			}
		}
	}
	
	/// <summary>
	/// Returns every object to the position captured in Start; a name not captured then throws
	/// KeyNotFoundException at the lookup.
	/// </summary>
	public void HideDefenceViews()
	{
		if( null != backBtn )
		TweenPosition.Begin(backBtn, 0.3f, new Vector3(bacKBtnPos.x, bacKBtnPos.y, bacKBtnPos.z));
		
		Vector3 p;
		if(null != leftObjs){
			for(int i=0;i<leftObjs.Count;i++){
				p = positions[ leftObjs[i].name ];
				TweenPosition.Begin(leftObjs[i], 0.3f, p );
			}
		}
		if(null != rightObjs){
			for(int i=0;i<rightObjs.Count;i++){
				p = positions[ rightObjs[i].name ];
				TweenPosition.Begin(rightObjs[i], 0.3f, p );
			}
		}
		if(null != buttomObjs){
			for(int i=0;i<buttomObjs.Count;i++){
				p = positions[ buttomObjs[i].name ];
				TweenPosition.Begin(buttomObjs[i], 0.3f, p );
			}
		}
		if(null != topObjs){
			for(int i=0;i<topObjs.Count;i++){
				p = positions[ topObjs[i].name ];
				TweenPosition.Begin(topObjs[i], 0.3f, p );
			}
		}
	}
}
