/*
 * A Unity component that acts as a static singleton, keeps itself alive across scene loads,
 * creates a fixed set of service objects in a ServiceContainer and drives them. On Awake it binds
 * every service, then builds one ordered list per callback interface. Each list holds the types
 * named in an explicit order list first, then any other bound service that implements that
 * interface. Initialize runs once in that order, and Unity's Update, LateUpdate and FixedUpdate
 * are forwarded each frame. OnDestroy uninitializes the services in reverse order and drops the
 * lists and the container, while the static Get<T> is how other code reaches a service.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;


namespace Framework
{
	public sealed class GameKernel : MonoBehaviour 
	{
        private const string GameKernelGOName = "GameKernel";

        /// <summary>
        /// Assigned in Awake and cleared in OnDestroy, so Get and StartMonoCoroutine return null
        /// before Awake has run or after the kernel is destroyed.
        /// </summary>
        public static GameKernel Instance = null;

        /// <summary>
        /// Filled by SortServiceInOrder during DoCreate and iterated by the Unity callbacks;
        /// DoShutdown sets all four lists to null.
        /// </summary>
        private IList<IInitializeable> _orderedInitializeableList = new List<IInitializeable>();
        private IList<IUpdateable> _orderedUpdateableList = new List<IUpdateable>();
        private IList<ILateUpdateable> _orderedLateUpdateableList = new List<ILateUpdateable>();
        private IList<IFixedUpdateable> _orderedFixedUpdateableList = new List<IFixedUpdateable>();

        private ServiceContainer _serviceContainer = new ServiceContainer();

		/// <summary>
		/// Types listed here are placed first, in list order, in the matching sorted list; nothing
		/// in the code shown adds to these four lists, so order comes only from the container's
		/// AllServices enumeration.
		/// </summary>
		private List<System.Type> _inializeablesOrder = new List<System.Type>();

        private List<System.Type> _updateablesOrder = new List<System.Type>();

        private List<System.Type> _lateupdateablesOrder = new List<System.Type>();

        private List<System.Type> _fixedupdateablesOrder = new List<System.Type>();


        /// <summary>
        /// Each service is keyed by its concrete type, and all constructors run here before any
        /// Initialize call, so a constructor should not depend on another service being
        /// initialized.
        /// </summary>
        private void CreateAllService()
        {
            if (_serviceContainer == null)
            {
                _serviceContainer = new ServiceContainer();
            }
            IServiceLocator locator = _serviceContainer;

            locator.BindService<TalkingDataSystem>(new TalkingDataSystem());
            locator.BindService<BuglySystem>(new BuglySystem());
            locator.BindService<ResBinData>(new ResBinData());
            locator.BindService<DataCenter>(new DataCenter());

            locator.BindService<ResourseManager>(new ResourseManager());
            locator.BindService<GameFlow>(new GameFlow());
            locator.BindService<GlobalTimer>(new GlobalTimer());
            locator.BindService<Login.LoginSystem>(new Login.LoginSystem());
            locator.BindService<ShopInfo>(new ShopInfo());

            locator.BindService<SceneLoaderMgr>(new SceneLoaderMgr());
            locator.BindService<TerritoriesMgr>(new TerritoriesMgr());
            locator.BindService<Network.DirServer>(new Network.DirServer());
            locator.BindService<Network.BussicnessServer>(new Network.BussicnessServer());
            locator.BindService<Network.PvpServer>(new Network.PvpServer());
            locator.BindService<Network.NetErrorHandler>(new Network.NetErrorHandler());
            locator.BindService<HttpToTcp>(new HttpToTcp());
            locator.BindService<DevicePushManager>(new DevicePushManager());
            locator.BindService<ResManager>(new ResManager());
            locator.BindService<TechTreeSystem>(new TechTreeSystem());
            locator.BindService<TimeProSystem>(new TimeProSystem());
            locator.BindService<BuildingsManager>(new BuildingsManager());
            locator.BindService<MapThumbController>(new MapThumbController());
            locator.BindService<SummonRecord>(new SummonRecord());
            locator.BindService<DailyTaskSystem>(new DailyTaskSystem());
            locator.BindService<AchievementManager>(new AchievementManager());
            locator.BindService<BackgoundStatisticsMgr>(new BackgoundStatisticsMgr());
            locator.BindService<UIBattleUnitManager>(new UIBattleUnitManager());
            locator.BindService<ShowingMallMgr>(new ShowingMallMgr());

            locator.BindService<OffLineCompleteSystem>(new OffLineCompleteSystem());
            locator.BindService<LockStep.LockStepManager>(new LockStep.LockStepManager());
            locator.BindService<NoticeSystem>(new NoticeSystem());

            locator.BindService<CombatReportMgr>(new CombatReportMgr());
            
			locator.BindService<ActivitySystem>(new ActivitySystem());
	
			locator.BindService<UpdateUIStateMark>(new UpdateUIStateMark());

            locator.BindService<TerritoryUIRootMgr>(new TerritoryUIRootMgr());

            locator.BindService<DefenseAttackUnitMgr>(new DefenseAttackUnitMgr());

            locator.BindService<PreviewBattleChoose>(new PreviewBattleChoose());

            locator.BindService<SkillsInstituteManager>(new SkillsInstituteManager());

            locator.BindService<IntegralMallMgr>(new IntegralMallMgr());

            locator.BindService<AISystem>(new AISystem());
        }

        void DestroyAllServer()
        {
            _serviceContainer = null;
        }
   
		public static T Get<T> () where T: class
		{
			if (Instance == null) {
				return null;
			}
			return Instance._serviceContainer.GetService<T> ();
		}

        public static Coroutine StartMonoCoroutine(IEnumerator routine)
        {
            if (Instance)
            {
                return Instance.StartCoroutine(routine);
            }
            return null;
        }


		/// <summary>
		/// Sorting must follow CreateAllService because it reads the container, and Initialize runs
		/// only after every list is built, so any Initialize can already Get any bound service.
		/// </summary>
		void DoCreate ()
		{
			CreateAllService ();
			
			// Sort Create Service
			SortServiceInOrder<IInitializeable> (_inializeablesOrder, ref _orderedInitializeableList);
			SortServiceInOrder<IUpdateable> (_updateablesOrder, ref _orderedUpdateableList);
			SortServiceInOrder<ILateUpdateable> (_lateupdateablesOrder, ref _orderedLateUpdateableList);
			SortServiceInOrder<IFixedUpdateable> (_fixedupdateablesOrder, ref _orderedFixedUpdateableList);

			
			// Initialize all the service.
			for (int i = 0; i != _orderedInitializeableList.Count; ++i) {
				_orderedInitializeableList[i].Initialize ();
			}
		
        }
		
		void DoShutdown ()
		{


			// Uninitialize all the service.
			for (int i = _orderedInitializeableList.Count - 1; i >= 0; --i) {
               
				// Exceptions are caught and ignored so one failing service does not stop the rest
				// from uninitializing.
				try
				{
                    _orderedInitializeableList[i].UnInitialize();
				}
				catch (Exception e)
				{
				}
				
			}

			// Clear content
			_orderedInitializeableList = null;
			_orderedUpdateableList = null;
			_orderedLateUpdateableList = null;
			_orderedFixedUpdateableList = null;
			
            DestroyAllServer();

        }

        void OnApplicationQuit()
        {
            Logger.Log("game quit", LogLevel.Normal, "GameFlow");
        }

        void Update()
		{
	
			for (int i = 0; i != _orderedUpdateableList.Count; ++i) {
				// Every frame, services update first, then Messenger.Update runs after all of
				// them.
				_orderedUpdateableList[i].Update();
			}

            Messenger.Update();
		}
		
		void LateUpdate()
		{
            for (int i = 0; i != _orderedLateUpdateableList.Count; ++i) {
				_orderedLateUpdateableList[i].LateUpdate();
			}
			
			
		}
		
		void FixedUpdate()
		{
			for (int i = 0; i != _orderedFixedUpdateableList.Count; ++i) {
				_orderedFixedUpdateableList[i].FixedUpdate();
			}
		}

		/// <summary>
		/// For example, with orderList [A] and services A, B and C where only A and C implement T,
		/// resList becomes [A, C]. A listed type that is not bound or does not implement T throws
		/// instead, and the Contains check keeps a service from being added twice.
		/// </summary>
		void SortServiceInOrder<T>(IList<Type> orderList, ref IList<T> resList) where T : class
		{
			resList.Clear();
			foreach (Type t in orderList) {
				T service = _serviceContainer.GetService(t) as T;
				if (service != null) {
					resList.Add(service);
				} else {
					throw new Exception(string.Format("TypeError in specified service order list: {0} is not of type {1}", t, typeof(T)));
				}
			}
			
			// Enumeration order of AllServices decides the order of every service not named in
			// orderList.
			foreach (object o in _serviceContainer.AllServices) {
				T t = o as T;
				if (t != null && !resList.Contains(t))
					resList.Add(t);
			}

		}
        void OnLevelWasLoaded(int levelID)
        {
            // Keeps the shared current-level name in step with each scene load.
            GlobalsVariables.strCurLevelName = Application.loadedLevelName;
            Logger.Log("Level loaded: " + GlobalsVariables.strCurLevelName);
        }

        public static void Create()
        {
            // Adding the component makes Unity run Awake, which performs all service setup, so a
            // second Create would replace Instance and build a second set of services.
            GameObject gameKernel = new GameObject(GameKernelGOName);
            gameKernel.AddComponent<GameKernel>();
        }

        public static void Destroy()
        {
            GameObject gameKernel = GameObject.Find(GameKernelGOName);
            // DestroyImmediate runs OnDestroy at once, so services are shut down before this call
            // returns.
            if (gameKernel) GameObject.DestroyImmediate(gameKernel);
        }

        void Awake()
		{
			Instance = this;
			// The kernel's GameObject, and with it every service it drives, survives scene
			// changes.
			DontDestroyOnLoad(Instance.gameObject);
            Instance.DoCreate();
            
        }

        void OnDestroy()
        {
            if (Instance)
            {
                // Shutdown runs before Instance is cleared, so services can still reach each other
                // through Get while uninitializing.
                Instance.DoShutdown();
                Instance = null;
            }
        }

        void OnApplicationPause(bool bPaused)
        {
            Logger.Log("Application Paused:" + bPaused);
            // Going to the background ends the TalkingDataGA session and notifies PvpServer;
            // coming back starts a new session with the app id and channel, then refreshes account
            // info.
            if (bPaused)
            {
                TalkingDataGA.OnEnd();
                Get<Network.PvpServer>().OnEnterBackground();
            }
            else
            {
                TalkingDataGA.OnStart(TalkingDataSystem.AppId, DataCenter.Instance.version.channel);
                Get<TalkingDataSystem>().RefreshAccountInfo();
            }
        }
	}

}
