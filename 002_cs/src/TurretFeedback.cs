/*
 * Draws a turret's aiming feedback: a target marker at the aimed point plus Vectrosity lines
 * running from the turret toward it. InitializePosition has to run first, because it creates the
 * marker that SetWarningObectFade and InternalKill use. DrawLineFeedback then draws the segment
 * near the target and the dashed line. UpdateLineColor and SetWarningObectFade fade these by a
 * value from 0 to 1. Each VectorLine is created on its first draw and afterwards only has its mesh
 * updated, until InternalKill destroys the lines and lets the marker play "Disappear" before
 * removal.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class TurretFeedback
{
	public Material LineVectorMaterial;
    public int factionId;
	/// <summary>
	/// A colour buffer reused across calls; UpdateLineColor clears and refills it each time.
	/// </summary>
	List<Color> m_colorsTab = new List<Color> ( 100 );

	GameObject m_canonCoroutine;

	VectorLine m_warningLine   = null;
	VectorLine m_warningLineTransparent = null;
	VectorLine m_warningLineP = null;
	VectorLine m_warningLineE = null;
	GameObject m_warningObject = null;

	public TurretFeedback ()
	{
		m_canonCoroutine = new GameObject ();
		m_warningLine = null;
		m_warningLineP = null;
		m_warningLineE = null;
	}

	public GameObject WarningObject { get { return m_warningObject; } }

    public void InitializePosition(Vector3 position)
    {
        m_warningObject = GameObjectExtension.Instantiate("TargetTank", position, Quaternion.identity);
        m_warningObject.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "Appear";
        m_warningObject.GetComponentInChildren<SpriteAnimable>().enabled = true;

        Material targetAtlas = Resources.Load("RuntimeModification/Materials/TargetTankAtlasSelf") as Material;
        // Only the controlled player's own faction gets the TargetTankAtlasSelf material; other
        // factions keep the prefab's material.
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            foreach (Renderer r in m_warningObject.GetComponentsInChildren<Renderer>())
            {
                r.material = targetAtlas;

            }
        }
    }
	public void UpdateLineColor  ( float value )
	{

		// Thirty points make 15 two-point segments, so the loop below builds one colour per dash
		// of the dashed line.
		int nPointsWarning = 30;

		// The alpha goes from 0.1 at value 0 down to 0 at value 1.
		Color lineColorTransparent = new Color(150,150,150,0.1f*(1f-value));
		
		//opaque
		float opaque = 1f;
        m_colorsTab.Clear();

		for(float i =0; i< nPointsWarning/2; i++){
			
			// Opaque dashes fade with value but never drop below 0.2 alpha. For example, value 0.5
			// gives 0.5, and value 0.9 is clamped to 0.2.
			float valueFade = Mathf.Clamp(1f-value,0.2f,1f);

            m_colorsTab.Add(new Color(150, 150, 150, opaque * valueFade));

		}


        // Colours can only be applied once DrawLine has created the lines; before that, the buffer
        // is filled and then left unused.
        if (m_warningLine == null)
        {
            return;
        }
        m_warningLine.SetColors(m_colorsTab);

        if (m_warningLineTransparent == null)
        {
            return;
        }
		m_warningLineTransparent.SetColor ( lineColorTransparent );
	}


	void DrawLineFromWarning ( Vector3 from, Vector3 to )
	{

 		// This segment covers the last quarter of the path, from 75% of the way up to the target.
 		Vector3[] linepoints = new Vector3[2] {
			Vector3.Lerp( from, to, 0.75f),
			Vector3.Lerp( from, to, 1.0f)
		};
		
		int i = 0;
		int j =0;
		int nPointsAux = 25*2; //in vectorlines, one line is composed by 2 points
		
		Vector3[] points = new Vector3[nPointsAux];
        Color[] colorsAux = new Color[nPointsAux / 2];
		
		//opaque
		for(float factor = 1f; factor > 0.15f ; factor -= 0.04f){

			points[i++] = Vector3.Lerp(linepoints[0], linepoints[1], factor);
			points[i++] = Vector3.Lerp(linepoints[0], linepoints[1], factor - 0.04f);
			// The alpha equals the factor, so the piece touching the target is opaque and it fades
			// toward the 75% point.
			colorsAux[j++]= new Color ( 150, 150, 150, factor);
		}

		if ( m_warningLineE == null ) {	
			m_warningLineE = new VectorLine ( "LineVector", points, colorsAux, LineVectorMaterial,0.5f ) ;
		} else {
			m_warningLineE.UpdateMesh(points);           
		}
		
		// Drawn flat just above the target's height.
		m_warningLineE.Draw3DFlat( to.y + 0.01f );
	}

	void DrawLineFromCanon ( Vector3 from, Vector3 to )
	{
		
		Vector3[] linepoints = new Vector3[2] {
			from,
			Vector3.Lerp( from, to, 0.25f)
		};
		
		int i = 0;
		int j =0;
		int nPointsAux = 25*2; //in vectorlines, one line is composed by 2 points
		
		Vector3[] points = new Vector3[nPointsAux];
        Color[] colorsAux = new Color[nPointsAux / 2];
		
		//opaque
		for(float factor = 1f; factor > 0.15f ; factor -= 0.05f){
			
			// It interpolates from the 25% point back to the turret, so factor 1 (opaque) sits at
			// the turret and the line fades toward the 25% point.
			points[i++] = Vector3.Lerp(linepoints[1], linepoints[0], factor);
			points[i++] = Vector3.Lerp(linepoints[1], linepoints[0], factor - 0.05f);
			colorsAux[j++]= new Color ( 150, 150, 150, factor);
			
		}
		
		if ( m_warningLineP == null ) {	
			m_warningLineP = new VectorLine ( "LineVector", points, colorsAux, LineVectorMaterial, 0.5f ) ;
		} else {
			m_warningLineP.UpdateMesh(points);           
		}
		
		// Drawn just below the target's height.
		m_warningLineP.Draw3DFlat( to.y-0.01f  );
	}

	void DrawLine ( Vector3 from, Vector3 to )
	{
		
		int nPointsWarning = 30*1;
		
		// Both existing lines are resized to 30 points before their meshes are replaced, so they
		// match the arrays built below.
		if ( m_warningLine != null ) {
			m_warningLine.Resize( nPointsWarning );
		}
		if ( m_warningLineTransparent != null ) {
			m_warningLineTransparent.Resize( nPointsWarning );
		}

		
		Vector3 [] points = new Vector3[ nPointsWarning  ];
		Vector3 [] pointsTransparent = new Vector3[ nPointsWarning  ];
		int i = 0;
		int aux =0;
		
		//transparent
		Color lineColorTransparent = new Color(150,150,150,0.1f);
		
		//opaque
		Color[] colorsAux = new Color[nPointsWarning/2];
		
		int j =0;
		float tamDot = Vector3.Distance(to,from);
		float tamHalfC = tamDot/2;
		float tamC = tamDot/4;
		float opaque = 1f;
		// delta moves in steps of 2/30, and the delta = 0 step is skipped by the check below, so
		// drawing begins 2/30 of the way along. Each opaque dash spans [delta + 1/30, delta +
		// 2/30] and each transparent dash spans [delta, delta + 1/30], so the two lines alternate
		// along the path.
		for (float delta = 0; delta < 1f; delta += (1f/nPointsWarning)*2) {
			if(delta < 1 && delta > 0){
				
				if(Vector3.Distance(from, Vector3.Lerp(from,to, delta + 1f/nPointsWarning)) > tamC + tamHalfC ){
				}else if (Vector3.Distance(from, Vector3.Lerp(from,to, delta + 1f/nPointsWarning)) < tamC ){
				}
				

				points[ i ++ ] = Vector3.Lerp (from, to, delta + 1f/nPointsWarning);
				points[ i ++ ] = Vector3.Lerp (from, to, delta +  2f/nPointsWarning);
				colorsAux[j++]= new Color(150,150,150,opaque);

				pointsTransparent[ aux ++ ] = Vector3.Lerp (from, to, delta );
				pointsTransparent[ aux ++ ] = Vector3.Lerp (from, to, delta + 1f/nPointsWarning);
			}
		}

        if (m_warningLine == null)
        {
            m_warningLine = new VectorLine("DashedWhiteLine", points, colorsAux, LineVectorMaterial, 0.5f, LineType.Discrete);
        }
        else
        {
            m_warningLine.UpdateMesh(points);
        }

        // The opaque and transparent dashed lines are both drawn flat at the target's height.
        m_warningLine.Draw3DFlat(to.y);

        if (m_warningLineTransparent == null)
        {
            m_warningLineTransparent = new VectorLine("WhiteTransparentDashedLine", pointsTransparent, lineColorTransparent, LineVectorMaterial, 0.5f, LineType.Discrete);
        }
        else
        {
            m_warningLineTransparent.UpdateMesh(pointsTransparent);
        }
        m_warningLineTransparent.Draw3DFlat(to.y);
	}
	
	
	/// <summary>
	/// Uses only x and y; z does not affect the result.
	/// </summary>
	float CalculateDistanceBetweenTwoPoints ( Vector3 p1, Vector3 p2 )
	{
		
		return Mathf.Sqrt((p2.x-p1.x)*(p2.x-p1.x)+(p2.y-p1.y)*(p2.y-p1.y));
	}
	/// <summary>
	/// Draws the end segment near the target first, then the dashed line along the whole path.
	/// </summary>
	public void DrawLineFeedback ( Vector3 from, Vector3 to )
	{
		DrawLineFromWarning(from, to);

		DrawLine ( from, to );
	}
	
	/// <summary>
	/// The sprite's own RGB is kept and only the alpha changes: 1 at value 0, down to 0.2 at value
	/// 1.
	/// </summary>
	public void SetWarningObectFade ( float value )
	{
		exSprite[] aux = m_warningObject.transform.GetComponentsInChildren<exSprite>();
		
		foreach ( exSprite c in aux )
		{
			Color transparentColor = c.color;
			c.renderer.material.color = new Color ( transparentColor.r , transparentColor.g , transparentColor.b ,  1f - 0.8f * value );
		}

	}
	

	/// <summary>
	/// The lines are passed by ref so Vectrosity can clear the fields. The marker created by
	/// InitializePosition plays "Disappear", and a DestroyDelay removes it two seconds later.
	/// </summary>
	public void InternalKill()
	{
		VectorLine.Destroy(ref m_warningLine);
		VectorLine . Destroy ( ref m_warningLineTransparent );
		VectorLine . Destroy (ref m_warningLineE);
		VectorLine . Destroy (ref m_warningLineP);
		WarningObject.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Disappear");
		WarningObject.AddComponent<DestroyDelay>();
		WarningObject.GetComponent<DestroyDelay>().TimeToLive_s = 2.0f;
	}
}
