/*
 * Recolours this renderer's texture once at startup. Initial writes two colours into
 * modifyMaterial. DoTextureModify then draws the main texture, together with a companion mask,
 * through modifyMaterial into a new RenderTexture. That RenderTexture becomes the shared
 * material's main texture. modifyMaterial must be assigned before Start, and its textures are left
 * cleared afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// 定义在swf内要改材质的目标
/// </summary>
public class SwfTextureModifier : MonoBehaviour
{
	// 材质变换控制
	public Material modifyMaterial = null;

	// Use this for initialization
	void Start ()
	{
		// Initial runs first so that modifyMaterial already holds both colours when it is used for
		// drawing.
		Initial ();
		DoTextureModify ();
	}

	// 初始化各变量色值
	private void Initial ()
	{
		Color rim, target;

		// There are three colour sources. When CorePlayManager exists, the colours come from
		// battle data keyed by the controlled faction. Otherwise the map's colour index is paired
		// with the player colour. In PlayerCreation mode, the player colour is paired with
		// GameTools.EnemyColor.
		if (null != CorePlayManager.Instance)
		{
			rim = BattleDataCenter.Instance.GetColor (BattleDataCenter.Instance.CtrledPlayerFactionId);
			target = BattleDataCenter.Instance.GetEnemyColor (BattleDataCenter.Instance.CtrledPlayerFactionId);
		}
		else if (MapController.Instance.enterCreationType != MapController.EnumCreationType.PlayerCreation)
		{
			rim = ColorTool.GetColorFromIndex (MapController.Instance.GetColorIndex ());
			target = DataCenter.Instance.player.color;
		}
		else
		{
			rim = DataCenter.Instance.player.color;
			target = GameTools.EnemyColor;
		}

		modifyMaterial.SetColor ("_MyColor", rim);
		modifyMaterial.SetColor ("_TheirColor", target);
	}

	/// <summary>
	/// 执行图片修改
	/// </summary>
	public void DoTextureModify ()
	{
		// 根据名称加载材质、原始贴图、遮罩文件
		Material sharedMat = renderer.sharedMaterial;
		Texture mainTex = sharedMat.mainTexture;

		// A main texture with an empty name is replaced by the asset loaded from Resources under
		// the material's name. If that load fails, the method returns without changing anything.
		if (string.IsNullOrEmpty (mainTex.name))
		{
			UnityEngine.Object obj = Resources.Load (sharedMat.name);
			
			if (null == obj)
			{
				Logger.LogError("Texture load error:" + sharedMat.name);
				return;
			}
			
			mainTex = (Texture)obj;
		}
		
		// The mask path is the material name plus ".mask"; for example, a material named unit
		// loads unit.mask.
		string maskName = sharedMat.name + ".mask";
		UnityEngine.Object maskObj = Resources.Load (maskName);

		if (null == maskObj)
		{
			Logger.LogError("Mask load error:" + maskName);
			return;
		}
		
		Texture maskTex = (Texture)maskObj;

		// 将获取到的参数传入，处理成新的贴图
		modifyMaterial.SetTexture ("_MainTex", mainTex);
		modifyMaterial.SetTexture ("_MaskTex", maskTex);

		// The render texture is created at 1x1 and resized before it is first made active, so the
		// output always has the mask's size rather than the main texture's size.
		RenderTexture rt = new RenderTexture (1, 1, 0, RenderTextureFormat.ARGB32);
		rt.filterMode = FilterMode.Trilinear;
		rt.width = maskTex.width;
		rt.height = maskTex.height;

		RenderTexture.active = rt;
		GL.PushMatrix ();
		// Sets pixel coordinates with the origin at the top left and y growing downward, which
		// matches the Rect passed to Graphics.DrawTexture.
		GL.LoadPixelMatrix (0, maskTex.width, maskTex.height, 0);
		// Clears to white with zero alpha before drawing.
		GL.Clear (true, true, new Color(1f, 1f, 1f, 0f)); 
		Graphics.DrawTexture(new Rect(0f, 0f, rt.width, rt.height), mainTex, 0, 0, 0, 0, modifyMaterial);
		GL.PopMatrix ();

		// 将处理后的贴图T_T当作原始材质与原遮罩持续作用
		sharedMat.mainTexture = rt;
		// Restores the active render target after the bake. sharedMat now shows rt on every
		// renderer that shares that material.
		RenderTexture.active = null;
		// Clearing these slots drops modifyMaterial's references to the source textures before
		// they are unloaded.
		modifyMaterial.SetTexture ("_MainTex", null);
		modifyMaterial.SetTexture ("_MaskTex", null);
		
		// 释放资源（只要保证使用处有引用就不怕被回收掉）
		Resources.UnloadAsset (mainTex);
		// Both source textures are unloaded, so the result lives only in rt, which sharedMat
		// holds.
		Resources.UnloadAsset (maskTex);
		Util.ClearMemory ();
	}
}
