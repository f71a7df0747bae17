/*
 * Draws the aiming feedback for an area-effect tower: a target marker spawned from the
 * "TargetTank" prefab, plus Vectrosity lines laid flat between two points. factionId and
 * LineVectorMaterial must be set before InitializePosition runs, because it creates the marker and
 * picks its material by faction. DrawLineFeedback then redraws the fading end segment and the
 * dashed line on each call. Each VectorLine is created once and afterwards reused through
 * UpdateMesh. InternalKill destroys the lines and passes the marker to a DestroyDelay.
 */
using UnityEngine;
using Vectrosity;

	public class TowerAoeFeedback
	{
		
	public Material LineVectorMaterial;
	public int factionId;
	public SpriteAnimable m_SpriteAnimable;
	private GameObject  m_canonCoroutine;
	private VectorLine m_warningLine;
	private VectorLine m_warningLineTransparent;
	private VectorLine m_warningLineP;
	private VectorLine m_warningLineE;
	/// <summary>
	/// Null until InitializePosition spawns it; WarningObject, RenderUpdate callers and
	/// InternalKill all read it.
	/// </summary>
	private GameObject m_warningObject;

	/// <summary>
	/// Scratch buffers reused on every draw: the VectorLines are first built from these arrays, and
	/// later redraws refill them in place before calling UpdateMesh.
	/// </summary>
	private Vector3[] bordersLineE = new Vector3[2];
	private Vector3[] linesTab_1 = new Vector3[50];
	private Color[] colorsTab = new Color[25];
	
	private Vector3[] bordersLineP = new Vector3[2];
	private Vector3[] linesTab = new Vector3[30];
	private Vector3[] linesTransparentTab = new Vector3[30];
	private Color[] colorsTab_2 = new Color[15];

	public TowerAoeFeedback()
	{
		m_canonCoroutine = new GameObject();
		m_warningLine = null;
		m_warningLineP = null;
		m_warningLineE = null;
	}

	public GameObject WarningObject
	{
		get
		{
			return this.m_warningObject;
		}
	}

	public void InitializePosition(Vector3 position)
	{
		m_warningObject = GameObjectExtension.Instantiate("TargetTank", position, Quaternion.identity);
		m_SpriteAnimable = m_warningObject.GetComponentInChildren<SpriteAnimable>();
		m_SpriteAnimable.DefaultAnimation = "Appear";
		m_SpriteAnimable.enabled = true;
		Material mat = Resources.Load("RuntimeModification/Materials/TargetTankAtlasSelf") as Material;

	
		// Only the controlled player's own tower has its marker renderers switched to the loaded
		// material; other factions keep the prefab's material.
		if( factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)	
		{
			foreach(Renderer r in m_warningObject.GetComponentsInChildren<Renderer>())
			{
				r.material = mat;
			}
		}
	}

	private void DrawLineFromWarning(Vector3 from, Vector3 to)
	{
		// The segment covers only the last quarter of the from-to path, from t = 0.75 to t = 1.
		bordersLineE[0] = Vector3.Lerp(from, to, 0.75f);
		bordersLineE[1] = Vector3.Lerp(from, to, 1f);

		int cpt = 0;
		int colorCpt = 0;
		// Each pass writes one short piece from y to y - 0.04 along that quarter, with a colour
		// whose alpha equals y, so the piece at `to` is opaque and the pieces fade toward the 0.75
		// point; the loop ends once y falls to 0.15 or below, leaving the innermost part undrawn.
		for (float y = 1; y > 0.15f; y -= 0.04f)
		{
			linesTab_1[cpt++] = Vector3.Lerp(bordersLineE[0], bordersLineE[1], y);
			linesTab_1[cpt++] = Vector3.Lerp(bordersLineE[0], bordersLineE[1], y - 0.04f);
			colorsTab[colorCpt++] = new Color(150f,150f,150f, y);
		}

		// The first call creates the line from the buffers; later calls only push the refilled
		// points.
		if(m_warningLineE == null)
			m_warningLineE = new VectorLine("LineVector", linesTab_1, colorsTab, LineVectorMaterial, 0.5f);
		else
		{
			m_warningLineE.UpdateMesh (linesTab_1);
		}

		// Drawn 0.01 above the height DrawLine uses, so it sits just over the dashed lines.
		m_warningLineE.Draw3DFlat(to.y + 0.01f);
	}

	private void DrawLineFromCanon(Vector3 from, Vector3 to)
	{
		bordersLineP[0] = from;
		bordersLineP[1] = Vector3.Lerp(from, to, 0.25f);

		int cpt = 0;
		int colorCpt = 0;
		for (float y = 1; y > 0.15f; y -= 0.05f)
		{
			linesTab_1[cpt++] = Vector3.Lerp(bordersLineP[1], bordersLineP[0], y);
			linesTab_1[cpt++] = Vector3.Lerp(bordersLineP[1], bordersLineP[0], y - 0.05f);
			colorsTab[colorCpt++] = new Color(150f,150f,150f, y);
		}


		if(m_warningLineP == null)
			m_warningLineP = new VectorLine("LineVector", linesTab_1, colorsTab, LineVectorMaterial, 0.5f);
		else
		{
			m_warningLineP.UpdateMesh (linesTab_1);
		}
		
		m_warningLineP.Draw3DFlat(to.y - 0.01f);
	}

	private void DrawLine(Vector3 from, Vector3 to)
	{
		// Both dashed lines are resized to 30 points before refilling, matching the length of
		// linesTab and linesTransparentTab.
		int nbStep = 30;
		if(null != m_warningLine)
			m_warningLine.Resize(nbStep);
		if(null != m_warningLineTransparent)
			m_warningLineTransparent.Resize(nbStep);

		int	cpt = 0; 
		int cptTransparent = 0; 
		Color colorTransparent = new Color(150f,150f,150f, 0.1f);

		int colorCpt = 0; 

		float intensity = 1f; 

		// Steps in 2/30 increments, and each pass emits a solid dash and a faint dash: for
		// stepStart = 2/30, the faint dash covers 2/30 to 3/30 and the solid one 3/30 to 4/30, so
		// the two lines alternate along the path.
		for (float stepStart = 0f; stepStart < 1f; stepStart += (2f / nbStep)  ) 
		{
			// The pass at stepStart = 0 is skipped, which leaves the first 2/30 of the path next
			// to `from` without dashes.
			if( stepStart < 1f && stepStart > 0f)
			{
				linesTab[cpt++] = Vector3.Lerp(from, to, (stepStart + 1f / nbStep));
				linesTab[cpt++] = Vector3.Lerp(from, to, (stepStart + 2f / nbStep));

				colorsTab_2[colorCpt++] = new Color(150f,150f,150f, intensity);

				linesTransparentTab[cptTransparent++] = Vector3.Lerp(from, to, stepStart );
				linesTransparentTab[cptTransparent++] = Vector3.Lerp(from, to, (stepStart + 1f / nbStep));
			}
		}

		if(m_warningLine == null)
		{
			// LineType.Discrete draws each consecutive pair of points as a separate segment, which
			// is what produces the gaps between dashes.
			m_warningLine = new VectorLine("DashedWhiteLine", linesTab, colorsTab_2, LineVectorMaterial, 0.5f, LineType.Discrete);
		}
		else
		{
			m_warningLine.UpdateMesh(linesTab);
		}
		
		m_warningLine.Draw3DFlat(to.y);

		if(m_warningLineTransparent == null)
		{
			m_warningLineTransparent = new VectorLine("WhiteTransparentDashedLine", linesTransparentTab, colorTransparent, LineVectorMaterial, 0.5f, LineType.Discrete);
        }
        else
        {
            m_warningLineTransparent.UpdateMesh(linesTransparentTab);
        }
        
        m_warningLineTransparent.Draw3DFlat(to.y);
	}
	
	private float CalculateDistanceBetweenTwoPoints(Vector3 p1, Vector3 p2)
	{
		return Mathf.Sqrt((p2.x - p1.x) * (p2.x - p1.x) - (p2.y - p1.y) * (p2.y - p1.y));
	}

	/// <summary>
	/// Called once with equal points at construction and later from RenderUpdate; only the
	/// warning-end segment and the dashed lines are drawn here.
	/// </summary>
	public void DrawLineFeedback(Vector3 from, Vector3 to)
	{
		DrawLineFromWarning(from, to);
		DrawLine(from, to);
	}

	public void InternalKill()
	{
		// The lines go first; the marker is not destroyed here but given a DestroyDelay with
		// TimeToLive_s = 2 after Disappear starts.
		VectorLine.Destroy(ref this.m_warningLine);
		VectorLine.Destroy(ref this.m_warningLineTransparent);
		VectorLine.Destroy(ref this.m_warningLineE);
		VectorLine.Destroy(ref this.m_warningLineP);

		m_SpriteAnimable.PlayAnimation("Disappear");
		WarningObject.AddComponent<DestroyDelay>().TimeToLive_s = 2;
	}
}
