/*
 * Drives a placed mine's look. After Start it shows the on texture and tracks whether enemy squads
 * are close enough for it to hide. Once triggered, it blinks between on and off textures through a
 * coroutine, and the hiding check stops for good. The ScriptBehavior and TrapTrigger it exposes
 * are fetched from the same object on every access.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MineFieldBehavior : UnitMonoBehaviour
{
	public List<string> TexturesOn;

	public List<string> TexturesOff;

	public float HidingRange;

	public bool m_triggered;

	private bool m_isDisappear;

	private float m_checkDisappearTimer;

	private exSprite m_sprite;

	private int m_textureIndex;

	private const float CHECK_DISAPPEAR_INTERVAL = 0.5f;

	/// <summary>
	/// Half period of the blink in seconds; ExecuteTrigger shortens it to 0.07, about seven on-off
	/// cycles per second.
	/// </summary>
	private float m_timer = 0.9f;

	public ScriptBehavior script
	{
		get
		{
			return base.GetComponent<ScriptBehavior>();
		}
	}

	public TrapTrigger trigger
	{
		get
		{
			return base.GetComponent<TrapTrigger>();
		}
	}

	private void Start()
	{
		this.m_sprite = base.GetComponentInChildren<exSprite>();
		// Both texture lists need at least four entries, since entry 3 is always used.
		this.m_textureIndex = 3;
		// A positive hiding range starts the mine counted as hidden, so the first check can fade
		// it in. With 0 it starts shown and never hides, since no squared distance is below 0.
		this.m_isDisappear = (this.HidingRange > 0f);
		this.SetTextureOn();
		Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

	private IEnumerator Animation()
	{
		// Unity keeps running a coroutine after its component is disabled, so this check is what
		// ends the loop after Disable.
		while (base.enabled)
		{
			this.SetTextureOn();
			yield return new WaitForSeconds(this.m_timer);
			this.SetTextureOff();
			yield return new WaitForSeconds(this.m_timer);
		}
		yield break;
	}

	private void LogicUpdate(float dt)
	{
		this.UpdateDisappear(dt);
	}

	private void UpdateDisappear(float dt)
	{
		// Once triggered, the mine no longer hides or reappears.
		if (this.m_triggered)
		{
			return;
		}
		this.m_checkDisappearTimer += dt;
		if (this.m_checkDisappearTimer < CHECK_DISAPPEAR_INTERVAL)
		{
			return;
		}
		// Finds the squared distance to each enemy squad's centre of mass and compares the nearest
		// one with the squared Mine_HidingRange stat.
		float nearestEnemySqrDistance = float.PositiveInfinity;
		List<Squad> squads = SoldiersManager.Instance.Squads;
		for (int i = 0; i < squads.Count; i++)
		{
			Squad squad = squads[i];
			if (squad.FactionsId != base.UnitInMono.Squad.FactionsId)
			{
				float sqrMagnitude = (squad.CenterOfMass - base.transform.position).sqrMagnitude;
				if (sqrMagnitude < nearestEnemySqrDistance)
				{
					nearestEnemySqrDistance = sqrMagnitude;
				}
			}
		}
        float hidingRange = base.UnitInMono.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Mine_HidingRange, (FInt)this.HidingRange).FloatValue;
        hidingRange *= hidingRange;
        if (this.m_isDisappear && nearestEnemySqrDistance > hidingRange)
        {
            this.FadeIn();
        }
        else if (!this.m_isDisappear && nearestEnemySqrDistance < hidingRange)
        {
            this.FadeOut();
        }
	}

	public void FadeIn()
	{
		// Spawns a ground puff at y = 0 under the mine, scaled to 0.55 and sped to 1.5, each time
		// the mine shows or hides.
		GameObject groundPuff = GameObjectExtension.Instantiate("Feedbacks/TurretHitGround", new Vector3(base.transform.position.x, 0f, base.transform.position.z), Quaternion.identity);
		groundPuff.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
		groundPuff.GetComponentInChildren<exSpriteAnimation>().defaultAnimation.speed = 1.5f;
		base.GetComponent<SpriteAnimable>().PlayAnimation("FadeIn");
		this.m_isDisappear = false;
	}

	public void FadeOut()
	{
		GameObject groundPuff = GameObjectExtension.Instantiate("Feedbacks/TurretHitGround", new Vector3(base.transform.position.x, 0f, base.transform.position.z), Quaternion.identity);
		groundPuff.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
		groundPuff.GetComponentInChildren<exSpriteAnimation>().defaultAnimation.speed = 1.5f;
		base.GetComponent<SpriteAnimable>().PlayAnimation("FadeOut");
		this.m_isDisappear = true;
	}

	private void SetTextureOn()
	{
		int indexByName = this.m_sprite.atlas.GetIndexByName(this.TexturesOn[this.m_textureIndex]);
		// -1 means the name is not in the atlas, and the sprite then stays on its current frame.
		if (indexByName != -1)
		{
			this.m_sprite.SetSprite(this.m_sprite.atlas, indexByName, false);
		}
	}

	private void SetTextureOff()
	{
		int indexByName = this.m_sprite.atlas.GetIndexByName(this.TexturesOff[this.m_textureIndex]);
		if (indexByName != -1)
		{
			this.m_sprite.SetSprite(this.m_sprite.atlas, indexByName, false);
		}
	}

	private void ExecuteTrigger()
	{
		// Sets the flag that stops the hiding check, then starts the fast blink.
		this.m_triggered = true;
		this.m_timer = 0.07f;
		base.StartCoroutine(this.Animation());
		Messenger.Broadcast<cs.EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", cs.EnmTaskMsgType.Task_TriggerMine, 1, -1);
	}

	public void Disable()
	{
		// The blink loop ends at its next check; the off frame is set right away.
		base.enabled = false;
		this.SetTextureOff();
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

	protected override Unit CreateUnit()
	{
		return new Mine();
	}
}
