/*
 * Starts a transition into the mercenary selection scene. The clicked button bumps, then the
 * current screen is captured into the "FakeTexture" sprite, sized to the UI root. The selection
 * container then shrinks from 38x to 1x while the captured image shrinks, darkens and fades out.
 * The scene object and the last capture are static, so they are reused across instances and
 * repeated transitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ButtonLaunchMercenary : MonoBehaviour
{
	public void StartTransition(GameObject go)
	{
		AudioController.Play("Gui_Click_Gen");
		CreationCameraUpdater.DisableCamera = true;
		this.OpenPVPMatchScene(go);
	}

	private void OpenPVPMatchScene(GameObject go)
	{
		// A cached scene is reactivated. Otherwise the passed object becomes the cache; if go is
		// null and nothing is cached, the FindChild call that follows throws.
		if (cachedPVPMatchScene != null)
		{
			cachedPVPMatchScene.SetActive(true);
		}
		else
		{
			cachedPVPMatchScene = go;
		}
		GameObject soldiersAndSkills = cachedPVPMatchScene.transform.FindChild("Camera/Container/AnchorCenter/SoldiersAndSkills").gameObject;
		soldiersAndSkills.SetActive(false);
		base.StartCoroutine(this.PrepareLoading());
		if (PVPMercenaryContainer.Instance != null)
		{
			PVPMercenaryContainer.Instance.StartAnimation();
		}
	}

	private IEnumerator PrepareLoading()
	{
		GenericTool.TweenBumpButton(base.gameObject);
		yield return new WaitForSeconds(0.2f);
		// ReadPixels needs the frame to have finished rendering, so the capture waits for end of
		// frame.
		yield return new WaitForEndOfFrame();
		Texture2D renderTexture2D = this.CaptureScreen();
		UIRoot uiRoot = GameObject.Find("Root_ColorWar").GetComponent<UIRoot>();
		UITexture texture = GameObject.Find("FakeTexture").GetComponent<UITexture>();
		texture.transform.localScale = Vector3.one;
		texture.color = Color.white;
		texture.enabled = true;
		texture.alpha = 1f;
		texture.mainTexture = renderTexture2D;
		texture.height = uiRoot.manualHeight;
		// The width follows the camera aspect; for example, a manual height of 720 at 16:9 gives
		// 1280.
		texture.width = (int)((float)uiRoot.manualHeight * uiRoot.GetComponentInChildren<Camera>().aspect);
		if (cachedPVPMatchScene != null)
		{
			cachedPVPMatchScene.SetActive(true);
		}
		else
		{
			cachedPVPMatchScene = (UnityEngine.Object.Instantiate(Resources.Load("Prefab/MercenarySelection/MercenarySelectionRoot")) as GameObject);
		}
		// Runs on the UI root, so the rest of the transition is tied to that object's lifetime
		// rather than this button's.
		uiRoot.StartCoroutine(this.WaitForLoading());
		yield break;
	}

	private IEnumerator WaitForLoading()
	{
		yield return new WaitForSeconds(0.08f);
		PVPMercenarySelection.Instance.ContainerColorWar.transform.localScale = Vector3.one * 38f;
		GameObject fadeGo = GameObject.Find("FakeTexture");
		TweenScale.Begin(fadeGo, 0.5f, Vector3.zero);
		TweenColor.Begin(fadeGo, 0.4f, Color.black);
		TweenAlpha.Begin(fadeGo, 0.4f, 0f);
		TweenScale scale = TweenScale.Begin(PVPMercenarySelection.Instance.ContainerColorWar, 0.6f, Vector3.one);
		// Adds keys that briefly overshoot to 1.001 and dip to 0.998 as the scale-in settles.
		scale.animationCurve.AddKey(0.6f, 1.001f);
		scale.animationCurve.AddKey(0.61f, 1.001f);
		scale.animationCurve.AddKey(0.7f, 0.998f);
		AudioController.Play("Gui_Macro_ColorSelect_Intro");
		yield return new WaitForSeconds(0.6f);
		yield break;
	}

	private Texture2D CaptureScreen()
	{
		// RGB24 with no mipmaps and linear colour space; a new texture is made for every capture
		// and the previous capture is destroyed.
		if (lastCapturedTexture != null)
		{
			UnityEngine.Object.Destroy(lastCapturedTexture);
		}
		Texture2D texture2D = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false, true);
		lastCapturedTexture = texture2D;
		texture2D.ReadPixels(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), 0, 0);
		texture2D.Apply();
		return texture2D;
	}

	public static GameObject cachedPVPMatchScene;

	private static Texture2D lastCapturedTexture;
}
