/*
 * Keeps a territory's id, difficulty id and AI id, and hands all data and UI work to the single
 * TerritoriesEffect made in the constructor. InitData passes all three ids to the effect, and
 * AreaName and bUnlocked read or write the effect's own fields.
 */
using UnityEngine;

public class Territories
{
    private TerritoriesEffect m_effect;

    /// <summary>
    /// All three ids stay 1 until InitData sets them; ChangeTerrainDiffcultyAndAI later replaces
    /// only difficulty and AI.
    /// </summary>
    private int m_ID = 1;
    private int m_difficultId = 1;
    private int m_aiID = 1;

    public int ID
    {
        get { return m_ID; }
    }

    public string AreaName
    {
        get { return m_effect.AreaName; }
    }

    public bool bUnlocked
    {
        get { return m_effect.bUnlocked; }
        set { m_effect.bUnlocked = value; }
    }

    public Territories()
    {
        m_effect = new TerritoriesEffect();
    }

    public void InitData(int id, int difficultyID, int aiID)
    {
        m_ID = id;
        m_difficultId = difficultyID;
        m_aiID = aiID;

        m_effect.InitData(m_ID, m_difficultId, m_aiID);
    }
    
    public void InitUI(bool bUnlockedEffectDone)
    {
        m_effect.InitUI(bUnlockedEffectDone);
    }

    public void RefreshUI()
    {
        m_effect.RefreshUI();
    }

    /// <summary>
    /// The territory id is kept; only the new difficulty and AI pair is stored and passed to the
    /// effect.
    /// </summary>
    public void ChangeTerrainDiffcultyAndAI(int difficultyID, int AIid)
    {
        m_difficultId = difficultyID;
        m_aiID = AIid;

        m_effect.ChangeTerrainDiffcultyAndAI(m_difficultId, m_aiID);
    }

    public void ShowDefencePoint(bool isCreationMap = true)
    {
        m_effect.ShowDefencePoint(isCreationMap);
    }

    public void HideDefencePoint()
    {
        m_effect.HideDefencePoint();
    }

    /// <summary>
    /// The effect decides the result and writes pos through the ref argument.
    /// </summary>
    public bool GetUnlockedCenter(ref Vector3 pos)
    {
        return m_effect.GetUnlockedCenter(ref pos);
    }

    public void ShowAnimation()
    {
    }

    public bool IsUnlockedEffectDone()
    {
        return m_effect.IsUnlockedEffectDone();
    }

    public void ShowBump()
    {
        m_effect.ShowBump();
    }

}
