/*
 * Builds a grid of NGUI tile sprites under Parent and plays screen-transition animations by
 * sweeping a growing shape across that grid. Start must run first, because it fills m_tiles and
 * m_tilesEnabled. Type is read both in Start and in ShowFade, and it picks the tile prefab as well
 * as the sweep. Each sweep is a coroutine that waits briefly, then collects the tiles newly
 * covered by a band or circle. It flags those tiles so later steps skip them and starts their
 * tweens. It then restarts itself with the shape moved or enlarged.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class TransitionManager : MonoBehaviour {

	public GameObject Parent;
	public CameraFade.AnimationType Type;
	public int FadeScreenHeight; //rows 
	public int FadeScreenWidth; //columns

	/// <summary>
	/// Maps each animation type to the prefab path passed when instantiating tiles. Type must be
	/// one of these six keys, or the lookup in Start throws KeyNotFoundException.
	/// </summary>
	private Dictionary<CameraFade.AnimationType, string> m_AnimTypeToString;

	//row. column
	private GameObject[][] m_tiles;
	/// <summary>
	/// Parallel to m_tiles, and set to true once a sweep step claims a tile. Nothing here clears
	/// it, so each tile is claimed at most once.
	/// </summary>
	private bool[][] m_tilesEnabled;


	// Use this for initialization
	public void Start () {
		// Inspector values are overwritten here, so the grid is always 15 rows by 17 columns, 255
		// tiles in all.
		FadeScreenHeight = 15;
		FadeScreenWidth = 17;

		m_AnimTypeToString = new Dictionary<CameraFade.AnimationType, string> ();
		m_AnimTypeToString.Add (CameraFade.AnimationType.DefaultMicro, "Macro3/Feedbacks/UnFadeFromCenterTile");
		m_AnimTypeToString.Add (CameraFade.AnimationType.LavaMicro, "Macro3/Feedbacks/UnFadeLavaLevel");
		m_AnimTypeToString.Add (CameraFade.AnimationType.RainMicro, "Macro3/Feedbacks/UnFadeRainLevel");
		m_AnimTypeToString.Add (CameraFade.AnimationType.Fade, "Macro3/Feedbacks/FadeTile");
		m_AnimTypeToString.Add (CameraFade.AnimationType.UnFade, "Macro3/Feedbacks/UnFadeTile");
		m_AnimTypeToString.Add (CameraFade.AnimationType.UnFadeMicro, "Macro3/Feedbacks/FadeTile");

		// Spacing between tile centres. Odd rows are shifted half a column to the left, which
		// gives a staggered, hexagon-style layout.
		float widthDeslocation = 113;
		float heightDeslocation = 90.6f;
		int xTransition = -2;
		int yTransition = -2;
		int xPos = 26;
		int yPos = 0;
		
		//creates the tiles with filters from the right to the left, 
		//and top to the down

		m_tiles = new GameObject[FadeScreenHeight][];
		m_tilesEnabled = new bool[FadeScreenHeight][];

		for (int i = 0; i < FadeScreenHeight; i++) {

			float height = 0 + yPos;
			float width =  0 + xPos;
			
			if (i%2 == 1) {
				height = 0 + yPos;
				width = -widthDeslocation/2 + xPos;
			}

			m_tiles [i] = new GameObject[FadeScreenWidth];
			m_tilesEnabled [i] = new bool[FadeScreenWidth];
			
			for (int j = 0; j < FadeScreenWidth; j++) {
				// Tile (0,0) lands at x = -2*113 + 26 = -200, y = 2*90.6 = 181.2. Tile (1,0) lands
				// at x = -226 - 56.5 + 26 = -256.5, y = 90.6. Each row steps down by 90.6,
				// reaching -1087.2 at row 14.
				Vector3 pos = new Vector3 ((xTransition + j)* widthDeslocation + width,(-yTransition - i)* heightDeslocation + height,0);
				
				GameObject go = GameObjectExtension.Instantiate(m_AnimTypeToString[Type], Parent.transform.position, Quaternion.identity);
				
				go.transform.parent = Parent.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = pos;
				go.name = "tile_"+i+"_"+j;

				// A high depth makes the tiles draw above NGUI widgets with lower depth.
				go.GetComponent<UISprite>().depth = 20000;
				
				m_tiles[i][j] = go;
				m_tilesEnabled[i][j] = false;
			}
		}
	}
	
	/// <summary>
	/// Chooses the sweep from the Type field. Only the three micro types start a coroutine; Fade,
	/// UnFade and UnFadeMicro start nothing.
	/// </summary>
	public void ShowFade(bool fadeIn, CameraFade.AnimationType type, GameObject parent){	
		if(Type == CameraFade.AnimationType.DefaultMicro){
			//centersingle	
			StartCoroutine(LaunchFadeFromCenter(0.1f, new Vector3(-200, -1200, 0)));
		}
		else if(Type == CameraFade.AnimationType.LavaMicro){
			//microplanet
			StartCoroutine(LaunchFadeLavaLevel(0.075f, new List<GameObject>(), FadeScreenHeight, FadeScreenWidth ,
			                                   new Vector3(-200.5f, -1000.4f, 0), 3));
		}
		else if(Type == CameraFade.AnimationType.RainMicro){
			StartCoroutine(LaunchFadeRainLevel(0.075f, new Vector3(1400,-800,0), 3));
		}	
	}

	/// <summary>
	/// Waits time seconds, then tweens the tile to position over 10.75 seconds.
	/// </summary>
	private IEnumerator TransformHexPosition(float time, GameObject hexagon, Vector3 position) {
		
		yield return new WaitForSeconds(time);
		TweenPosition.Begin(hexagon,0.75f + 10f, position);
	}
	
	/// <summary>
	/// After the delay, enables the tile's second to fourth TweenColor components, its TweenScale
	/// and its TweenRotation. It also tweens the tile 100 units up from where it stands. The prefab
	/// therefore needs at least four TweenColor components.
	/// </summary>
	private IEnumerator ChangeHexColor(float time, GameObject hexagon, Color color) {
		
		yield return new WaitForSeconds(time);
		
		// Unity's bool test on the object skips tiles destroyed during the wait.
		if (hexagon) {
			hexagon.GetComponents<TweenColor>()[1].enabled = true;
			hexagon.GetComponents<TweenColor>()[2].enabled = true;
			hexagon.GetComponents<TweenColor>()[3].enabled = true;
			
			
			hexagon.GetComponent<TweenScale>().enabled = true;
			hexagon.GetComponent<TweenRotation>().enabled = true;
			
			hexagon.GetComponent<TweenPosition>().from = hexagon.transform.localPosition;
			Vector3 newPos = new Vector3();
			newPos.x = hexagon.transform.localPosition.x;
			newPos.y = hexagon.transform.localPosition.y + 100;
			
			hexagon.GetComponent<TweenPosition>().to = newPos;
			hexagon.GetComponent<TweenPosition>().enabled = true;
		}	
	}
	
	private IEnumerator ChangeHexColorRain(float time, GameObject hexagon) {
		
		yield return new WaitForSeconds(time);
		
		if (hexagon) {
			// The tile needs at least two TweenScale components on itself or its children.
			hexagon.GetComponentsInChildren<TweenScale>()[0].enabled = true;
			hexagon.GetComponentsInChildren<TweenScale>()[1].enabled = true;
			hexagon.GetComponent<TweenRotation>().enabled = true;
			hexagon.GetComponent<TweenColor>().enabled = true;
			
			hexagon.GetComponent<TweenPosition>().from = hexagon.transform.localPosition;
			int x = 2000;
			int y = 1000;
			
			// Tiles above y = 0 or right of x = 1150 fly up and to the right by (2000, 1000); all
			// others fly down and to the left by the same amount. For example, the tile at (-200,
			// 181.2) ends at (1800, 1181.2).
			if (hexagon.transform.localPosition.y > 0 || hexagon.transform.localPosition.x > 1150) {
				x *= -1;
				y *= -1;
			}
			
			Vector3 newPos = new Vector3();
			newPos.x = hexagon.transform.localPosition.x - x;
			newPos.y = hexagon.transform.localPosition.y - y;
			
			hexagon.GetComponent<TweenPosition>().to = newPos;
			hexagon.GetComponent<TweenPosition>().enabled = true;
		}	
	}
	
	private bool Colliding(Vector3 point, Vector3 circle,int radius){
		
		// Compares squared distance in x and y only, ignoring z, so no square root is needed.
		// radius*radius stays within int range: 2013 squared is 4,052,169.
		float distancesquared = (circle.x - point.x) * (circle.x - point.x) + (circle.y - point.y) * (circle.y - point.y);
		
		if (distancesquared <= radius * radius)
			return true;
		else
			return false;
	}
	
	private bool AABBCollision(Vector3 point, Vector3 rect){
		
		// An inclusive box whose lower corner is rect's x and y, 4000 units wide and 50 units
		// tall.
		if (point.x >= rect.x && point.x <= rect.x + 4000 && point.y >= rect.y && point.y <= rect.y + 50)
			return true;
		else
			return false;
	}
	
	private IEnumerator LaunchFadeLavaLevel(float time, List<GameObject> neighborsList, int fadeScreenheigth, int fadeScreenWidth, Vector3 circle, int radius){
		
		// Each step waits a third of time, which is 0.025 s for the 0.075 s passed by ShowFade.
		yield return new WaitForSeconds(time/3);
		// The incoming list is replaced, so each step holds only the tiles it claims itself.
		neighborsList = new List<GameObject>();
		
		for (int y = 0; y < FadeScreenHeight; y++) {
			for (int x = 0; x < FadeScreenWidth; x++) {
				// A tile is claimed only if its scale tween is not already running and no earlier
				// step has flagged it.
				if (!m_tiles[y][x].GetComponent<TweenScale>().enabled && !m_tilesEnabled[y][x]
				    && Colliding(m_tiles[y][x].transform.localPosition, circle, radius)) {
					neighborsList.Add(m_tiles[y][x]);
					m_tilesEnabled[y][x] = true;
				}
			}
		}
		
		foreach (GameObject go in neighborsList) {
			// Each claimed tile starts its tweens 0.1 s later.
			StartCoroutine(ChangeHexColor(0.1f, go, new Color(88, 57, 37)));
		}
		
		// The radius grows by 30 per step: 3, 33, … up to 1983, then one final step at 2013, which
		// makes 68 steps. The compound assignment passes the enlarged value.
		if (radius < 2000)
			StartCoroutine(LaunchFadeLavaLevel(time, neighborsList, fadeScreenheigth, fadeScreenWidth, circle, radius += 30));
	}
	
	private IEnumerator LaunchFadeFromCenter(float time, Vector3 rect){
		
		// Waits a quarter of time, which is 0.025 s for the 0.1 s passed by ShowFade.
		yield return new WaitForSeconds(time/4);
		List<GameObject> neighborsList = new List<GameObject> ();

		for (int y = 0; y < FadeScreenHeight; y++) {
			for (int x = 0; x < FadeScreenWidth; x++) {
				if (AABBCollision (m_tiles [y] [x].transform.localPosition, rect) && 
				    !m_tiles [y] [x].GetComponent<TweenScale>().enabled && !m_tilesEnabled[y][x]) {
					neighborsList.Add (m_tiles [y] [x]);
					m_tilesEnabled [y] [x] = true;
					
				}
			}
		}

		foreach (GameObject go in neighborsList) {
			go.GetComponent<TweenScale> ().enabled = true;
			go.GetComponent<TweenRotation> ().enabled = true;
			go.GetComponent<TweenColor> ().enabled = true;
		}
		
		// The band starts at y = -1200 and rises 30 units per step. Because the band is 50 units
		// tall, consecutive bands overlap, and the flags prevent double claims. The last step runs
		// at y = 120, right after the step at 90.
		if (rect.y < 100)
		{
			rect.y += 30;
			StartCoroutine (LaunchFadeFromCenter (time, rect));	
		}
	}
	
	private IEnumerator LaunchFadeRainLevel(float time, Vector3 circle, int radius){
		
		// Waits a quarter of time, which is about 0.019 s for the 0.075 s passed by ShowFade.
		yield return new WaitForSeconds(time/4);
		List<GameObject> neighborsList = new List<GameObject> ();
		
		for (int y = 0; y < FadeScreenHeight; y++) {
			for (int x = 0; x < FadeScreenWidth; x++) {
				if (Colliding(m_tiles[y][x].transform.localPosition, circle, radius) && 
				    !m_tiles [y] [x].GetComponent<TweenScale>().enabled && !m_tilesEnabled[y][x]) {
					neighborsList.Add (m_tiles [y] [x]);
					m_tilesEnabled [y] [x] = true;
				}
			}
		}
		
		foreach (GameObject go in neighborsList) {
			StartCoroutine(ChangeHexColorRain(0.1f, go));
		}
		
		// Grows the circle the same way as the lava sweep: 68 steps, from radius 3 to 2013.
		if (radius < 2000)
			StartCoroutine (LaunchFadeRainLevel (time, circle, radius+=30));
		
	}
}
