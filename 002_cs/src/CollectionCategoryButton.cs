/*
 * Tab button for one collection category. Pressing it asks the grid to show that category, and it
 * colors two decor sprites with the player's color once a player exists. It shows the grid's
 * filling ratio and the just-unlocked indicator for its category. SetActive raises its sprites'
 * depths to draw it in front.
 */
using System.Collections;
using Framework;
using UnityEngine;

public class CollectionCategoryButton : MonoBehaviour
{
	public CollectionCategory Category;

	public GridCollection Grid;

	public UISprite Thumbnail;

	public UISprite Deco1;

	public UISprite Deco2;

	public UISprite DecoCenter;

	public UISprite DecoPastille;

	public UISprite Outline;

	public UISlider progressBar;

	public GameObject UnlockedItemIndicator;

	public float FillingRatio;

	public void OnEnable()
	{
		StartCoroutine(SetPastilleColor());
	}

	/// <summary>
	/// Polls every 0.5 s until the player exists, and runs again each time the button is enabled.
	/// </summary>
	private IEnumerator SetPastilleColor()
	{
		while (GameTools.Player == null)
		{
			yield return new WaitForSeconds(0.5f);
		}
		DecoPastille.color = DataCenter.Instance.player.color;
		Deco2.color = DataCenter.Instance.player.color;
	}

	public void OnPress(bool pressed)
	{
		if (pressed)
		{
			Logger.Log("Collection Pressed: " + Time.realtimeSinceStartup);
			Grid.ShowCategory(Category);
			AudioController.Play("Gui_TechTree_Slot_Focus");
		}
	}

	public void VerifyUnlockedCollection()
	{
		// The indicator is shown when the grid reports a just-unlocked card in this category; the
		// progress bar is refreshed as well.
		UnlockedItemIndicator.SetActive(Grid.HasJustUnlockedCard(Category));
		UpdateProgress();
	}

	public void UpdateProgress()
	{
		FillingRatio = Grid.GetFillingRatio(Category);
		progressBar.value = FillingRatio;
	}

	public void SetActive(bool active)
	{
		// Both depth sets keep the same order: outline lowest, then thumbnail, decor, center,
		// pastille highest. Active depths 602–609 sit above inactive 92–97.
		Thumbnail.depth = ((!active) ? 93 : 604);
		Deco1.depth = ((!active) ? 95 : 605);
		Deco2.depth = ((!active) ? 95 : 605);
		DecoCenter.depth = ((!active) ? 96 : 608);
		DecoPastille.depth = ((!active) ? 97 : 609);
		Outline.depth = ((!active) ? 92 : 602);
	}
}
