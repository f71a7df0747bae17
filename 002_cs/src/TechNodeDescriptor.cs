/*
 * Fills the detail panel for one tech node and keeps its research countdown moving. SetDescription
 * must run before the first Update, because Update reads the stored node every frame to redraw the
 * remaining time and the progress bar. SetDescription places the current and next effect texts,
 * picks one of four display states from the node's level, timer and prerequisites, and shows the
 * matching block. The requirement helpers read the node's pre-tech and pre-building lookups to
 * build names and coloured level texts. Rebuilding the layout is deferred to the next Update
 * through a flag.
 */
using Framework;
using Network;
using System;
using UnityEngine;
using cs;
using dataconfig;

public class TechNodeDescriptor : MonoBehaviour{

    /// <summary>
    /// none exists only before the first SetDescription; every call replaces it, because the four
    /// checks there cover all cases.
    /// </summary>
    enum EN_designState { none, canot, design, designing, max }
    private TechNodeDescriptor.EN_designState state = EN_designState.none;

	public GameObject m_canot;
	public GameObject m_design;
	public GameObject m_desiging;
    public GameObject m_max;

    public UILabel m_titleText;
    public UILabel m_descText;
    public UILabel m_curEffText;
    public UILabel m_nextEffText;

	public UILabel m_needContent1;
    public UILabel m_needContent2;
    public UILabel m_Lvl1;
    public UILabel m_Lvl2;
    public UILabel m_textTitle1;
    public UILabel m_textTitle2;

    public UIPanel panel1;
    public UIPanel panel2;

    public GameObject m_butDesign;
    public GameObject m_GoTo1;
    public GameObject m_GoTo2;

    public UILabel m_timeText;
    public UILabel m_studyText;

    public UISlider m_fore;
    public UILabel m_timingText;
    public GameObject m_FreeGo;
    public GameObject m_NoFreeGo;
    public GameObject m_butRapid;

    /// <summary>
    /// Set when the requirement labels change; Update then rebuilds both layout groups once and
    /// clears it.
    /// </summary>
    private bool IsUpdate = false;

    TechNode node;

    void Update()
    {
        // Runs only while research is running; the timer's text and percentage drive the label and
        // the slider.
        if (this.node.timePro != null)
        {
            this.m_timingText.text = GameTools.GetText("RestTime") + this.node.timePro.ToString();
            this.m_fore.value = this.node.timePro.GetProPercent();
        }
        if (IsUpdate)
        {
            IsUpdate = false;
            UpdateLayout();
        }
    }

	public void SetDescription(TechNode _node){
        this.node=_node;

        // Level 0 shows the name without a number.
        string levStr = (node.m_curLv != 0) ? node.m_curLv.ToString() : string.Empty;
        m_titleText.text = string.Format("{0}{1}", GameTools.GetText(node.m_nameKey), levStr);
        m_descText.text = GameTools.GetText(node.m_decKey);
        m_curEffText.text =GetCurEffText();
        m_nextEffText.text =GetNextEffText();

        // Both effect blocks are first shown at default offsets and then adjusted: a locked tech
        // hides the current effect and raises the next effect to y 40, and a max-level tech hides
        // the next effect and moves the current one to y -40.
        this.m_curEffText.transform.parent.gameObject.SetActive(true);
        this.m_nextEffText.transform.parent.gameObject.SetActive(true);
        this.m_curEffText.transform.parent.localPosition = new Vector3(0, -25, 0);
        this.m_nextEffText.transform.parent.localPosition = new Vector3(0, -15, 0);
        if (!node.IsUnlock())
        {
            this.m_curEffText.transform.parent.gameObject.SetActive(false);
            this.m_nextEffText.transform.parent.localPosition = new Vector3(0, 40, 0);
        }
        if (node.IsMaxLevel())
        {
            this.m_nextEffText.transform.parent.gameObject.SetActive(false);
            this.m_curEffText.transform.parent.localPosition = new Vector3(0, -40, 0);
        }

		m_canot.SetActive (false);
        m_design.SetActive(false);
        m_desiging.SetActive(false);
        m_max.SetActive(false);

        // The checks run in order and later ones override earlier ones, so max level beats a
        // running timer and a running timer beats the prerequisite result. Example: a non-max tech
        // with a timer becomes designing whatever IsCanUpgrade returns.
        if (!node.IsMaxLevel() && !node.IsUpgrading() && !node.IsCanUpgrade())
        {
            state = EN_designState.canot;
        }

        if (!node.IsMaxLevel() && !node.IsUpgrading() && node.IsCanUpgrade())
        {
            state = EN_designState.design;
        }

        if (!node.IsMaxLevel() && node.IsUpgrading())
        {
            state = EN_designState.designing;
        }

        if (node.IsMaxLevel())
        {
            state = EN_designState.max;
        }

        switch (state)
        {
            case EN_designState.canot:
                m_canot.SetActive(true);
                m_GoTo1.SetActive(false);
                m_GoTo2.SetActive(false);
                // With no prerequisite tech node, only the building requirement fills the first
                // row and the second row is blanked; a go-to button appears for each requirement
                // not met.
                if (node.GetPreTech() == null)
                {
                    m_needContent1.text = GetNeedBuildText();
                    m_Lvl1.text = GetNeedBuildLv();
                    m_needContent2.text = " ";
                    m_Lvl2.text = " ";
                    m_textTitle1.text = "Tech4";
                    m_textTitle2.text = " ";
                    if (!node.IsPreBuildEnough())
                    {
                        m_GoTo1.SetActive(true);
                    }
                    IsUpdate = true;
                }
                else
                {
                    
                        m_needContent1.text = GetNeedTechText();
                        m_Lvl1.text = GetNeedTechLv();
                        m_needContent2.text = GetNeedBuildText();
                        m_Lvl2.text = GetNeedBuildLv();
                        m_textTitle1.text = "Tech3";
                        m_textTitle2.text = "Tech4";
                        if (!node.IsPreTechEnough())
                        {
                            m_GoTo1.SetActive(true);
                        }
                        if (!node.IsPreBuildEnough())
                        {
                            m_GoTo2.SetActive(true);
                        }
                        IsUpdate = true;
                    
                }
				break;
            case EN_designState.design:
                m_design.SetActive(true);
                m_timeText.text = GameTools.TimeSpanToString(TimeSpan.FromSeconds(node.realTime));
                // Durations of at most three characters stay centred, and longer ones shift left
                // by 50.
                if (m_timeText.text.Length <= 3)
                {
                    m_timeText.transform.parent.localPosition = Vector3.zero;
                }
                else
                {
                    m_timeText.transform.parent.localPosition = new Vector3(-50, 0, 0);
                }
				break;
            case EN_designState.designing:
                // The free and paid speed-up blocks are exclusive and are chosen by the diamond
                // price for the remaining seconds.
                int diamondCost = AccelerateFormule.GetDiamondByFormule((int)node.timePro.m_curSec,AccelerateFormule.FormuleType.TechUpgrade);
				m_desiging.SetActive(true);
                m_FreeGo.SetActive((diamondCost <= 0));
                m_NoFreeGo.SetActive((diamondCost > 0));
               
				break;
            case EN_designState.max:
                m_max.SetActive(true);
                break;
		}
    }

    private void UpdateLayout()
    {
        panel1.GetComponent<UILayoutGroup>().UpdateLayout();
        panel2.GetComponent<UILayoutGroup>().UpdateLayout();
    }

    string GetCurEffText()
    {
        string text = string.Empty;
        if (node.m_curLv == 0)
        {
            text = ResBinData.Instance.GetLanguage("NotHave");
        }
        else
        {
            // The current level's attribute value is drawn in green inside the localised level
            // description.
            string numText = GameTools.DrawStringColor(node.m_attriCount.ToString(),STRING_COLOR.GREEN);
            text = string.Format(ResBinData.Instance.GetLanguage(node.m_curLvDecKey), numText);
        }
        return text;
    }

    string GetNextEffText()
    {
         string text = string.Empty;
         // At max level there is no next row; otherwise the row for level m_curLv + 1 supplies
         // both the value and the description.
         if (node.m_curLv == node.m_maxLv)
         {
             text = ResBinData.Instance.GetLanguage("NotHave");
         }
         else
         {
             string numText = GameTools.DrawStringColor(node.GetDataByLv(node.m_curLv+1).attri_num.ToString(), STRING_COLOR.GREEN);
             text = string.Format(ResBinData.Instance.GetLanguage(node.GetDataByLv(node.m_curLv+1).Tech_lv_dec), numText);
         }
         return text;
    }

    string GetNeedTechText()
    {
        TechNode preTech = node.GetPreTech();
        if (preTech != null)
        {
            return GameTools.GetText(preTech.m_nameKey);
        }
        else {
            return GameTools.GetText("NotHave");
        }
    }

    string GetNeedTechLv()
    {
        TechNode preTech = node.GetPreTech();
        if (preTech != null)
        {
            string text = "Lvl "+node.m_preTechLv.ToString();
            // Turns red while the prerequisite tech is below the needed level.
            text = !node.IsPreTechEnough() ? GameTools.DrawStringColor(text, STRING_COLOR.RED) : text;
            return text;
        }
        return " ";
    }

    string GetNeedBuildText() {
        BuildConfig preBuild = node.GetPreBuild();
        if (preBuild != null)
        {
            return GameTools.GetText(preBuild.name);
        }
        else
        {
            return GameTools.GetText("NotHave");
        }
    }

    string GetNeedBuildLv()
    {
        BuildConfig preBuild = node.GetPreBuild();
        if (preBuild != null)
        {
            string text = "Lvl " + node.m_needBuildLv.ToString();
            // Turns red while the player's building is below the needed level.
            text = !node.IsPreBuildEnough() ? GameTools.DrawStringColor(text, STRING_COLOR.RED) : text;
            return text;
        }
        return " ";
    }

    /// <summary>
    /// Shows the cost after reductions, drawn in red when the player's gold is below it.
    /// </summary>
    string GetCostNumText()
    {
        if (node.IsMoneyEnough())
        {
            int realCost = node.realCost;
            return realCost.ToString();
        }
        else
        {
            return GameTools.DrawStringColor(node.realCost.ToString(), STRING_COLOR.RED);
        }  
    }
}
