/*
 * Per-panel slots the debrief row fills with reward icons and counts.
 */
using UnityEngine;

public class DebriefItemSources : MonoBehaviour
{
	public UISprite[] SourcesSprite;
	public UILabel[] SourcesLabel;
}
