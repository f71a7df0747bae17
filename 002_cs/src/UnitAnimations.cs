/*
 * Extends Unit with per-frame animation upkeep, lookups over its Animations list, and a faction
 * check that tags the unit as player or opponent. RenderUpdate drives UpdateAnimations, which
 * ticks each animation with the frame delta and drops finished ones, while the lookups scan the
 * same list in order. GetPlayerTag also gates SendDeadEnergy, so only opponent units credit kill
 * energy.
 */
using UnityEngine;
using dataconfig;
using Assets.Code.Gameplay.AI;
using Assets.Code;

public partial class Unit
{
    protected virtual void SendDeadEnergy()
    {
        if (GetPlayerTag() == CorePlayPlayerTag.Opponent && EnegryDataManager.Instance != null)
        {
            float deadEnergy = PartBattleUnitInfo.UnitInfo.deadEnergy;
            EnegryDataManager.Instance.AddEnemyKillEnegry(Position, deadEnergy);
        }
    }

    public virtual void RenderUpdate()
    {
        UpdateAnimations();
    }

    protected void UpdateAnimations()
    {
        // Walks backward so RemoveAt(i) cannot shift entries not yet visited; an animation whose
        // Update returns false is dropped.
        for (int i = Animations.Count - 1; i >= 0; --i)
        {
            if (!Animations[i].Update(this, Time.deltaTime))
            {
                Animations.RemoveAt(i);
            }
        }
    }

	public T GetAnimation<T>() where T : class
	{
        // Only this lookup tolerates a null list; the others read Animations.Count directly and
        // would throw.
        if (Animations == null)
        {
            return null;
        }

        int count = Animations.Count;
        for (int i = 0; i < count; i++)
        {
            UnitAnimation animation = Animations[i];
			// Returns the first match in list order, including subclasses of T.
			if(animation is T)
			{
				return animation as T;
			}
        }

        return null;
    }

    public UnitAnimation GetAnimation(string animationName)
    {
        int count = Animations.Count;
        for (int i = 0; i < count; i++)
        {
            UnitAnimation animation = Animations[i];
            
			if(animation.Name == animationName)
			{
				return animation;
			}
        }
        return null;
    }

    /// <summary>
    /// Counts every entry with the exact name, whereas GetAnimation(string) stops at the first one.
    /// </summary>
    public int GetAllAnimationsCount(string animationName)
    {
        int result = 0;

        int count = Animations.Count;
        for (int i = 0; i < count; i++)
        {
            UnitAnimation animation = Animations[i];
            
            if (animation.Name == animationName)
            {
				result++;
            }
        }
        
        return result;
    }

    public CorePlayPlayerTag GetPlayerTag()
    {
        // Any faction other than the controlled one is treated as Opponent.
        if (this.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            return CorePlayPlayerTag.Player;
        }
        else
        {
            return CorePlayPlayerTag.Opponent;
        }

    }

    protected void ResetColorVehicle()
    {
        MeshRenderer[] arrayMeshRenderer = GameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer _meshRenderer in arrayMeshRenderer)
        {
            _meshRenderer.material.SetColor("_AddColor", new Color(0, 0, 0, 1));
        }
    }
}
