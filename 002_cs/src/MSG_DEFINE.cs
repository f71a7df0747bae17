
/// <summary>
/// Defines a flat, stateless table of public string constants that serve as message identifiers,
/// grouped by the section comments into login, network, battle, PVP, tech tree, building, map
/// editor, data center, tutorial and other areas. Callers read the constants by name; the class has
/// no methods and stores nothing. Because the members are const, their text is copied into every
/// assembly that refers to them when that assembly is compiled, so changing a value means
/// rebuilding those assemblies. In most entries the text matches the identifier, but a few differ,
/// and each of those is noted where it occurs.
/// </summary>
public class MSG_DEFINE
{
    /// <summary>
    /// Scene init completion and scene load completion are separate strings; nothing in this class
    /// ties one to the other or sets an order between them.
    /// </summary>
    public const string MSG_SCENE_INIT_COMPLETE = "MSG_SCENE_INIT_COMPLETE";
    public const string MSG_SCENE_LOAD_COMPLETE = "MSG_SCENE_LOAD_COMPLETE";
    /// <summary>
    /// Begin and end form a pair by name only; this class defines the keys and does not enforce
    /// that an end follows a begin.
    /// </summary>
    public const string MSG_HOTUPDATE_DL_BEGIN = "MSG_HOTUPDATE_DL_BEGIN";
    public const string MSG_HOTUPDATE_DL_END = "MSG_HOTUPDATE_DL_END";
    /// <summary>
    /// Like every entry, this is a bare string key with no payload type attached, so whatever data
    /// travels with the message is not described here.
    /// </summary>
    public const string MSG_SHOP_ADDNEWITEM_TOLIST = "MSG_SHOP_ADDNEWITEM_TOLIST";
    public const string MSG_SHOP_CHECK_PRICES = "MSG_SHOP_CHECK_PRICES";
    public const string MSG_RETRY_AFTER_BUY = "MSG_RETRY_AFTER_BUY";

    //Login
    public const string MSG_LOGIN_RESULT = "MSG_LOGIN_RESULT";
    /// <summary>
    /// Login-complete has different text from the login-result entry above it, so the two
    /// identifiers cannot stand in for each other.
    /// </summary>
    public const string MSG_LOGIN_COMPLETE = "MSG_LOGIN_COMPLETE";
    public const string MSG_SPLASH_COMPLETE = "MSG_SPLASH_COMPLETE";
    public const string MSG_NEED_RELOGIN = "MSG_NEED_RELOGIN";
    public const string MSG_READY_RELOGIN = "MSG_READY_RELOGIN";

    //Network
	public const string MSG_NETWORK_RECONNECT_SUCCESS = "MSG_NETWORK_RECONNECT_SUCCESS";
	/// <summary>
	/// The general reconnect entry above and this UDP one are distinct strings, as are the TCP and
	/// UDP data-report entries that follow.
	/// </summary>
	public const string MSG_UDP_RECONNECT_SUCCESS = "MSG_UDP_RECONNECT_SUCCESS";
	public const string MSG_NETWORK_TCP_DATAREPORT = "MSG_NETWORK_TCP_DATAREPORT";
	public const string MSG_NETWORK_UDP_DATAREPORT = "MSG_NETWORK_UDP_DATAREPORT";
	public const string MSG_NETWORK_SECRET_KEY_CHANGED = "MSG_NETWORK_SECRET_KEY_CHANGED";
	public const string MSG_NETWORK_UDP_LOGIN_RESULT = "MSG_NETWORK_UDP_LOGIN_RESULT";

	//BATTLE
    public const string MSG_FIGHT_START = "MSG_FIGHT_START";
    public const string MSG_FIGHT_END = "MSG_FIGHT_END";
    /// <summary>
    /// Battle identifiers continue below without a separate heading, so the section comments
    /// reflect placement only and are never part of any value.
    /// </summary>
    public const string MSG_RELEASE_SKILL = "MSG_RELEASE_SKILL";
    
	/// <summary>
	/// This entry sits under the BATTLE heading, but its text carries no battle prefix; grouping is
	/// by position in the file alone.
	/// </summary>
	public const string MSG_POP_NOTICE = "MSG_POP_NOTICE";
	public const string MSG_MERCENARY_CREATED = "MSG_MERCENARY_CREATED";
	public const string MSG_MERCENARY_DESTROIED = "MSG_MERCENARY_DESTROIED";
	public const string MSG_BULLET_CREATED = "MSG_BULLET_CREATED";
    public const string MSG_BATTLE_UNIT_KILLED = "MSG_BATTLE_UNIT_KILLED";
    public const string MSG_BATTLE_KILL_COMMBO = "MSG_BATTLE_KILL_COMMBO";
	/// <summary>
	/// Logic update, render update and logic start are three distinct strings, and this class sets
	/// no order or rate among them.
	/// </summary>
	public const string MSG_COREPLAY_LOGIC_UPDATE = "MSG_COREPLAY_LOGIC_UPDATE";
    public const string MSG_COREPLAY_RENDER_UPDATE = "MSG_COREPLAY_RENDER_UPDATE";
    public const string MSG_COREPLAY_LOGIC_START = "MSG_COREPLAY_LOGIC_START";
    /// <summary>
    /// The value is spelled RECIVED while the identifier says RECEIVED. Code that compares against
    /// a literal instead of this constant must use the value's spelling, or it will not match.
    /// </summary>
    public const string MSG_LOCKSTEP_FIRST_FRAME_RECEIVED = "MSG_LOCKSTEP_FIRST_FRAME_RECIVED";

	/// <summary>
	/// Squad destroyed, squad add and squad remove are three separate keys, so a listener needs
	/// each one it cares about.
	/// </summary>
	public const string MSG_SQUAD_DESTROIED = "MSG_SQUAD_DESTROIED";
	public const string MSG_BATTLE_SQUAD_ADD = "MSG_BATTLE_SQUAD_ADD";
	public const string MSG_BATTLE_SQUAD_REMOVE = "MSG_BATTLE_SQUAD_REMOVE";
	public const string MSG_BATTLE_UNIT_ADD = "MSG_BATTLE_UNIT_ADD";
	public const string MSG_BATTLE_UNIT_REMOVE = "MSG_BATTLE_UNIT_REMOVE";
    /// <summary>
    /// REMOVE_ALL is its own string, distinct from the single-unit REMOVE above, so neither covers
    /// the other.
    /// </summary>
    public const string MSG_BATTLE_UNIT_REMOVE_ALL = "MSG_BATTLE_UNIT_REMOVE_ALL";

    /// <summary>
    /// These three PVP entries share a prefix but have separate text, so each needs its own
    /// listener.
    /// </summary>
    public const string MSG_PVP_FIGHT_END_IN_SERVER = "MSG_PVP_FIGHT_END_IN_SERVER";
    public const string MSG_PVP_WAIT_KEY_FRAME_TOO_LONG = "MSG_PVP_WAIT_KEY_FRAME_TOO_LONG";
    public const string MSG_PVP_DEBUG_CMD_RES_TIME_UPDATE = "MSG_PVP_DEBUG_CMD_RES_TIME_UPDATE";

    /// <summary>
    /// The PVP energy and food entries below have TVT counterparts further down with their own
    /// text, so a PVP message and a TVT message never share a key.
    /// </summary>
    public const string MSG_PVP_ENERGY_SPEED_UP = "MSG_PVP_ENERGY_SPEED_UP";
    public const string MSG_PVP_FOOD_MAX_CHANGE = "MSG_PVP_FOOD_MAX_CHANGE";
    public const string MSG_PVP_EXTRA_FOOD_MAX_UPGRADE = "MSG_PVP_EXTRA_FOOD_MAX_UPGRADE";
    public const string MSG_PVP_EXTRA_FOOD_UPGRADE_FINSH = "MSG_PVP_EXTRA_FOOD_UPGRADE_FINSH";
    public const string MSG_PVP_ENERGY_PERCENT_CHANGE = "MSG_PVP_ENERGY_PERCENT_CHANGE";
    
    public const string MSG_PVP_ALL_TROOPS_DEAD = "MSG_PVP_ALL_TROOPS_DEAD";   //游戏中所有的兵和炮台都死亡
    public const string MSG_PVP_ENTER_BATTLE = "MSG_PVP_ENTER_BATTLE";
    public const string MSG_PVP_BATTLE_SCORING = "MSG_PVP_BATTLE_SCORING";
    /// <summary>
    /// SCORING2 is a separate string from SCORING; the suffix makes it a different key rather than
    /// a variant of the first.
    /// </summary>
    public const string MSG_PVP_BATTLE_SCORING2 = "MSG_PVP_BATTLE_SCORING2";
    public const string MSG_PVP_ENERGY_GAIN = "MSG_PVP_ENERGY_GAIN";

    /// <summary>
    /// These mirror the PVP energy speed-up, food-max change and energy-percent change entries,
    /// with distinct values.
    /// </summary>
    public const string MSG_TVT_ENERGY_SPEED_UP = "MSG_TVT_ENERGY_SPEED_UP";
    public const string MSG_TVT_FOOD_MAX_CHANGE = "MSG_TVT_FOOD_MAX_CHANGE";
    public const string MSG_TVT_ENERGY_PERCENT_CHANGE = "MSG_TVT_ENERGY_PERCENT_CHANGE";

    /// <summary>
    /// Both entries here are ordinary keys whose text matches the identifier.
    /// </summary>
    public const string MSG_ACCOUNT_BATTLERESULT = "MSG_ACCOUNT_BATTLERESULT";
    public const string MSG_BATTLE_GIVEUP = "MSG_BATTLE_GIVEUP";

    //TECH TREE
    public const string MSG_TECHTREE_UPDATEINFO = "MSG_TECHTREE_UPDATEINFO";
    /// <summary>
    /// TECHTREENEW entries use a different prefix from TECHTREE entries, so a prefix match on one
    /// group does not include the other.
    /// </summary>
    public const string MSG_TECHTREENEW_STATE = "MSG_TECHTREENEW_STATE";
    public const string MSG_TECHTREENEW_TOTALSTATE = "MSG_TECHTREENEW_TOTALSTATE";
    public const string MSG_TECHTREE_STARTUP = "MSG_TECHTREE_STARTUP";
    public const string MSG_TECHTREE_OPENUPING_NODE = "MSG_TECHTREE_OPENUPING_NODE";
    public const string MSG_TECHTREE_CLOSE_TECHLAB_IMMEDIATLY = "MSG_TECHTREE_CLOSE_TECHLAB_IMMEDIATLY";

	//BUILDING
	public const string MSG_BUILDING_UPDATE = "MSG_BUILDING_UPDATE";
	public const string MSG_BUILDING_UPDATELEGION = "MSG_BUILDING_UPDATELEGION";
    public const string MSG_BUILDING_CALL_MENU = "MSG_BUILDING_CALL_MENU";
	public const string MSG_BUILDING_LOADCOMPLETE = "MSG_BUILDING_LOADCOMPLETE";
    public const string MSG_BUILDING_UPGRADE = "MSG_BUILDING_UPGRADE";
	public const string MSG_BUILDING_START_UPGRADE = "MSG_BUILDING_START_UPGRADE";
    /// <summary>
    /// The value is MSG_COLLECT_GOLD, not the identifier's text; any code matching on the literal
    /// must use that value.
    /// </summary>
    public const string MSG_BUILDING_COLLECT = "MSG_COLLECT_GOLD";
    public const string MSG_BUILDING_VISIBLE = "MSG_BUILDING_VISIBLE";

    //MAP EDITOR
    public const string MSG_MAP_EDITOR_DEFENCE_ITEM_CREATED = "MSG_MAP_EDITOR_DEFENCE_ITEM_CREATED";
    /// <summary>
    /// Defence items and sham pitfalls each have a created/removed pair, and the entries below add
    /// a drag begin/end pair and a choose/cancel-choose pair, all as separate strings.
    /// </summary>
    public const string MSG_MAP_EDITOR_DEFENCE_ITEM_REMOVED = "MSG_MAP_EDITOR_DEFENCE_ITEM_REMOVED";
    public const string MSG_MAP_EDITOR_SHAM_PITFALL_CREATED = "MSG_MAP_EDITOR_SHAM_PITFALL_CREATED";
    public const string MSG_MAP_EDITOR_SHAM_PITFALL_REMOVED = "MSG_MAP_EDITOR_SHAM_PITFALL_REMOVED";
    public const string MSG_MAP_EDITOR_DEFENCE_OBJ_DRAG_BEGIN = "MSG_MAP_EDITOR_DEFENCE_OBJ_DRAG_BEGIN";
    public const string MSG_MAP_EDITOR_DEFENCE_OBJ_DRAG_END = "MSG_MAP_EDITOR_DEFENCE_OBJ_DRAG_END";
    public const string MSG_MAP_EDITOR_DEFENCE_ITEM_CHOOSE = "MSG_MAP_EDITOR_DEFENCE_ITEM_CHOOSE";
    public const string MSG_MAP_EDITOR_DEFENCE_ITEM_CANCELCHOOSE = "MSG_MAP_EDITOR_DEFENCE_ITEM_CANCELCHOOSE";
    /// <summary>
    /// Filed under the MAP EDITOR heading, but the text has no MAP_EDITOR prefix.
    /// </summary>
    public const string MSG_SOLIDER_SUMMONED = "MSG_SOLIDER_SUMMONED";
    public const string MSG_MAP_ISMOVEING = "MSG_MAP_ISMOVEING";
    public const string MSG_MAP_EDIT_ITEMS = "MSG_MAP_EDIT_ITEMS";


    //DataCenter


    public const string MSG_DATACENTER_NETWORK_MODIFY = "MSG_DATACENTER_NETWORK_MODIFY";
    /// <summary>
    /// The data center entries that follow are distinct change keys, including a separate
    /// VIP-timeout key alongside VIP-changed.
    /// </summary>
    public const string MSG_DATACENTER_XP_CHANGED = "MSG_DATACENTER_XP_CHANGED";
    public const string MSG_DATACENTER_VIP_CHANGED = "MSG_DATACENTER_VIP_CHANGED";
    public const string MSG_DATACENTER_VIP_TIMEOUT = "MSG_DATACENTER_VIP_TIMEOUT";
    public const string MSG_DATACENTER_POWER_CHANGED = "MSG_DATACENTER_POWER_CHANGED";

    /// <summary>
    /// ITEM_CHANGED and ALLITEM_CHANGED are separate keys, so a listener for one does not receive
    /// the other.
    /// </summary>
    public const string MSG_DATACENTER_LEVEL_CHANGED = "MSG_DATACENTER_LEVEL_CHANGED";
    public const string MSG_DATACENTER_ITEM_CHANGED = "MSG_DATACENTER_ITEM_CHANGED";
    public const string MSG_DATACENTER_ALLITEM_CHANGED = "MSG_DATACENTER_ALLITEM_CHANGED";
    public const string MSG_DATACENTER_GAMESTATUS_CHANGED = "MSG_DATACENTER_GAMESTATUS_CHANGED";
    public const string MSG_DATACENTER_INHABITANT_CHANGED = "MSG_DATACENTER_INHABITANT_CHANGED";
    
    //TERRITORY
    public const string MSG_CREATEMAP_INIT_AWAKE = "MSG_CREATEMAP_INIT_AWAKE";
    /// <summary>
    /// The init-awake key above and this showed key are separate strings; nothing here orders them.
    /// </summary>
    public const string MSG_CREATEMAP_SHOWED = "MSG_CREATEMAP_SHOWED";

    //MAP
    public const string MSG_CREATEMAPITEM_REFRESH = "MSG_CREATEMAPITEM_REFRESH";
    public const string MSG_TERRITORY_UNLOCK_EFFECT_FINISHED = "MSG_TERRITORY_UNLOCK_EFFECT_FINISHED";
    //TUTORIAL
    public const string MSG_DISABLE_DIFFICULTY_CLICK = "MSG_DISABLE_DIFFICULTY_CLICK";
    public const string MSG_ENTER_DIFFICULTY_SELECTOR = "MSG_ENTER_DIFFICULTY_SELECTOR";
    public const string MSG_ENTER_ATTACK_MYSELF_STATE = "MSG_ENTER_ATTACK_MYSELF_STATE";
    public const string MSG_SKIP_TUTO = "MSG_SKIP_TUTO";
    public const string MSG_GUIDE_DIALOG_CLICKED = "MSG_GUIDE_DIALOG_CLICKED";
    public const string MSG_GUIDE_BUTTON_CLICKED = "MSG_GUIDE_BUTTON_CLICKED";

    //STATION
    public const string MSG_CIRCLE_OCCUPIED = "MSG_CIRCLE_OCCUPIED";
    /// <summary>
    /// The value ends in FAILD while the identifier ends in FAILED; a literal comparison must use
    /// the value as written.
    /// </summary>
    public const string MSG_CIRCLE_OCCUPIED_FAILED = "MSG_CIRCLE_OCCUPIED_FAILD";




    /// <summary>
    /// Scene change completion is distinct from the scene init and load completion keys at the top
    /// of the class.
    /// </summary>
    public const string MSG_SCENE_CHANGE_COMPLETE = "MSG_SCENE_CHANGE_COMPLETE";

    
    public const string MSG_OPEN_TECTREE_FIRST_ITEM = "MSG_OPEN_TECTREE_FIRST_ITEM";
    public const string MSG_BUILDINGMENU_POPOUT = "MSG_BUILDINGMENU_POPOUT";
    public const string MSG_BUILDINGMENU_TAKEBACK = "MSG_BUILDINGMENU_TAKEBACK";
    public const string MSG_SCORING_POPOUT = "MSG_SCORING_POPOUT";
    public const string MSG_MATCHPLAY_CLICK_ATTACK = "MSG_MATCHPLAY_CLICK_ATTACK";
    public const string MSG_BUILDING_AIRBORN_FINISH = "MSG_BUILDING_AIRBORN_FINISH";
    /// <summary>
    /// The _LATE entry is a separate key from the plain airborne-finish key above, not a suffix
    /// that the other matches.
    /// </summary>
    public const string MSG_BUILDING_AIRBORN_FINISH_LATE = "MSG_BUILDING_AIRBORN_FINISH_LATE";
    public const string MSG_PREVIEW_CAMERA_ZOOM_FINISH = "MSG_PREVIEW_CAMERA_ZOOM_FINISH";
    public const string MSG_TECH_TREE_EXHIBIT_START = "MSG_TECH_TREE_EXHIBIT_START";
    public const string MSG_TECH_TREE_EXHIBIT_END = "MSG_TECH_TREE_EXHIBIT_END";
    public const string MSG_CREATIONMAP_BEFOREINIT = "MSG_CREATIONMAP_BEFOREINIT";
    public const string MSG_BATTLE_THUMBNAIL_TRASITION_DONE = "MSG_BATTLE_THUMBNAIL_TRASITION_DONE";

    /// <summary>
    /// This guide drag-end key differs from the map editor drag-end key and from
    /// MSG_DRAG_DEFENCE_ITEM_END, so the three do not overlap.
    /// </summary>
    public const string MSG_GUIDE_EDITOR_DEFENCE_OBJ_DRAG_END = "MSG_GUIDE_EDITOR_DEFENCE_OBJ_DRAG_END";
    public const string MSG_CREATIONMAP_SWITCH_TO_DEFENCE = "MSG_CREATIONMAP_SWITCH_TO_DEFENCE";

    public const string MSG_ENTER_CREATIONMAP = "MSG_ENTER_CREATIONMAP";

    /// <summary>
    /// Dialog popout and mall defence dialog popout are independent strings despite the shared
    /// POPOUT suffix.
    /// </summary>
    public const string MSG_UIDIALOG_POPOUT = "MSG_UIDIALOG_POPOUT";
    public const string MSG_MALL_DEFENCE_DIALOG_POPOUT = "MSG_MALL_DEFENCE_DIALOG_POPOUT";
    public const string MSG_DRAG_DEFENCE_ITEM = "MSG_DRAG_DEFENCE_ITEM";
    public const string MSG_DRAG_DEFENCE_ITEM_END = "MSG_DRAG_DEFENCE_ITEM_END";
    public const string MSG_LEVEL_UP_VANISHED = "MSG_LEVEL_UP_VANISHED";
    public const string MSG_PREVIEW_START_ATTACK = "MSG_PREVIEW_START_ATTACK";
    //tutorial


    public const string MSG_EXCITE_POINT_PICKED = "MSG_EXCITE_POINT_PICKED";
    //Building Troop
    public const string MSG_BUILDING_UNLOCKED_ANIMATION = "MSG_BUILDING_UNLOCKED_ANIMATION";


    //PVP
    public const string MSG_PVPMATCH_ANIMATION_END = "MSG_PVPMATCH_ANIMATION_END";
    /// <summary>
    /// The PVP match animation-end keys differ only by the SEC and MS parts of their text, and each
    /// is a separate value.
    /// </summary>
    public const string MSG_PVPMATCH_SEC_ANIMATION_END = "MSG_PVPMATCH_SEC_ANIMATION_END";
    public const string MSG_PVPMATCH_MS_ANIMATION_END = "MSG_PVPMATCH_MS_ANIMATION_END";
    public const string MSG_PVPMATCH_MS_GOTOTAB_END = "MSG_PVPMATCH_MS_GOTOTAB_END";
    public const string MSG_PVPSKILL_SELECT_STATUE = "MSG_PVPSKILL_SELECT_STATUE";
    public const string MSG_ENTER_PVE_MATCHSCENE = "MSG_ENTER_PVE_MATCHSCENE";
    public const string MSG_POPULATION_UPGRADE_VISIBLE = "MSG_POPULATION_UPGRADE_VISIBLE";
    //TASK
    public const string MSG_TASK_CONTENT_CHANGED = "MSG_TASK_CONTENT_CHANGED";
    /// <summary>
    /// Task entries are plain keys; the closing-panel entry keeps its CLOST spelling in both
    /// identifier and value, so the two agree.
    /// </summary>
    public const string MSG_TASK_DATAEYE_CENTER = "MSG_TASK_DATAEYE_CENTER";
    public const string MSG_TASK_TOTAL_STATE = "MSG_TASK_TOTAL_STATE";
    public const string MSG_TASK_COMPLETE_TASK = "MSG_TASK_COMPLETE_TASK";
    public const string MSG_TASK_CLOST_PANEL = "MSG_TASK_CLOST_PANEL";

    //ACHIEVEMENT
    public const string MSG_ACHIEVEMENT_UPDATE = "MSG_ACHIEVEMENT_UPDATE";


    //Inhabitant
    public const string MSG_INHABTANT_DATACHANGED = "MSG_INHABTANT_DATACHANGED";
    /// <summary>
    /// The INHABTANT spelling appears in both identifier and value here, while the data center
    /// section above uses INHABITANT, so the two groups have different text.
    /// </summary>
    public const string MSG_INHABTANT_EVENT_INITFINISH = "MSG_INHABTANT_EVENT_INITFINISH";

    //StatisticsAction

    public const string MSG_BATTLE_SUMMON_STATISTICS = "MSG_BATTLE_SUMMON_STATISTICS";	   
    /// <summary>
    /// These statistics entries are ordinary keys; the whitespace after some of them is outside the
    /// string and does not change the value.
    /// </summary>
    public const string MSG_MATCH_BATTLE_BEHAVIOUR = "MSG_MATCH_BATTLE_BEHAVIOUR";	
    public const string MSG_USE_SKILL_STATISTICS = "MSG_USE_SKILL_STATISTICS";	
	public const string MSG_DEFEND_EDITOR_STATISTICS = "MSG_DEFEND_EDITOR_STATISTICS";

	public const string MSG_ENERGY_GET = "MSG_ENERGY_GET";
	public const string MSG_ENERGY_COST = "MSG_ENERGY_COST";
	/// <summary>
	/// Energy get, energy cost and guide step change are each a single key with text matching the
	/// identifier.
	/// </summary>
	public const string MSG_GUIDESTEP_CHANGE = "MSG_GUIDESTEP_CHANGE";

    public const string MSG_POPUP_NEWTIPS_BORN = "MSG_POPUP_NEWTIPS_BORN";
    public const string MSG_GET_STATION_STORAGE = "MSG_GET_STATION_STORAGE";
    public const string MSG_LEVELTIME_START_TICK = "MSG_LEVELTIME_START_TICK";
	public const string MSG_ACTIVITY_CENTER_ONSELECTED = "MSG_ACTIVITY_CENTER_ONSELECTED";
	/// <summary>
	/// The value is MSG_ACTIVITY_UPDATE_UI rather than the identifier's text; a literal comparison
	/// must use that value.
	/// </summary>
	public const string MSG_ACTIVITY_INFO_CHANGED = "MSG_ACTIVITY_UPDATE_UI";

    /// <summary>
    /// The legion keys each keep their own text, so UI update, position, apply-item and chat-send
    /// never share a key.
    /// </summary>
    public const string MSG_LEGION_UPDATE_UI = "MSG_LEGION_UPDATE_UI";
    public const string MSG_LEGION_POSITION_UI = "MSG_LEGION_POSITION_UI";
    public const string MSG_LEGION_APPLYITEM = "MSG_LEGION_APPLYITEM";
    public const string MSG_LEGION_CHAT_SEND = "MSG_LEGION_CHAT_SEND";
    
    //preview
    public const string MSG_BATTLE_UNIT_DATA_COMPLETE = "MSG_BATTLE_UNIT_DATA_COMPLETE";
    /// <summary>
    /// Unit unlocked and soldier unlocked are separate keys, as are unit upgraded and the
    /// skill-unit upgraded and unlocked keys further down.
    /// </summary>
    public const string MSG_BATTLE_UNIT_UNLOCKED = "MSG_BATTLE_UNIT_UNLOCKED";
    public const string MSG_BATTLE_SOLDIER_UNLOCKED = "MSG_BATTLE_SOLDIER_UNLOCKED";
    public const string MSG_BATTLE_UNIT_UPGRADED = "MSG_BATTLE_UNIT_UPGRADED";
    public const string MSG_TOWER_GET_HIT = "MSG_TOWER_GET_HIT";	
    public const string MSG_DEFENCE_SET_VIEW = "MSG_DEFENCE_SET_VIEW";
    public const string MSG_DEFENCE_NEW = "MSG_DEFENCE_NEW";
    public const string MSG_DEFENCE_DESTROY_VIEW = "MSG_DEFENCE_DESTROY_VIEW";

    /// <summary>
    /// GET and GET_DEFAULT are distinct strings, so the default variant is not a suffix that a GET
    /// listener matches.
    /// </summary>
    public const string MSG_DEFENCE_GET = "MSG_DEFENCE_GET";
    public const string MSG_DEFENCE_GET_DEFAULT = "MSG_DEFENCE_GET_DEFAULT";


    public const string MSG_BATTLE_SKILL_DATA_COMPLETE = "MSG_BATTLE_SKILL_DATA_COMPLETE";
    public const string MSG_BATTLE_SKILL_UNIT_UPGRADED = "MSG_BATTLE_SKILL_UNIT_UPGRADED";
    public const string MSG_BATTLE_SKILL_UNIT_UNLOCKED = "MSG_BATTLE_SKILL_UNIT_UNLOCKED";
    /// <summary>
    /// The lowercase l appears in both the identifier and the value, so they agree; an all-capitals
    /// spelling would be a different string under ordinal comparison.
    /// </summary>
    public const string MSG_ClEAR_COMBAT_DEFENSE = "MSG_ClEAR_COMBAT_DEFENSE";

    /// <summary>
    /// Mall count and bottom bar are two independent keys sharing the DEFENCE prefix.
    /// </summary>
    public const string MSG_DEFENCE_MALL_NUM = "MSG_DEFENCE_MALL_NUM";
    public const string MSG_DEFENCE_BOTTOM_BAR = "MSG_DEFENCE_BOTTOM_BAR";

    public const string MSG_PUT_DEFENCE = "MSG_PUT_DEFENCE";

    public const string MSG_VIEW_CREATIONMAP = "MSG_VIEW_CREATIONMAP";
    /// <summary>
    /// The replay key closes the table; a new entry added anywhere must use text that differs from
    /// every existing value, or the two constants would name the same message.
    /// </summary>
    public const string MSG_VIEW_REPLAY = "MSG_VIEW_REPLAY";
}
