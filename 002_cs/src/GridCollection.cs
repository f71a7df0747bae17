/*
 * Switches which collection boards are shown. A category request only sets a flag, and Update then
 * starts the ChangeCategory coroutine. That coroutine updates the tabs, hides all boards, releases
 * their textures, reactivates the matching boards and asks for their textures, lets Manager swap
 * textures, repositions the grid and panel, unloads unused assets, and fades the scrollbar back
 * in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GridCollection : MonoBehaviour
{
	public CollectionManager	Manager;
	public List<CollectionBoard>Containers;	// We store all the collection containers here
	public List<CollectionCategoryButton> buttons;
	
	/// <summary>
	/// Consumed by Update, so several requests in one frame start a single coroutine.
	/// </summary>
	private bool m_NeedChangeCategory;
	private CollectionCategory m_currentCategory;
	private bool m_needHideScrollBar;
	
	public void OnEnable()
	{
		m_needHideScrollBar = true;
	}
	
	/// <summary>
	/// Only sets the default Attack category and does not raise the change flag, so it does not
	/// reload by itself.
	/// </summary>
	public void ShowCategory()
	{
		if( m_currentCategory == CollectionCategory.None )
			m_currentCategory = CollectionCategory.Attack;
	}
	
	public void ShowCategory(CollectionCategory category)
	{
		// The same category is ignored. NeedUpdate forces a reload.
		if( m_currentCategory == category) return;
		m_NeedChangeCategory = true;
		m_currentCategory = category;
	}

	public void NeedUpdate() 
	{ 
		m_NeedChangeCategory = true; 
	}

	public void Update()
	{
		if( m_NeedChangeCategory )
		{
			m_NeedChangeCategory = false;
			StartCoroutine(ChangeCategory( m_currentCategory ));
		}
	}
	
	IEnumerator ChangeCategory(CollectionCategory category)
	{
		UIDraggablePanel parentPanel = GetComponentInParent<UIDraggablePanel>();
		if( m_needHideScrollBar )
		{
			parentPanel.verticalScrollBar.alpha = 0;
			parentPanel.verticalScrollBar.gameObject.SetActive(false);
		}
		// Active the right tab
		foreach( var button in buttons )
		{
			button.VerifyUnlockedCollection();
			button.SetActive(category == button.Category);
		}
		// Disable all boards ( we will reactivate the necessary ones right after )
		foreach( CollectionBoard container in  Containers )
		{
			container.gameObject.SetActive(false);
		}
		// Gives the hidden boards 0.1 seconds before Manager prepares the reload.
		yield return new WaitForSeconds(0.1f);
		Manager.PrepareForReload();
		
		Logger.Log("SetCategory: " + Time.realtimeSinceStartup, LogLevel.Verbose, Predefine.LOG_FILETER_TIMER);
		// Every board releases its texture, even the ones that stay active.
		foreach ( CollectionBoard container in  Containers )
		{
			bool containerActive = container.Item.Category == category;
			container.ReleaseTexture();
			container.gameObject.SetActive(containerActive);
		}
		Logger.Log("unload sprite: " + Time.realtimeSinceStartup, LogLevel.Verbose, Predefine.LOG_FILETER_TIMER);
		// Only boards in the chosen category check for new cards and request textures.
		foreach ( CollectionBoard container in  Containers )
		{
			bool containerActive = container.Item.Category == category;
			if( containerActive )
			{
				container.CheckNewCardUpdate();
				container.gameObject.SetActive(containerActive);
				container.AskForTexture();
			}
		}
		Logger.Log("reload sprite befor switch: " + Time.realtimeSinceStartup, LogLevel.Verbose, Predefine.LOG_FILETER_TIMER);
		StartCoroutine( Manager.SwitchTextures());
		GetComponent<UIGrid>().repositionNow = true;
		// Waits one frame so the grid reposition applies before the panel resets its scroll.
		yield return new WaitForEndOfFrame();
		this.gameObject.GetComponentInParent<UIDraggablePanel>().ResetPosition();
		yield return new WaitForSeconds(0.3f);//leave 0.3 second to switch
		Resources.UnloadUnusedAssets();
		
		yield return new WaitForSeconds(0.1f);//leave 0.1 second to scroll bar
		if( m_needHideScrollBar )
		{
			parentPanel.verticalScrollBar.gameObject.SetActive(true);
			parentPanel.verticalScrollBar.alpha = 0;
			TweenAlpha.Begin(parentPanel.verticalScrollBar.gameObject,0.8f, 1f);
		}
		m_needHideScrollBar = true;
	}

	public void UpdateProgress()
	{
		foreach( CollectionCategoryButton button in buttons ) button.UpdateProgress();
	}
	
	public bool HasJustUnlockedCard(CollectionCategory category) { return CollectionManager.HasJustUnlockedCard(category); } 
	public float GetFillingRatio(CollectionCategory category) { return CollectionManager.GetFillingRatio(category); }
}
