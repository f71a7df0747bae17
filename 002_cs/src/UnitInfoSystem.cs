/*
 * Shows a defence or attack unit's details in a scrollable panel: a kind description, a row for
 * each base attribute and a row for each special attribute, where each special row has a pop-up
 * with more detail. SetView is the entry point. It stores the unit, resets the scroll panel, and
 * fills the labels and both row lists from the unit's 1-based attribute indices. UpdateUpgrate
 * reloads the same type one level higher through ResBinData and redraws the panel. Click handlers
 * wired in Start keep at most one special pop-up open at a time, and SpecialPanel tracks which one
 * it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataconfig;
public class UnitInfoSystem : MonoBehaviour
{
 
    /// <summary>
    /// Base attribute slots; slots beyond the unit's attrs count stay hidden.
    /// </summary>
    public List<GameObject> AttriListOb;
    public List<GameObject> SpecialListOb;
    /// <summary>
    /// The special attribute row whose detail pop-up is open, or null when none is open.
    /// </summary>
    public GameObject SpecialPanel;
    public UILabel KindDescriptLabel;
    public UILabel DescriptLabel;
    public GameObject DragItemPanel;
    /// <summary>
    /// Clip range of the drag panel as set up in the scene, captured in Awake so SetView can
    /// restore it for each unit shown.
    /// </summary>
    private Vector4 panelTemp;
    private Vector3 panelTrams;
    DefenseAttackUnit unitInfoData;
     /// <summary>
     /// Type id and level of the unit last passed to SetView; UpdateUpgrate uses them to request
     /// the next level.
     /// </summary>
     int TypeId;
     int Lv;

    void Awake()
    {
        UIPanel panel = DragItemPanel.transform.GetComponent<UIPanel>();
        panelTemp = panel.clipRange;
        panelTrams = panel.transform.localPosition;
       
    }
    void Start()
    {
        // Every special row gets both click handlers, then only the first Specialattrs.Count rows
        // are shown. unitInfoData must therefore be set by SetView or AssayDataFromOtherUI before
        // Start runs.
        for (int i = 0; i < SpecialListOb.Count;i++ )
        {
            UIEventListener.Get(SpecialListOb[i]).onClick = OnSpecialAttriClick;
        }
        for (int i = 0; i < SpecialListOb.Count; i++)
        {
            SpecialListOb[i].SetActive(true);
            UIEventListener.Get(SpecialListOb[i].GetComponent<UISkillUnitAttr>().contentShow).onClick = OnSpecialContextClick;

        }
        for (int i = 0; i < SpecialListOb.Count; i++)
        {
            SpecialListOb[i].SetActive(false);
        }
        for (int i = 0; i < unitInfoData.Specialattrs.Count;i++ )
        {
            SpecialListOb[i].SetActive(true);
        }

    }
    public void UpdateUpgrate()
    {
        // SetView stores the loaded unit's own level in Lv, so each call moves one step further:
        // with level 3 shown, calls load 4, then 5.
        unitInfoData = ResBinData.Instance.GetDefenceAttackUnit(TypeId, Lv+1);
        SetView(unitInfoData,false,false);
    }
    public void SetView(DefenseAttackUnit defenseAttackUnit,bool isEffect=false,bool upgrate=false)
    {
        unitInfoData = defenseAttackUnit;
        TypeId = defenseAttackUnit.item_id;
        Lv = defenseAttackUnit.item_lv;
        // Clears the scroll state left by the previous unit: the clip range goes back to the Awake
        // value and the panel goes back to the origin.
        UIPanel panel = DragItemPanel.transform.GetComponent<UIPanel>();
        panel.clipRange = panelTemp;
        panel.transform.localPosition = Vector3.zero;
        SpringPanel.Begin(panel.gameObject, Vector3.zero, 0f);
        SetKindDescriptLabel(defenseAttackUnit);
        SetBaseAttriView(defenseAttackUnit,isEffect,upgrate);
        SetSpecialAttriView(defenseAttackUnit);
    }
    public void ResetShowContext()
    {
        for (int i = 0; i < SpecialListOb.Count;i++ )
        {

            // Hides the detail pop-up of every special row.
            UISkillUnitAttr skillUnitAttr = SpecialListOb[i].GetComponent<UISkillUnitAttr>();
            skillUnitAttr.contentShow.SetActive(false);
        }

    }
    private void SetKindDescriptLabel(DefenseAttackUnit defenseAttackUnit)
    {
        if (string.IsNullOrEmpty(defenseAttackUnit.descriptKing))
        {
            KindDescriptLabel.gameObject.SetActive(false);
        }
        else
        {
            KindDescriptLabel.gameObject.SetActive(true);
        }
        KindDescriptLabel.text = defenseAttackUnit.descriptKing;
        // With no special attributes, the description label shows the localized Characteristic_des
        // text; otherwise it is cleared.
        if (defenseAttackUnit.Specialattrs.Count == 0)
        {
            DescriptLabel.text = GameTools.GetText("Characteristic_des");
        }
        else
        {
            DescriptLabel.text=string.Empty;
        }
    }
    private void SetBaseAttriView(DefenseAttackUnit defenseAttackUnit, bool isEffect = false, bool upgrate = false)
    {
        // All slots are hidden first, so a unit with fewer attributes than the previous one leaves
        // no old rows showing. attrs.Count must not exceed AttriListOb.Count.
        for (int i = 0; i < AttriListOb.Count; i++)
        {
            AttriListOb[i].SetActive(false);
        }
        for (int i = 0; i < defenseAttackUnit.attrs.Count;i++ )
        {
            AttriListOb[i].SetActive(true);
            // attrs holds 1-based indices into BaseAttrs, so an entry of 2 reads BaseAttrs[1].
            int index = defenseAttackUnit.attrs[i]-1;
            DefenseAttackUnit.InternalType_BaseAttrs baseAttrs = defenseAttackUnit.BaseAttrs[index];
            UISkillUnitAttr attriScript = AttriListOb[i].GetComponent<UISkillUnitAttr>();
            attriScript.lbAttrName.text = baseAttrs.AttrsName;
            attriScript.iconSprite.spriteName = baseAttrs.AttrsPictru;
            attriScript.iconSprite.MakePixelPerfect();
            
            if (upgrate)
            {
                // In upgrade mode the upgrade value follows the current value in NGUI colour
                // markup, e.g. "120 [00E637]150[-]". The [-] tag restores the previous colour.
                attriScript.lbAttrValue.text = string.Format("{0} [00E637]{1}[-]", baseAttrs.AttrsValue, baseAttrs.AttrsUpgrateValue);
            }
            else
            {
                attriScript.lbAttrValue.text = string.Format("{0}",baseAttrs.AttrsValue);
            }

            // The effect object is shown and its animation started only when isEffect is set;
            // otherwise it is hidden so an earlier effect does not stay visible.
            if(!isEffect)
            {
                attriScript.attrEffect.SetActive(false);
            }
            if (isEffect)
            {
                 attriScript.attrEffect.SetActive(true);
                StartCoroutine(PlayEffect(attriScript));
            }

        }
    }
    private IEnumerator PlayEffect(UISkillUnitAttr attriScript)
    {
        // Starts the slot's effect, then waits 0.15 seconds before the coroutine ends.
        attriScript.PlayEffect();
        yield return new WaitForSeconds(0.15f);
      
    
    }
    private void SetSpecialAttriView(DefenseAttackUnit defenseAttackUnit)
    {
        // Dragging is switched off here and is not switched back on anywhere in this class.
        DragItemPanel.GetComponent<UIDraggablePanel>().enabled = false;
        for (int i = 0; i < SpecialListOb.Count; i++)
        {
            SpecialListOb[i].SetActive(false);
        }
        for (int i = 0; i < defenseAttackUnit.Specialattrs.Count; i++)
        {
           
            SpecialListOb[i].SetActive(true);
            // Uses the same 1-based lookup as the base attributes, but into SpecialAttr. The name
            // and icon fill both the row and its detail pop-up.
            int index = defenseAttackUnit.Specialattrs[i]-1;
            DefenseAttackUnit.InternalType_SpecialAttr attr = defenseAttackUnit.SpecialAttr[index];
            UISkillUnitAttr skillUnitAttr = SpecialListOb[i].GetComponent<UISkillUnitAttr>();
            skillUnitAttr.lbAttrName.text = attr.AttrsName;
            skillUnitAttr.iconSprite.spriteName = attr.AttrsPictru;
            skillUnitAttr.iconSprite.MakePixelPerfect();
            skillUnitAttr.lbContentAttrName.text = attr.AttrsName;
            skillUnitAttr.iconContentSprite.spriteName = attr.AttrsPictru;
            skillUnitAttr.iconContentSprite.MakePixelPerfect();
            skillUnitAttr.lbContentAttrDescript.text = attr.AttrsDescription;
        }
    }
    public void OnSpecialAttriClick(GameObject go)
    {
        // Clicking the row that is already open does nothing. Clicking any other row opens its
        // detail, closes the previous one and stores the new row in SpecialPanel.
        if (SpecialPanel != go)
        {
            go.GetComponent<UISkillUnitAttr>().contentShow.SetActive(true);
            if (SpecialPanel != null)
                SpecialPanel.GetComponent<UISkillUnitAttr>().contentShow.SetActive(false);
            SpecialPanel = go;
            go.GetComponent<UISkillUnitAttr>().SetGameObjectPosition();
        }
    }
    public void OnSpecialContextClick(GameObject go)
    {
        // go is the detail pop-up itself, as wired in Start, so clicking it hides it and clears
        // the selection.
        go.SetActive(false);
        SpecialPanel = null;
    }
    public DefenseAttackUnit AssayDataFromOtherUI(int typeID, int lv)
    {
      // Loads and stores the unit without redrawing it or changing TypeId and Lv; a later SetView
      // or Start reads it.
      return  unitInfoData = ResBinData.Instance.GetDefenceAttackUnit(typeID, lv);

    }
}
