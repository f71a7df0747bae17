/*
 * Keeps a sprite's outline points and triangle indices in normalized 0–1 coordinates, draws them
 * as scene gizmos, and converts points between that space and world positions centered on the
 * sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteToMesh : MonoBehaviour {
	[HideInInspector]
	public List<Vector2> UVPoints = new List<Vector2>();
	public List<Vector2> Points;
	public int Pivot;
	public List<int> Triangles;
	/// <summary>
	/// Compared with the triangle loop index in OnDrawGizmos, which steps by 3, so a triangle is
	/// selected by the position of its first index, e.g. 6 for the third triangle.
	/// </summary>
	public int SelectedTriangle;
	public Material material;
	[HideInInspector]
	public string spriteName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos()
	{
		for (int i =0; i < UVPoints.Count; i++)
		{
			Vector2 p1 = UVPoints[i];
			Vector2 p2 = UVPoints[(i + 1) % UVPoints.Count];

			
			Vector3 sp1 = GetPointPosition(p1);
			Vector3 sp2 = GetPointPosition(p2);
			Gizmos.DrawLine(sp1, sp2);
		}

		if (Triangles == null) return;
		
		for (int i =0; i < Triangles.Count; i+= 3)
		{
			// Every entry of Triangles must be a valid index into UVPoints.
			Vector2 p1 = UVPoints[Triangles[i]];
			Vector2 p2 = UVPoints[Triangles[i + 1]];
			Vector2 p3 = UVPoints[Triangles[i + 2]];
			
			Vector3 sp1 = GetPointPosition(p1);
			Vector3 sp2 = GetPointPosition(p2);
			Vector3 sp3 = GetPointPosition(p3);
			
			Gizmos.color = Color.green;
			Gizmos.DrawLine(sp1, sp2);
			Gizmos.DrawLine(sp2, sp3);
			Gizmos.DrawLine(sp3, sp1);
			if (SelectedTriangle == i)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawSphere((sp1 + sp2 + sp3) / 3, 0.01f);
			}
			else
				Gizmos.DrawSphere((sp1 + sp2 + sp3) / 3, 0.01f);
		}
	}
	
	/// <summary>
	/// Computes (v - 0.5) times the sprite size in units, plus the transform position. A
	/// 200-pixel-wide sprite at 100 pixels per unit maps v.x 0 to -1 and v.x 1 to +1. Rotation and
	/// scale are not applied.
	/// </summary>
	public Vector3 GetPointPosition(Vector2 v)
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		return transform.position + new Vector3(v.x * sr.sprite.rect.width/ sr.sprite.pixelsPerUnit - sr.sprite.rect.width / (2 * sr.sprite.pixelsPerUnit), 
		                                        v.y * sr.sprite.rect.height/ sr.sprite.pixelsPerUnit - sr.sprite.rect.height/ (2* sr.sprite.pixelsPerUnit),
		                                        0);
	}

	/// <summary>
	/// Inverse of GetPointPosition: for a 2-unit-wide sprite, a world x offset of 0.5 gives (0.5 +
	/// 1) / 2 = 0.75.
	/// </summary>
	public Vector2 WorldToScreen(Vector3 newPoint)
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		newPoint -= transform.position;
		Vector2 v = new Vector2((newPoint.x + sr.sprite.rect.width / (2* sr.sprite.pixelsPerUnit))/ (sr.sprite.rect.width / sr.sprite.pixelsPerUnit), 
		              (newPoint.y + sr.sprite.rect.height/ (2* sr.sprite.pixelsPerUnit)) /  (sr.sprite.rect.height/ sr.sprite.pixelsPerUnit));
		return v;
	}

	public void SetPointPosition(int i, Vector3 newPoint)
	{
		Points[i] = WorldToScreen(newPoint);
	}

	public void InsertPoint(int i, Vector3 worldPosition)
	{
		Points.Insert(i, WorldToScreen(worldPosition));
	}
}
