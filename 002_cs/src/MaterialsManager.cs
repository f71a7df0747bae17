/*
 * Waits each frame until the TexturesModifier singleton exists, then colors every listed material
 * once with the controlled faction's own and enemy colors.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialsManager : MonoBehaviour
{
	public List<Material> MaterialsToColor;

	private bool m_initialized;

	private void Update()
	{
		if (!m_initialized && TexturesModifier.Instance != null)
		{
			// Set first, so later frames skip this work.
			m_initialized = true;
			foreach (Material item in MaterialsToColor)
			{
				item.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
				item.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
			}
		}
	}
}
