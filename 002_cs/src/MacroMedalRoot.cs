/*
 * Holds inspector references to medal sprites, title widgets and the gold name group, plus an
 * opponent flag.
 */
using UnityEngine;
using System.Collections.Generic;


public class MacroMedalRoot : MonoBehaviour {

    public List<UISprite> Medals;
    public UILabel TitleLabel;
    public UISprite TitleSprite;
    public GameObject GoldSprites;
    public bool OpponnentMedal;

    public void OnEnable()
    {
    }
}
