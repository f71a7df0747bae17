/*
 * Builds the battle's summon button row from the static SelectedMercenaries list, one button per
 * soldier keyed by soldier id. It then sends energy updates and cooldown starts to every button.
 * In summon debug mode the list is replaced by ten fixed soldiers. Start creates the button
 * dictionary, lays out the row (wider when attackMyself is set), and syncs the buttons with
 * current energy. So RefreshSummonSoldiersProgress, called by the energy manager, needs Start to
 * have run.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

public class SummonManager : MonoBehaviour {
	
	private static SummonManager s_instance;
	public static SummonManager Instance
	{
		get
		{
			return s_instance;
		}
	}
	
	/// <summary>
	/// Static, so its value outlives this component and is shared by any instance.
	/// </summary>
	private static Dictionary<int, int> m_summonDate;
	private Dictionary<int, SummonSoliderManager> m_summonSoldierList;
	public static Dictionary<int, int> SummonData
	{
		get
		{
			return m_summonDate;
		}
		set
		{
			m_summonDate = value;
		}
	}
	
	/// <summary>
	/// Must be filled before Start runs; if it is still null, Start logs an error and builds no
	/// buttons.
	/// </summary>
	public static List<SoldersInfo> SelectedMercenaries;

    public bool EnableSummon = true;

    public void SetSummonActionEnable(bool enable)
    {
        EnableSummon = enable;
    }

    void Awake ()
	{

		s_instance = this;
        // Replays block player summons.
        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
        {
            SetSummonActionEnable(false);
        }
    }
	
	// Use this for initialization
	void Start () 
	{
		int soldierSummonOrder = 1;
		m_summonSoldierList = new Dictionary<int, SummonSoliderManager>();

        // The debug list overwrites any real selection and widens the energy board for ten
        // buttons.
        if(GlobalsVariables.Debug.IsSummonDebug || (MatchBattleComLoader.Instance != null && MatchBattleComLoader.Instance.SummonDebugMode))
        {
            GameObject.Find("enegryBoard").GetComponent<UISprite>().width = 1100;
            SelectedMercenaries = new List<SoldersInfo>();

            SoldersInfo info1 = new SoldersInfo();
            info1.SolderId = 712;
            info1.SolderLevel = 1;    
            SelectedMercenaries.Add(info1);

            SoldersInfo info2 = new SoldersInfo();
            info2.SolderId = 713;
            info2.SolderLevel = 1;
            SelectedMercenaries.Add(info2);

            SoldersInfo info3 = new SoldersInfo();
            info3.SolderId = 714;
            info3.SolderLevel = 1;
            SelectedMercenaries.Add(info3);

            SoldersInfo info4 = new SoldersInfo();
            info4.SolderId = 715;
            info4.SolderLevel = 1;
            SelectedMercenaries.Add(info4);

            SoldersInfo info5 = new SoldersInfo();
            info5.SolderId = 716;
            info5.SolderLevel = 1;
            SelectedMercenaries.Add(info5);


            SoldersInfo info6 = new SoldersInfo();
            info6.SolderId = 718;
            info6.SolderLevel = 1;
            SelectedMercenaries.Add(info6);
            
            SoldersInfo info7 = new SoldersInfo();
            info7.SolderId = 719;
            info7.SolderLevel = 1;
            SelectedMercenaries.Add(info7);

            SoldersInfo info8 = new SoldersInfo();
            info8.SolderId = 721;
            info8.SolderLevel = 1;
            SelectedMercenaries.Add(info8);

            SoldersInfo info9 = new SoldersInfo();
            info9.SolderId = 722;
            info9.SolderLevel = 1;
            SelectedMercenaries.Add(info9);

            SoldersInfo info10 = new SoldersInfo();
            info10.SolderId = 723;
            info10.SolderLevel = 1;
            SelectedMercenaries.Add(info10);


        }
        if ( SelectedMercenaries == null ) {
			Logger.LogError("Fuck !!! You dont have select Mercenary!!!");
			return;
		}
		
		for ( int i = 0; i < SelectedMercenaries.Count; ++i ) {
            //系统按顺序分配召唤图标
			GameObject newObject = Instantiate( Resources.Load("EnegrySystem/summonSolider") ) as GameObject;
			// Passing false keeps the prefab's local transform under the new parent.
			newObject.transform.SetParent( this.transform.GetChild(0).GetChild(0), false );
			// Adds the index to the clone name, so each button has a distinct name.
			newObject.name = newObject.name.Replace("(Clone)", "_" + i.ToString());
			SummonSoliderManager summonSolider = newObject.GetComponent<SummonSoliderManager>();
			// The order starts at 1, and the button uses it to compute its x position.
			summonSolider.SetSolidersData( SelectedMercenaries[i].SolderId, SelectedMercenaries[i].SolderLevel, soldierSummonOrder, false );
			// Dictionary.Add throws on a repeated soldier id, so each id may appear only once in
			// the list.
			m_summonSoldierList.Add( SelectedMercenaries[i].SolderId, summonSolider );

            // Only the first two buttons are registered with the guide.
            if (i <= 1 && GuideManage.Instance != null)
            {
                GuideManage.Instance.GuideFinderHelper.BattleUIButtons.Add(newObject);
            }
            soldierSummonOrder++;
        }

		if ( VersusScene.attackMyself )
		{
			int addNum = 0;
			int deleta = 75;
			int baseWidth = 400;
			if ( SelectedMercenaries.Count > 4 )
			{
				// Example: 6 soldiers give 400 + 2 × 85 = 570.
				addNum = baseWidth + ( SelectedMercenaries.Count - 4 ) * ( deleta + 10 );
			}
			else
			{
				addNum = baseWidth ;
			}
			
			GameObject.Find ("EnegrySystem").transform.Find("enegryBoard").gameObject.GetComponent<UISprite>().width = addNum;

			// deleta/2 is integer division (37). Example: 6 soldiers give -(140 + 37×5) - 12 =
			// -337, and the clip range then starts at 337.
			float posx = -1 * (140 + deleta/2 * (SelectedMercenaries.Count - 1) ) - SelectedMercenaries.Count*2;
			
			GameObject.Find ("dragPanel").transform.localPosition = new Vector3( posx, 0f, 0f );
			GameObject.Find ("dragPanel").GetComponent<UIPanel> ().clipRange = new Vector4 ( -1f * posx,  21, 2000,200 );
			
			// The flag is used up here, so the next battle gets the default layout unless it is
			// set again.
			VersusScene.attackMyself = false;
		}
		else
		{
			GameObject.Find ("dragPanel").transform.localPosition = new Vector3( -238f, 0f, 0f );
		}
        
        // Syncs the buttons with the energy held before this Start.
        RefreshSummonSoldiersProgress(EnegryDataManager.Instance.CurEnegryNum);
    }

	public SummonSoliderManager GetSummonSoldier( int summonType )
	{
		// Throws KeyNotFoundException for an id that has no button.
		return m_summonSoldierList[summonType];
	}

	public void RefreshSummonSoldiersProgress(int curEnergy)
	{
		foreach( var soldier in m_summonSoldierList.Values )
		{
			soldier.RefreshEnegryProgress(curEnergy);
			
		}
	}

	public void StartCdTime()
	{
		// A summon starts the cooldown on every button, not only the one pressed.
		foreach( var soldier in m_summonSoldierList.Values )
		{
			soldier.StartCDShow();
			
		}
	}
}
