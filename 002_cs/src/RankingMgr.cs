/*
 * Fetches the player's own rank list and the top rank list from the server, keeps the latest
 * replies in a dictionary, and saves them to and loads them from byte files under the persistent
 * data path. It also drives the rank-change display. SetStarCountAndEloScore compares the current
 * rank with the saved one, and AnimatonFinish may then play a promotion or demotion clip. The
 * enter-frame handler fires ShowStarAnimation as the phase callback; it may play a star clip whose
 * callback is ShowStar, which sets the star sprites. Fields such as randChange, _mcBehaviour,
 * CurrentAnimationName, AnimationRank and DestoryStar are written by one step and read by the
 * next, so the call order matters.
 */
using System.Collections.Generic;
using pumpkin.events;
using pumpkin.swf;
using UnityEngine;
using ProtoBuf;
using cs;
using System;
using System.IO;

/// <summary>
/// Used as a lazily created singleton through Instance(). Initilize must run before either rank
/// request, because those requests read m_netWork and m_playerInfo.
/// </summary>
public class RankingMgr {
	
	/// <summary>
	/// Its values equal the dictionary keys 0 and 1 used in MyWorldRankingInfo.
	/// </summary>
	public enum RankType
	{
		MyRank=0,
		WorldRank=1,
	}
	public delegate void ResFunction();
	/// <summary>
	/// One slot shared by both requests. A second request sent before the first reply arrives
	/// replaces it, so the first reply runs the second caller's callback.
	/// </summary>
	public ResFunction m_saveCallBack = null;
	/// <summary>
	/// Key 0 holds a CSPullMyRankListRes and key 1 a CSPullTopRankListRes. Both are stored as
	/// IExtensible, so readers must cast.
	/// </summary>
	public Dictionary<uint, IExtensible> MyWorldRankingInfo = new Dictionary<uint, IExtensible>();
	/// <summary>
	/// Copy of the last successful reply per key, put back into MyWorldRankingInfo when a request
	/// times out.
	/// </summary>
	private Dictionary<uint, IExtensible> MyWorldRankingInfoAge = new Dictionary<uint, IExtensible>();
	private MovieClipBehaviour _mcBehaviour;
	private Action<GameObject> _phaseComplete;
	private GameObject goAnimaiton;
	private GameObject goDownAnimation;
	private GameObject starAnimation;

	/// <summary>
	/// Filled only by ReadRankData from disk; separate from the live replies in MyWorldRankingInfo.
	/// </summary>
	public CSPullMyRankListRes ReadMyRankingInfo = new CSPullMyRankListRes();
	public CSPullTopRankListRes ReadWorldRankingInfo = new CSPullTopRankListRes();
	
	
	public static RankingMgr instance;
	private Network.BussicnessServer m_netWork;
	public DataCenter m_playerInfo;
	
	
	public int rankNum; 
	public GameObject RankGameObject;
	
	
	/// <summary>
	/// Frame label of the clip segment now playing; onEnterFrameEvent compares the clip's current
	/// label against it to detect that the segment has ended.
	/// </summary>
	private AniamtionStatus CurrentAnimationName;
	/// <summary>
	/// Result of the last rank comparison in SetStarCountAndEloScore; AnimatonFinish and
	/// ShowStarAnimation branch on it.
	/// </summary>
	private GradingDownRand randChange;
	private int indexRender;
	private GameObject AnimationRank;
	/// <summary>
	/// Star clip spawned by ShowStarAnimation and destroyed in ShowStar once its phase completes.
	/// </summary>
	private GameObject DestoryStar;
	/// <summary>
	/// Names are used as frame labels through ToString. Values 1–4 are promotion labels indexed by
	/// the new rank, and 6–8 are demotion labels reached by rank+5; for example, a promotion to
	/// rank 3 plays SilverToGold, and a demotion to rank 2 plays 2+5=7, GoldToSilver.
	/// </summary>
	private enum AniamtionStatus
	{
		BronzeToTo = 1,
		BronzeToSilver = 2,
		SilverToGold = 3,
		GoldToPlatinum = 4,
		FaultRank = 5,
		SilverToBronze = 6,
		GoldToSilver = 7,
		PlatinumToGold =8,
		RankStar = 9,
	}
	/// <summary>
	/// Frame labels whose values index RankParticle.RandParticle, so label Gold activates particle
	/// 2.
	/// </summary>
	private enum AnimationStatusKey{
		Bronze = 0,
		Silver = 1,
		Gold = 2,
		Platinum = 3, 
	}
	private enum GradingDownRand
	{
		Equal =0,
		Down = 1,//down
		Grading =2//up grading
	}
	public static RankingMgr Instance(){
		if(instance == null){
			instance = new RankingMgr();
		}
		return instance;
	}
	/// <summary>
	/// Resolves the services from GameKernel; call it before GetMyRankInfo or GetWorldRankInfo.
	/// </summary>
	public void Initilize(){
		this.m_netWork = Framework.GameKernel.Get<Network.BussicnessServer>();
		this.m_playerInfo = Framework.GameKernel.Get<DataCenter>();
	}
	/// <summary>
	/// _mcBehaviour must already point at the clip to watch. The listener is added only once per
	/// clip, and touch is disabled under the key "RankingAnimation" until ShowStarAnimation or
	/// ShowStar enables it again. The callback is replaced on every call, even when the listener
	/// already exists.
	/// </summary>
	public void Initializ(Action<GameObject> phaseComplete = null)
	{
		if (!_mcBehaviour.movieClip.hasEventListener(CEvent.ENTER_FRAME)) {
			UICamera.DisableTouch("RankingAnimation");
			_mcBehaviour.movieClip.addEventListener(CEvent.ENTER_FRAME, onEnterFrameEvent);
		}
		_phaseComplete = phaseComplete;
	}
	/// <summary>
	/// While the clip's label differs from CurrentAnimationName, a label from AnimationStatusKey
	/// turns on its particle, and a label from AniamtionStatus means playback has moved past the
	/// current segment. While the label still matches, completion is reached on the last frame.
	/// </summary>
	void onEnterFrameEvent(CEvent e)
	{
		if (_mcBehaviour.movieClip.currentLabel != CurrentAnimationName.ToString()) {
			foreach(AnimationStatusKey key in Enum.GetValues(typeof(AnimationStatusKey))){
				if(_mcBehaviour.movieClip.currentLabel == key.ToString()){
					indexRender = (int)key;
					AnimationRank.GetComponent<RankParticle>().RandParticle[indexRender].SetActive(true);
					AnimationRank.GetComponent<RankParticle>().SetRender();
				}
			}
			foreach(AniamtionStatus animationstate in Enum.GetValues(typeof(AniamtionStatus))){
				if(_mcBehaviour.movieClip.currentLabel == animationstate.ToString()){
					// Any other transition label means the segment has ended, so the completion
					// callback receives the star object.
					_phaseComplete(starAnimation);
				}
			}
		} else {
			if (_mcBehaviour.movieClip.totalFrames == _mcBehaviour.movieClip.currentFrame) {
				_phaseComplete(starAnimation);
			}
		}	
	}
	#region Get Rank Network
	/// <summary>
	/// The reply arrives later in OnGetSeverMyRankInfo, which runs the saved callback.
	/// </summary>
	public void GetMyRankInfo(ResFunction callFunction = null)
	{
		CSPullMyRankListReq sendInfo = new CSPullMyRankListReq();
		sendInfo.PlayerId = m_playerInfo.player.playerID;
		m_saveCallBack = callFunction;
		m_netWork.SendMsg((uint)EnmCmdID.CS_PULL_MY_RANK_LIST_REQ, sendInfo,OnGetSeverMyRankInfo, string.Empty);
	}
	
	/// <summary>
	/// Status codes other than success and client timeout are ignored, and the callback is not run
	/// for them.
	/// </summary>
	void OnGetSeverMyRankInfo(uint cmdId, uint uSeqID, cs.EnmStatusCode result,byte[] recvMsg,byte[] SendMsg)
	{
		if(result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC){
			CSPullMyRankListRes ResInfo = Network.PackCodec.Deserialize<CSPullMyRankListRes>(recvMsg);
			// Both branches leave key 0 holding the new reply and the backup pointing to the same
			// object.
			if(MyWorldRankingInfo.ContainsKey(0)){
				
				MyWorldRankingInfo[0] = ResInfo;
				
				MyWorldRankingInfoAge[0] = MyWorldRankingInfo[0];
			}else{
				MyWorldRankingInfo.Add(0,ResInfo);
				MyWorldRankingInfoAge[0] = MyWorldRankingInfo[0];
			}
			
			// Skipped when the request passed no callback.
			if(m_saveCallBack != null)
				m_saveCallBack();
		}
		else if(result == cs.EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
		{
			// Restores only when an earlier successful reply has filled the backup.
			if(MyWorldRankingInfoAge.ContainsKey(0))
				MyWorldRankingInfo[0] = MyWorldRankingInfoAge[0];
			// Also runs on timeout, so callers must cope with key 0 being absent when no earlier
			// request succeeded.
			if(m_saveCallBack != null)
				m_saveCallBack();
		}
	}
	/// <summary>
	/// Same flow as GetMyRankInfo, but the reply is stored under key 1.
	/// </summary>
	public void GetWorldRankInfo(ResFunction callFunction = null)
	{
		CSPullTopRankListReq sendInfo = new CSPullTopRankListReq();
		sendInfo.PlayerId = m_playerInfo.player.playerID;
		m_saveCallBack = callFunction;
		m_netWork.SendMsg((uint)EnmCmdID.CS_PULL_TOP_RANK_LIST_REQ, sendInfo,OnGetSeverWorldRankInfo, string.Empty);
	}
	void OnGetSeverWorldRankInfo(uint cmdId, uint uSeqID, cs.EnmStatusCode result,byte[] recvMsg,byte[] SendMsg)
	{
		if(result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC){
			CSPullTopRankListRes ResInfo = Network.PackCodec.Deserialize<CSPullTopRankListRes>(recvMsg);
			if(MyWorldRankingInfo.ContainsKey(1)){
				
				MyWorldRankingInfo[1] = ResInfo;
				
				MyWorldRankingInfoAge[1] = MyWorldRankingInfo[1];
				
			}else{
				MyWorldRankingInfo.Add(1,ResInfo);
				MyWorldRankingInfoAge[1] = MyWorldRankingInfo[1];
			}
			if(m_saveCallBack != null)
				m_saveCallBack();
		}else if(result == cs.EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
		{
			if(MyWorldRankingInfoAge.ContainsKey(1))
				MyWorldRankingInfo[1] = MyWorldRankingInfoAge[1];
			if(m_saveCallBack != null)
				m_saveCallBack();
			// Runs only on the timeout path.
			Debug.LogError("Res failed! StatusCode: " + result);
		}
	}
	#endregion
	#region Serialization	
	/// <summary>
	/// Writes each key that is present to its own file and overwrites the old contents; a missing
	/// key leaves its earlier file untouched.
	/// </summary>
	public void StoreRankData(){//Store Rank Storage
		if(MyWorldRankingInfo.ContainsKey(0)){
			byte[] myarr = Network.PackCodec.Serialize<CSPullMyRankListRes>(MyWorldRankingInfo[0] as CSPullMyRankListRes);
			string path = Path.Combine(Application.persistentDataPath, "MyRank.bytes");
			FileStream fs = null;
			// Truncate mode needs an existing file, so a missing file is created instead.
			if (!File.Exists(path))
			{
				fs = File.Create(path);
			}
			else
			{
				fs = new FileStream(path, FileMode.Truncate);
			}
			fs.Write(myarr, 0, myarr.Length);
			fs.Close();
		}
		if(MyWorldRankingInfo.ContainsKey(1)){
			byte[] myarr = Network.PackCodec.Serialize<CSPullTopRankListRes>(MyWorldRankingInfo[1] as CSPullTopRankListRes);
			string path = Path.Combine(Application.persistentDataPath, "WorldRank.bytes");
			FileStream fs = null;
			if (!File.Exists(path))
			{
				fs = File.Create(path);
			}
			else
			{
				fs = new FileStream(path, FileMode.Truncate);
			}
			fs.Write(myarr, 0, myarr.Length);
			fs.Close();
		}
	}
	//Read Rank data
	public void ReadRankData(){
		// A missing file keeps the previous value, which at start is the empty instance from the
		// field initializer; bytes that fail to deserialize reset the value to an empty message
		// and log the error.
		string path_gloabal = System.IO.Path.Combine(Application.persistentDataPath, "MyRank.bytes");
		if (File.Exists(path_gloabal))
		{
			FileStream fs = new FileStream(path_gloabal, FileMode.Open);
			int fileSize = (int) fs.Length;
			byte[]bytes = new byte[fileSize];
			fs.Read(bytes, 0, bytes.Length);
			fs.Close();
			try
			{
				ReadMyRankingInfo = Network.PackCodec.Deserialize<CSPullMyRankListRes>(bytes);
			}
			catch (Exception ex)
			{
				ReadMyRankingInfo = new CSPullMyRankListRes();
				Debug.LogError(ex.ToString());
			}
		}
		//Read CurrentRank Info
		string path_gloabal1 = System.IO.Path.Combine(Application.persistentDataPath, "WorldRank.bytes");
		if (File.Exists(path_gloabal1))
		{
			FileStream fs = new FileStream(path_gloabal1, FileMode.Open);
			int fileSize = (int) fs.Length;
			byte[]bytes = new byte[fileSize];
			fs.Read(bytes, 0, bytes.Length);
			fs.Close();
			try
			{
				ReadWorldRankingInfo = Network.PackCodec.Deserialize<CSPullTopRankListRes>(bytes);
			}
			catch (Exception ex)
			{
				ReadWorldRankingInfo = new CSPullTopRankListRes();
				Debug.LogError(ex.ToString());
			}
		}
	}
	#endregion
	#region 动画播放
	/// <summary>
	/// With no saved "Rank" key for this player id, the league sprite is set and ShowStar runs
	/// without any animation. With the key and a level at or above the RankAnimationSwitch value, a
	/// rise of exactly one rank plays the promotion clip and a drop of exactly one plays the
	/// demotion clip. Any other jump or no change goes straight to ShowStarAnimation; for example,
	/// saved 3 and current 1 differ by 2, so no clip plays.
	/// </summary>
	public void SetStarCountAndEloScore(GameObject AnimationRankSwf, GameObject AnimationDownRankSwf, GameObject starRank, UILabel ELOLabel){
		int saveStar = 0;
		starAnimation = starRank;
		goAnimaiton = AnimationRankSwf;
		goDownAnimation = AnimationDownRankSwf;
		if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID.ToString() + "Rank")){
			// int.Parse throws if the configured switch value is not an integer.
			if(DataCenter.Instance.player.level >= int.Parse(ResBinData.Instance.GetDictionary("RankAnimationSwitch"))){
				saveStar = GamePref.SaveRankInfo;
				if(DataCenter.Instance.player.Rank > saveStar && DataCenter.Instance.player.Rank >= 1 &&  Math.Abs(DataCenter.Instance.player.Rank-saveStar)==1)
				{
					AudioController.Play("Mus_Jingle_Macro_LevelUp");
					randChange = GradingDownRand.Grading;
					// Only starts the clip; ShowStarAnimation runs later as the phase callback.
					// The new rank is saved at once, so a repeated call sees no change.
					AnimatonFinish(ShowStarAnimation);
					GamePref.SaveRankInfo = DataCenter.Instance.player.Rank;
				}
				else if(DataCenter.Instance.player.Rank < saveStar && Math.Abs(DataCenter.Instance.player.Rank - saveStar) == 1)
				{
					randChange = GradingDownRand.Down;
					AudioController.Play("Mus_Jingle_Merc_Death_Gen");
					AnimatonFinish(ShowStarAnimation);
					GamePref.SaveRankInfo = DataCenter.Instance.player.Rank;
				}
				else
				{
					randChange = GradingDownRand.Equal;
					// Ranks 0–4 map to sprite names; any other rank leaves the sprite unchanged.
					UISprite leagueSprite =  GameObject.Find("League").GetComponent<UISprite>();
					if(DataCenter.Instance.player.Rank == 0){
						leagueSprite.spriteName = "NoRank";
					}
					if(DataCenter.Instance.player.Rank == 1){
						leagueSprite.spriteName = "Plate_1_bronze";
					}
					if(DataCenter.Instance.player.Rank == 2){
						leagueSprite.spriteName = "Plate_2_silver";
					}
					if(DataCenter.Instance.player.Rank == 3){
						leagueSprite.spriteName = "Plate_3_gold";
					}
					if(DataCenter.Instance.player.Rank == 4){
						leagueSprite.spriteName = "Plate_4_platinium";
					}
					GamePref.SaveRankInfo = DataCenter.Instance.player.Rank;
					ShowStarAnimation(starRank);
				}
			}else{
					randChange = GradingDownRand.Equal;
					UISprite leagueSprite =  GameObject.Find("League").GetComponent<UISprite>();
					if(DataCenter.Instance.player.Rank == 0){
						leagueSprite.spriteName = "NoRank";
					}
					if(DataCenter.Instance.player.Rank == 1){
						leagueSprite.spriteName = "Plate_1_bronze";
					}
					if(DataCenter.Instance.player.Rank == 2){
						leagueSprite.spriteName = "Plate_2_silver";
					}
					if(DataCenter.Instance.player.Rank == 3){
						leagueSprite.spriteName = "Plate_3_gold";
					}
					if(DataCenter.Instance.player.Rank == 4){
						leagueSprite.spriteName = "Plate_4_platinium";
					}
					GamePref.SaveRankInfo = DataCenter.Instance.player.Rank;
					ShowStarAnimation(starRank);
			}
		}else
		{
			randChange = GradingDownRand.Equal;
			UISprite leagueSprite =  GameObject.Find("League").GetComponent<UISprite>();
			if(DataCenter.Instance.player.Rank == 0){
				leagueSprite.spriteName = "NoRank";
			}
			if(DataCenter.Instance.player.Rank == 1){
				leagueSprite.spriteName = "Plate_1_bronze";
			}
			if(DataCenter.Instance.player.Rank == 2){
				leagueSprite.spriteName = "Plate_2_silver";
			}
			if(DataCenter.Instance.player.Rank == 3){
				leagueSprite.spriteName = "Plate_3_gold";
			}
			if(DataCenter.Instance.player.Rank == 4){
				leagueSprite.spriteName = "Plate_4_platinium";
			}
			GamePref.SaveRankInfo = DataCenter.Instance.player.Rank;
			ShowStar();	//first input to show star
		}
		// The Elo score is written on every path.
		ELOLabel.text = ""+DataCenter.Instance.player.Elo;
	}
	/// <summary>
	/// Does nothing when randChange is Equal. Otherwise it spawns the clip under
	/// FrontUI/AnchorCenter, jumps to the rank's label and records it, so the enter-frame handler
	/// can tell when the segment ends.
	/// </summary>
	void AnimatonFinish(Action<GameObject> phaseComplete = null){
		if(randChange == GradingDownRand.Grading){//当等级上升的时候
			if(LevelCreation.Instance != null)
				LevelCreation.Instance.SetGreyBackGround(0.1f);
			AnimationRank = GenerateAnimation(DataCenter.Instance.player.Rank,"FrontUI/AnchorCenter", goAnimaiton);
			_mcBehaviour= AnimationRank.GetComponent<MovieClipBehaviour>();
			_mcBehaviour.movieClip.gotoAndPlay(((AniamtionStatus)DataCenter.Instance.player.Rank).ToString());
			CurrentAnimationName = (AniamtionStatus)DataCenter.Instance.player.Rank;
			AnimationRank.transform.localPosition = Vector3.zero + new Vector3(0f,50f,0f);
			AnimationRank.transform.localScale = new Vector3(150f,150f,100f);
			RankingMgr.Instance().Initializ(phaseComplete);
		}else if(randChange == GradingDownRand.Down){//等级降下
			if(LevelCreation.Instance != null)
				LevelCreation.Instance.SetGreyBackGround(0.1f);
			AnimationRank = GenerateAnimation(DataCenter.Instance.player.Rank, "FrontUI/AnchorCenter", goDownAnimation);
			_mcBehaviour= AnimationRank.GetComponent<MovieClipBehaviour>();
			// Adding 5 moves from the promotion labels to the demotion labels; rank 1 becomes 6,
			// SilverToBronze.
			_mcBehaviour.movieClip.gotoAndPlay(((AniamtionStatus)DataCenter.Instance.player.Rank+5).ToString());
			CurrentAnimationName = (AniamtionStatus)DataCenter.Instance.player.Rank+5;
			AnimationRank.transform.localPosition = Vector3.zero + new Vector3(0f,50f,0f);
			AnimationRank.transform.localScale = new Vector3(150f,150f,100f);
			RankingMgr.Instance().Initializ(phaseComplete);
		}
	}
	/// <summary>
	/// Runs as the phase callback after a rank clip, or directly when the rank did not change. It
	/// removes the rank clip and restores the background before comparing the star count with the
	/// saved one.
	/// </summary>
	void ShowStarAnimation(GameObject AnimationStar){
		UICamera.EnableTouch("RankingAnimation");
		if(AnimationRank != null){
			UnityEngine.GameObject.Destroy(AnimationRank);
			AnimationRank = null;
			if(LevelCreation.Instance != null)
				LevelCreation.Instance.UnSetGreyBackGround();
		}
		UISprite leagueSprite =  GameObject.Find("League").GetComponent<UISprite>();
		if(DataCenter.Instance.player.Rank == 0){
			leagueSprite.spriteName = "NoRank";
		}
		if(DataCenter.Instance.player.Rank == 1){
			leagueSprite.spriteName = "Plate_1_bronze";
		}
		if(DataCenter.Instance.player.Rank == 2){
			leagueSprite.spriteName = "Plate_2_silver";
		}
		if(DataCenter.Instance.player.Rank == 3){
			leagueSprite.spriteName = "Plate_3_gold";
		}
		if(DataCenter.Instance.player.Rank == 4){
			leagueSprite.spriteName = "Plate_4_platinium";
		}
		int saveStarInfo = GamePref.SaveStarInfo;
		// Only when the rank is unchanged and the new count is nonzero does one star clip play, at
		// the anchor of the star that changed. Going from 1 to 2 uses AnchorStar_1, and going from
		// 3 to 2 uses AnchorStar_2.
		if(DataCenter.Instance.player.Star != saveStarInfo && DataCenter.Instance.player.Star != 0 && randChange == GradingDownRand.Equal){
			if(DataCenter.Instance.player.Star > saveStarInfo){
				DestoryStar = GenerateStarAnimation("AnchorStar_"+(DataCenter.Instance.player.Star-1) , AnimationStar);
				DestoryStar.transform.localPosition = Vector3.zero;
				DestoryStar.transform.localScale = new Vector3(90,90,90f);
			}else if(DataCenter.Instance.player.Star < saveStarInfo){
				DestoryStar = GenerateStarAnimation("AnchorStar_"+(saveStarInfo-1),AnimationStar );
				DestoryStar.transform.localPosition = Vector3.zero;
				DestoryStar.transform.localScale = new Vector3(90,90,90f);
			}
			if(DestoryStar!= null ){
				_mcBehaviour= DestoryStar.GetComponent<MovieClipBehaviour>();
				_mcBehaviour.movieClip.gotoAndPlay(AniamtionStatus.RankStar.ToString());
				CurrentAnimationName = AniamtionStatus.RankStar;
				// ShowStar runs only after the star segment completes, and it destroys
				// DestoryStar.
				RankingMgr.Instance().Initializ(ShowStar);
			}
			GamePref.SaveStarInfo = DataCenter.Instance.player.Star;
		}else{
			// Gaining stars during a demotion matches first, so no clip is spawned.
			if(DataCenter.Instance.player.Star > saveStarInfo && randChange == GradingDownRand.Down){
			}else if(DataCenter.Instance.player.Star < saveStarInfo && randChange == GradingDownRand.Grading){
				// The three AnchorStar_0 cases cover a promotion that resets stars, a first
				// promotion from zero saved stars, and a demotion to zero stars. These clips are
				// not kept in DestoryStar, so ShowStar does not remove them.
				GameObject star= GenerateStarAnimation("AnchorStar_0", AnimationStar);
				star.transform.localPosition = Vector3.zero;
				star.transform.localScale = new Vector3(90,90,90f);
			}else if(saveStarInfo == 0 && randChange == GradingDownRand.Grading){
				GameObject star= GenerateStarAnimation("AnchorStar_0", AnimationStar);
				star.transform.localPosition = Vector3.zero;
				star.transform.localScale = new Vector3(90,90,90f);
			}else if(DataCenter.Instance.player.Star == 0 && randChange == GradingDownRand.Down){
				GameObject star= GenerateStarAnimation("AnchorStar_0", AnimationStar);
				star.transform.localPosition = Vector3.zero;
				star.transform.localScale = new Vector3(90,90,90f);
			}
			ShowStar();
			GamePref.SaveStarInfo = DataCenter.Instance.player.Star;
		}
	}
	/// <summary>
	/// Clones the prefab and parents it to the object found by path. The index argument does not
	/// affect the result, and a path that GameObject.Find cannot resolve throws when its transform
	/// is read.
	/// </summary>
	GameObject GenerateAnimation(int index,string gameName, GameObject AnimationRankSwf){
		var go = UnityEngine.GameObject.Instantiate(AnimationRankSwf)as GameObject;
		go.transform.parent = UnityEngine.GameObject.Find(gameName).transform;
		return go;
	}
	GameObject GenerateStarAnimation(string gameName, GameObject AnimationStartSwf){
		var go = UnityEngine.GameObject.Instantiate(AnimationStartSwf)as GameObject;
		go.transform.parent = UnityEngine.GameObject.Find(gameName).transform;
		return go;
	}
	/// <summary>
	/// The optional parameter lets this serve both as an Action&lt;GameObject&gt; phase callback
	/// and as a direct call. Star_i is shown when i is less than the count, so a count of 2 shows
	/// Star_0 and Star_1 and hides Star_2; counts above 3 show all three.
	/// </summary>
	void ShowStar(GameObject go = null){
		UICamera.EnableTouch("RankingAnimation");
		if(DestoryStar != null){
			GameObject.DestroyImmediate(DestoryStar);
		}
		int starCount = DataCenter.Instance.player.Star;
		GamePref.SaveStarInfo = starCount;
		for(int i=0;i<3;i++){
			UnityEngine.GameObject.Find("Star_"+i).GetComponent<UISprite>().alpha = starCount <= i ? 0 : 1;
		}
	}

	#endregion

}
