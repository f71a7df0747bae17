// Stand-in for uniSWF: MovieClipBehaviour, plays a MovieClip on its object at the clip's frame rate.
using UnityEngine;
using pumpkin.swf;

public class MovieClipBehaviour : MonoBehaviour
{
	public float fps = 24f;
	/// Frame to hold at the start; 0 plays.
	public int gotoAndStopFrame;
	public Color colorTransform = Color.white;
	public MovieClip movieClip = new MovieClip();

	float mTime;

	void Start() { if (gotoAndStopFrame > 0) movieClip.gotoAndStop(gotoAndStopFrame); }

	void Update()
	{
		mTime += Time.deltaTime;
		float step = 1f / fps;
		while (mTime >= step)
		{
			mTime -= step;
			movieClip.enterFrame();
		}
	}
}
