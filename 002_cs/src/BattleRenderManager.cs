/// <summary>
/// Keeps a list of battle renders and drives them each frame. Every BaseBattleRender registers
/// itself with CorePlayManager.Instance.UnitRenderMgr when constructed. Destroy only raises a flag,
/// and the flagged render is dropped during the next RenderUpdate pass.
/// </summary>
public abstract class BaseBattleRender
{
	public bool IsDestroyied { get; private set; }

	public BaseBattleRender()
	{
		// Init is virtual and runs from this constructor, so an override executes before the
		// derived constructor's body.
		Init();
	}

	public virtual void Init()
	{
		IsDestroyied = false;
		CorePlayManager.Instance.UnitRenderMgr.AddBattleRender(this);
	}

	public virtual void Destroy()
	{
		IsDestroyied = true;
	}

	public abstract void RenderUpdate(float dt);

	public virtual void LateUpdate()
	{
	}
}
public class BattleRenderManager
{
	private System.Collections.Generic.List<BaseBattleRender> m_renderList = new System.Collections.Generic.List<BaseBattleRender>();

	private static float s_interpolationAlpha;

	public static float InterpolationAlpha => s_interpolationAlpha;

	public static void SetInterpolationAlpha(float alpha)
	{
		s_interpolationAlpha = alpha;
	}

	public void RenderUpdate(float dt)
	{
		// Walking backwards lets RemoveAt drop an entry without skipping the next one.
		for (int i = m_renderList.Count - 1; i >= 0; i--)
		{
			BaseBattleRender baseBattleRender = m_renderList[i];
			if (baseBattleRender.IsDestroyied)
			{
				m_renderList.RemoveAt(i);
			}
			else
			{
				baseBattleRender.RenderUpdate(dt);
			}
		}
	}

	public void LateUpdate()
	{
		// IsDestroyied is not checked here, so renders flagged since the last RenderUpdate still
		// get this call.
		for (int i = m_renderList.Count - 1; i >= 0; i--)
		{
			BaseBattleRender baseBattleRender = m_renderList[i];
			baseBattleRender.LateUpdate();
		}
	}

	public void AddBattleRender(BaseBattleRender render)
	{
		m_renderList.Add(render);
	}

	public void RemoveBattleRender(BaseBattleRender render)
	{
		m_renderList.Remove(render);
	}
}
