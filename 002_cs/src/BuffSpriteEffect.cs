/*
 * Shows buff icons in a row above a squad and keeps the effect following that squad. AddBuff and
 * RemoveBuff keep _lstIcons in display order, and UpdateView re-tweens every icon after each
 * change. The squad's position is sampled on each logic tick and interpolated every frame. Create
 * instantiates the prefab and binds the squad.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffSpriteEffect : MonoBehaviour
{
	/// <summary>
	/// Holds the squad's center from the last logic ticks; Update blends the previous and current
	/// values by the render interpolation alpha.
	/// </summary>
	private MemoryValue<Vector3> RenderPosition = new MemoryValue<Vector3>();
	
	public GameObject[] objIcons;
	private List<GameObject> _lstIcons;
	
	const float Size = 3f;
	const float MaxY = 6f;
	private Squad _squad;
	
	void Awake ()
	{
		_lstIcons = new List<GameObject>();
		Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
	}
	
	/// <summary>
	/// objIcons needs at least three entries: index 0 for the life aura, 1 for the shield and 2 for
	/// stimulate. Other types have no icon and are ignored by AddBuff and RemoveBuff.
	/// </summary>
	GameObject GetTargetIcon( BuffDebuffType type )
	{
		switch (type)
		{
		case BuffDebuffType.ShieldBuff:
			return objIcons[1];
			
		case BuffDebuffType.Stimulate:
			return objIcons[2];
			
		case BuffDebuffType.PercentLifeAura:
			return objIcons[0];
			
		default:
			break;
		}
		
		return null;
	}
	
	public void Initialize( Squad squad )
	{
		_squad = squad;
	}
	
	public void AddBuff( BuffDebuffType type )
	{
		GameObject targetObj = GetTargetIcon( type );
		
		if( targetObj == null )
			return;
		
		// Re-adding a buff that is already shown moves its icon to the end of the row and replays
		// the grow-in tween.
		if( _lstIcons.IndexOf( targetObj ) != -1 )
			_lstIcons.Remove( targetObj );
		
		_lstIcons.Add( targetObj );
		targetObj.SetActive(true);
		targetObj.transform.localPosition = Vector3.zero;
		targetObj.transform.localScale = Vector3.zero;
		
		TweenScale.Begin( targetObj, 0.1f, Vector3.one * Size );
		
		UpdateView();
	}
	
	public void RemoveBuff( BuffDebuffType type )
	{
		GameObject targetObj = GetTargetIcon( type );
		
		if( targetObj == null )
			return;
		
		if( _lstIcons.IndexOf( targetObj ) != -1 )
			_lstIcons.Remove( targetObj );
		
		// A removed icon shrinks to zero scale but stays active.
		TweenScale.Begin( targetObj, 0.1f, Vector3.zero );
		
		UpdateView();
	}
	
	private void UpdateView()
	{
		// Centers the row on x = 0, with Size spacing, at height MaxY; three icons sit at -3, 0
		// and 3.
		int count = _lstIcons.Count;
		
		//计算起始X轴位置
		float startX = (count - 1) * Size * -0.5f;
		for( int i = 0; i < count; i++)
		{
			Vector3 targetPos = new Vector3( startX + i * Size, MaxY, 0 );
			TweenPosition.Begin( _lstIcons[i], 0.1f, targetPos );
		}
	}
	
	private void LogicUpdate(float dt)
	{
		if (_squad != null)
			RenderPosition.Value = _squad.CenterOfMass;
	}
	
	void Update ()
	{
		if (_squad!=null)
		transform.position = Vector3.Lerp(RenderPosition.PreValue,RenderPosition.CurValue,BattleRenderManager.InterpolationAlpha);
		
		// Keys 0, 1 and 2 add the stimulate, life aura and shield icons; keys A, B and C remove
		// them in the same order.
		if (Input.GetKeyUp(KeyCode.Alpha0))
		{
			AddBuff( BuffDebuffType.Stimulate );
		}
		
		if (Input.GetKeyUp(KeyCode.Alpha1))
		{
			AddBuff( BuffDebuffType.PercentLifeAura );
		}
		
		if (Input.GetKeyUp(KeyCode.Alpha2))
		{
			AddBuff(BuffDebuffType.ShieldBuff);
		}
		
		if (Input.GetKeyUp(KeyCode.A))
		{
			RemoveBuff( BuffDebuffType.Stimulate );
		}
		
		if (Input.GetKeyUp(KeyCode.B))
		{
			RemoveBuff( BuffDebuffType.PercentLifeAura );
		}
		
		if (Input.GetKeyUp(KeyCode.C))
		{
			RemoveBuff(BuffDebuffType.ShieldBuff);
		}
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
		
		_squad = null;
	}
	
	public void Destroy()
	{
		Destroy(gameObject);
	}
	
	public static BuffSpriteEffect Create( Squad squad )
	{
		GameObject go = Instantiate(Resources.Load("Prefab/ef_prefab/ef_speed_buff")) as GameObject;

		BuffSpriteEffect effect = go.GetComponent<BuffSpriteEffect>();
		effect.Initialize(squad);
		
		return effect;
	}
}
