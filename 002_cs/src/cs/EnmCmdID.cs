/*
 * Lists the integer command codes exchanged between client and servers as one protobuf-net enum,
 * so a field of this type travels as its number and is read back as the member with that number.
 * Each member ending in _REQ has an odd value, and its matching _RES member is exactly one higher.
 * Members ending in _PUSH, _NOTIFY or _REPLY stand alone with no partner. Codes are grouped into
 * numeric blocks whose leading digits mark a feature area, but the declaration order does not
 * follow numeric order. No two members share a value.
 */
namespace cs
{
	
	/// <summary>
	/// The Name given here is the name protobuf-net uses for this enum in a schema it writes out.
	/// Binary protobuf encodes an enum only as its varint number, so renaming a member leaves
	/// encoded bytes unchanged. Changing a number does change them, and any peer built with the old
	/// numbers would read the message as a different or unknown command. The underlying type is the
	/// default int, and the largest value, 100210, fits easily.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmCmdID")]
	public enum EnmCmdID
	{
		
		/// <summary>
		/// Each ProtoEnum Value here equals the member's own C# value, and new members should keep
		/// that match so the schema number and the number C# code sees stay the same. No member is
		/// 0, so default(EnmCmdID), for example from a field never assigned, names no command,
		/// fails Enum.IsDefined and prints as "0".
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PHP_REQ", Value=1)]
		CS_PHP_REQ = 1,
		
		/// <summary>
		/// Shows the pairing rule at its smallest: the response code is the request code plus one,
		/// 1 + 1 = 2. The same holds for every _REQ/_RES pair below, so a new pair takes a free odd
		/// number and its successor. Codes 1 through 12 are below 128, so each encodes in a single
		/// varint byte.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PHP_RES", Value=2)]
		CS_PHP_RES = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_GAME_SVR_MIN_LOAD_REQ", Value=3)]
		CS_GET_GAME_SVR_MIN_LOAD_REQ = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_GAME_SVR_MIN_LOAD_RES", Value=4)]
		CS_GET_GAME_SVR_MIN_LOAD_RES = 4,
		
		/// <summary>
		/// This heartbeat pair, 5 and 6, is separate from the UDP heartbeat pair 12009 and 12010
		/// declared near the end. The two pairs are distinct commands, and a handler for one does
		/// not receive the other.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_HEARTBEAT_REQ", Value=5)]
		CS_HEARTBEAT_REQ = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_HEARTBEAT_RES", Value=6)]
		CS_HEARTBEAT_RES = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPDATE_SECRET_KEY_REQ", Value=7)]
		CS_UPDATE_SECRET_KEY_REQ = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPDATE_SECRET_KEY_RES", Value=8)]
		CS_UPDATE_SECRET_KEY_RES = 8,
		
		/// <summary>
		/// The odd value 9 has no _RES partner, unlike the odd request codes. Code 10 is used by no
		/// member, and the ping pair resumes the sequence at 11 and 12.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_KICK_OFF_NOTIFY", Value=9)]
		CS_KICK_OFF_NOTIFY = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PING_REQ", Value=11)]
		CS_PING_REQ = 11,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PING_RES", Value=12)]
		CS_PING_RES = 12,
		
		/// <summary>
		/// 10005 and 10006 are the only members in the 100xx range. Values from 128 to 16383, such
		/// as these, take two varint bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_TEST_HELLO_REQ", Value=10005)]
		CS_TEST_HELLO_REQ = 10005,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_TEST_HELLO_RES", Value=10006)]
		CS_TEST_HELLO_RES = 10006,
		
		/// <summary>
		/// The login-related block runs 10101 to 10108 with no gaps: four request/response pairs in
		/// a row.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_LOGIN_REQ", Value=10101)]
		CS_LOGIN_REQ = 10101,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_LOGIN_RES", Value=10102)]
		CS_LOGIN_RES = 10102,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_FINALIZE_ACCOUNT_REQ", Value=10103)]
		CS_FINALIZE_ACCOUNT_REQ = 10103,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_FINALIZE_ACCOUNT_RES", Value=10104)]
		CS_FINALIZE_ACCOUNT_RES = 10104,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_RELOGIN_REQ", Value=10105)]
		CS_RELOGIN_REQ = 10105,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_RELOGIN_RES", Value=10106)]
		CS_RELOGIN_RES = 10106,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REEDEM_CODE_REQ", Value=10107)]
		CS_REEDEM_CODE_REQ = 10107,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REEDEM_CODE_RES", Value=10108)]
		CS_REEDEM_CODE_RES = 10108,
		
		/// <summary>
		/// Base info and get/set data take 10201 to 10206, three consecutive pairs.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BASEINFO_REQ", Value=10201)]
		CS_GET_BASEINFO_REQ = 10201,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BASEINFO_RES", Value=10202)]
		CS_GET_BASEINFO_RES = 10202,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SETDATA_REQ", Value=10203)]
		CS_SETDATA_REQ = 10203,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SETDATA_RES", Value=10204)]
		CS_SETDATA_RES = 10204,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GETDATA_REQ", Value=10205)]
		CS_GETDATA_REQ = 10205,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GETDATA_RES", Value=10206)]
		CS_GETDATA_RES = 10206,
		
		/// <summary>
		/// The two push codes declared with the 102xx block are six-digit values, 100210 and
		/// 100211. Numerically they sit above every other member, not inside 10201 to 10206. Being
		/// above 16383, each needs three varint bytes. As pushes they have no response partner.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BASEINFO_PUSH", Value=100210)]
		CS_BASEINFO_PUSH = 100210,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_STATUS_PUSH", Value=100211)]
		CS_STATUS_PUSH = 100211,
		
		/// <summary>
		/// Rank lists take 10301 to 10304, two pairs.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_MY_RANK_LIST_REQ", Value=10301)]
		CS_PULL_MY_RANK_LIST_REQ = 10301,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_MY_RANK_LIST_RES", Value=10302)]
		CS_PULL_MY_RANK_LIST_RES = 10302,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_TOP_RANK_LIST_REQ", Value=10303)]
		CS_PULL_TOP_RANK_LIST_REQ = 10303,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_TOP_RANK_LIST_RES", Value=10304)]
		CS_PULL_TOP_RANK_LIST_RES = 10304,
		
		/// <summary>
		/// Building commands fill 10401 to 10412 with six contiguous pairs. The next free pair in
		/// this block would be 10413 and 10414.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BUILDINGS_INFO_REQ", Value=10401)]
		CS_GET_BUILDINGS_INFO_REQ = 10401,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BUILDINGS_INFO_RES", Value=10402)]
		CS_GET_BUILDINGS_INFO_RES = 10402,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_COLLECT_REQ", Value=10403)]
		CS_COLLECT_REQ = 10403,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_COLLECT_RES", Value=10404)]
		CS_COLLECT_RES = 10404,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BUILDING_STATUS_REQ", Value=10405)]
		CS_GET_BUILDING_STATUS_REQ = 10405,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BUILDING_STATUS_RES", Value=10406)]
		CS_GET_BUILDING_STATUS_RES = 10406,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUILDING_UPGRADE_REQ", Value=10407)]
		CS_BUILDING_UPGRADE_REQ = 10407,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUILDING_UPGRADE_RES", Value=10408)]
		CS_BUILDING_UPGRADE_RES = 10408,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUILDING_BOOST_REQ", Value=10409)]
		CS_BUILDING_BOOST_REQ = 10409,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUILDING_BOOST_RES", Value=10410)]
		CS_BUILDING_BOOST_RES = 10410,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUILDING_UPGRADE_DMD_REQ", Value=10411)]
		CS_BUILDING_UPGRADE_DMD_REQ = 10411,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUILDING_UPGRADE_DMD_RES", Value=10412)]
		CS_BUILDING_UPGRADE_DMD_RES = 10412,
		
		/// <summary>
		/// The tech tree, battle unit, area and defence-info commands fill 10501 to 10530 with
		/// fifteen contiguous pairs. The odd request codes run 10501, 10503 and so on up to 10529.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_TECHTREE_INFO_REQ", Value=10501)]
		CS_GET_TECHTREE_INFO_REQ = 10501,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_TECHTREE_INFO_RES", Value=10502)]
		CS_GET_TECHTREE_INFO_RES = 10502,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REFRESH_TECH_INFO_REQ", Value=10503)]
		CS_REFRESH_TECH_INFO_REQ = 10503,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REFRESH_TECH_INFO_RES", Value=10504)]
		CS_REFRESH_TECH_INFO_RES = 10504,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPGRADE_TECH_REQ", Value=10505)]
		CS_UPGRADE_TECH_REQ = 10505,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPGRADE_TECH_RES", Value=10506)]
		CS_UPGRADE_TECH_RES = 10506,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_RAPID_UPGRADE_TECH_REQ", Value=10507)]
		CS_RAPID_UPGRADE_TECH_REQ = 10507,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_RAPID_UPGRADE_TECH_RES", Value=10508)]
		CS_RAPID_UPGRADE_TECH_RES = 10508,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BATTLE_UNIT_INFO_REQ", Value=10509)]
		CS_GET_BATTLE_UNIT_INFO_REQ = 10509,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BATTLE_UNIT_INFO_RES", Value=10510)]
		CS_GET_BATTLE_UNIT_INFO_RES = 10510,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_BATTLE_UNIT_REQ", Value=10511)]
		CS_UNLOCK_BATTLE_UNIT_REQ = 10511,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_BATTLE_UNIT_RES", Value=10512)]
		CS_UNLOCK_BATTLE_UNIT_RES = 10512,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPGRADE_BATTLE_UNIT_REQ", Value=10513)]
		CS_UPGRADE_BATTLE_UNIT_REQ = 10513,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPGRADE_BATTLE_UNIT_RES", Value=10514)]
		CS_UPGRADE_BATTLE_UNIT_RES = 10514,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_CREATION_AREA_INFO_REQ", Value=10515)]
		CS_GET_CREATION_AREA_INFO_REQ = 10515,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_CREATION_AREA_INFO_RES", Value=10516)]
		CS_GET_CREATION_AREA_INFO_RES = 10516,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_DEFENCE_INFO_REQ", Value=10517)]
		CS_GET_DEFENCE_INFO_REQ = 10517,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_DEFENCE_INFO_RES", Value=10518)]
		CS_GET_DEFENCE_INFO_RES = 10518,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_AREA_DIFFCULTY_REQ", Value=10519)]
		CS_UNLOCK_AREA_DIFFCULTY_REQ = 10519,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_AREA_DIFFCULTY_RES", Value=10520)]
		CS_UNLOCK_AREA_DIFFCULTY_RES = 10520,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_AREA_AI_REQ", Value=10521)]
		CS_UNLOCK_AREA_AI_REQ = 10521,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_AREA_AI_RES", Value=10522)]
		CS_UNLOCK_AREA_AI_RES = 10522,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CHANGE_AREA_REQ", Value=10523)]
		CS_CHANGE_AREA_REQ = 10523,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CHANGE_AREA_RES", Value=10524)]
		CS_CHANGE_AREA_RES = 10524,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_SINGLE_AREA_INFO_REQ", Value=10525)]
		CS_GET_SINGLE_AREA_INFO_REQ = 10525,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_SINGLE_AREA_INFO_RES", Value=10526)]
		CS_GET_SINGLE_AREA_INFO_RES = 10526,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_DEFENCE_UNIT_INFO_REQ", Value=10527)]
		CS_GET_DEFENCE_UNIT_INFO_REQ = 10527,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_DEFENCE_UNIT_INFO_RES", Value=10528)]
		CS_GET_DEFENCE_UNIT_INFO_RES = 10528,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_ALL_DIFFCULTY_REQ", Value=10529)]
		CS_UNLOCK_ALL_DIFFCULTY_REQ = 10529,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UNLOCK_ALL_DIFFCULTY_RES", Value=10530)]
		CS_UNLOCK_ALL_DIFFCULTY_RES = 10530,
		
		/// <summary>
		/// The defence layout and battle block spans 10601 to 10622 with no gaps. Two pairs from
		/// the 19xxx range are declared in the middle of it. C# gives each member its explicit
		/// value, so a member's position in the list does not affect its number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_DEFENCE_LAYOUT_REQ", Value=10601)]
		CS_GET_DEFENCE_LAYOUT_REQ = 10601,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_DEFENCE_LAYOUT_RES", Value=10602)]
		CS_GET_DEFENCE_LAYOUT_RES = 10602,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SET_DEFENCE_LAYOUT_REQ", Value=10603)]
		CS_SET_DEFENCE_LAYOUT_REQ = 10603,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SET_DEFENCE_LAYOUT_RES", Value=10604)]
		CS_SET_DEFENCE_LAYOUT_RES = 10604,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_START_ATTACK_REQ", Value=10605)]
		CS_START_ATTACK_REQ = 10605,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_START_ATTACK_RES", Value=10606)]
		CS_START_ATTACK_RES = 10606,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_AWARD_REQ", Value=10607)]
		CS_BATTLE_AWARD_REQ = 10607,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_AWARD_RES", Value=10608)]
		CS_BATTLE_AWARD_RES = 10608,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PLAYER_DEFENCE_LAYOUT_REQ", Value=10609)]
		CS_PLAYER_DEFENCE_LAYOUT_REQ = 10609,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PLAYER_DEFENCE_LAYOUT_RES", Value=10610)]
		CS_PLAYER_DEFENCE_LAYOUT_RES = 10610,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_REPORT_REQ", Value=10611)]
		CS_BATTLE_REPORT_REQ = 10611,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_REPORT_RES", Value=10612)]
		CS_BATTLE_REPORT_RES = 10612,
		
		/// <summary>
		/// 19011 and 19012 belong numerically with the 19001 to 19006 and 19009 to 19010 codes,
		/// even though they are declared among the 106xx battle codes. Values of 16384 and above
		/// take three varint bytes.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_INFO_UPDATE_REQ", Value=19011)]
		CS_INFO_UPDATE_REQ = 19011,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_INFO_UPDATE_RES", Value=19012)]
		CS_INFO_UPDATE_RES = 19012,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_DATA_REPORT_REQ", Value=10613)]
		CS_BATTLE_DATA_REPORT_REQ = 10613,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_DATA_REPORT_RES", Value=10614)]
		CS_BATTLE_DATA_REPORT_RES = 10614,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PREVIEW_PLAYER_REQ", Value=10615)]
		CS_PREVIEW_PLAYER_REQ = 10615,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PREVIEW_PLAYER_RES", Value=10616)]
		CS_PREVIEW_PLAYER_RES = 10616,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_REVENGE_REQ", Value=10617)]
		CS_BATTLE_REVENGE_REQ = 10617,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_REVENGE_RES", Value=10618)]
		CS_BATTLE_REVENGE_RES = 10618,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_CHECK_DOWNLOAD_REQ", Value=19009)]
		CS_BATTLE_CHECK_DOWNLOAD_REQ = 19009,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BATTLE_CHECK_DOWNLOAD_RES", Value=19010)]
		CS_BATTLE_CHECK_DOWNLOAD_RES = 19010,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_BATTLE_PREVIEW_INFO_REQ", Value=10619)]
		CS_PULL_BATTLE_PREVIEW_INFO_REQ = 10619,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_BATTLE_PREVIEW_INFO_RES", Value=10620)]
		CS_PULL_BATTLE_PREVIEW_INFO_RES = 10620,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_START_LAND_REQ", Value=10621)]
		CS_START_LAND_REQ = 10621,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_START_LAND_RES", Value=10622)]
		CS_START_LAND_RES = 10622,
		
		/// <summary>
		/// PUSH_ACHIEVEMENT and PUSH_QUESTDATA follow the _REQ/_RES pairing, odd then even. The
		/// word in their names does not make them standalone like the members ending in _PUSH.
		/// Achievements and quests fill 10701 to 10712 contiguously.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PUSH_ACHIEVEMENT_REQ", Value=10701)]
		CS_PUSH_ACHIEVEMENT_REQ = 10701,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PUSH_ACHIEVEMENT_RES", Value=10702)]
		CS_PUSH_ACHIEVEMENT_RES = 10702,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_COMPLETET_ACHIEVEMENT_REQ", Value=10703)]
		CS_COMPLETET_ACHIEVEMENT_REQ = 10703,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_COMPLETET_ACHIEVEMENT_RES", Value=10704)]
		CS_COMPLETET_ACHIEVEMENT_RES = 10704,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QUESTLIST_REQ", Value=10705)]
		CS_GET_QUESTLIST_REQ = 10705,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QUESTLIST_RES", Value=10706)]
		CS_GET_QUESTLIST_RES = 10706,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PUSH_QUESTDATA_REQ", Value=10707)]
		CS_PUSH_QUESTDATA_REQ = 10707,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PUSH_QUESTDATA_RES", Value=10708)]
		CS_PUSH_QUESTDATA_RES = 10708,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QUESTREWARD_REQ", Value=10709)]
		CS_GET_QUESTREWARD_REQ = 10709,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QUESTREWARD_RES", Value=10710)]
		CS_GET_QUESTREWARD_RES = 10710,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_ACHIEVEMENT_LIST_REQ", Value=10711)]
		CS_GET_ACHIEVEMENT_LIST_REQ = 10711,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_ACHIEVEMENT_LIST_RES", Value=10712)]
		CS_GET_ACHIEVEMENT_LIST_RES = 10712,
		
		/// <summary>
		/// The PvP skill pairs use 10851 to 10854, in the upper half of the 108xx range.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_PVP_SKILL_INFO_REQ", Value=10851)]
		CS_GET_PVP_SKILL_INFO_REQ = 10851,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_PVP_SKILL_INFO_RES", Value=10852)]
		CS_GET_PVP_SKILL_INFO_RES = 10852,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPGRADE_PVP_SKILL_REQ", Value=10853)]
		CS_UPGRADE_PVP_SKILL_REQ = 10853,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UPGRADE_PVP_SKILL_RES", Value=10854)]
		CS_UPGRADE_PVP_SKILL_RES = 10854,
		
		/// <summary>
		/// The alliance codes cover every number from 10900 to 10923 exactly once, 24 values in
		/// all. Three pushes take 10900 to 10902, ten pairs take 10903 to 10922, and the kick push
		/// declared next takes 10923. The next free code in this range is therefore 10924. The
		/// pushes break the odd/even rule: 10900 is even and 10901 is odd.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_UPDATE_PUSH", Value=10900)]
		CS_ALLIANCE_UPDATE_PUSH = 10900,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_APPLY_PUSH", Value=10901)]
		CS_ALLIANCE_APPLY_PUSH = 10901,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_HANDLE_PUSH", Value=10902)]
		CS_ALLIANCE_HANDLE_PUSH = 10902,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_KICK_PUSH", Value=10923)]
		CS_ALLIANCE_KICK_PUSH = 10923,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_CREATE_REQ", Value=10903)]
		CS_ALLIANCE_CREATE_REQ = 10903,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_CREATE_RES", Value=10904)]
		CS_ALLIANCE_CREATE_RES = 10904,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_SEARCH_BY_NAME_REQ", Value=10905)]
		CS_ALLIANCE_SEARCH_BY_NAME_REQ = 10905,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_SEARCH_BY_NAME_RES", Value=10906)]
		CS_ALLIANCE_SEARCH_BY_NAME_RES = 10906,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_JOIN_REQ", Value=10907)]
		CS_ALLIANCE_JOIN_REQ = 10907,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_JOIN_RES", Value=10908)]
		CS_ALLIANCE_JOIN_RES = 10908,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_QUIT_REQ", Value=10909)]
		CS_ALLIANCE_QUIT_REQ = 10909,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_QUIT_RES", Value=10910)]
		CS_ALLIANCE_QUIT_RES = 10910,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_KICK_REQ", Value=10911)]
		CS_ALLIANCE_KICK_REQ = 10911,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_KICK_RES", Value=10912)]
		CS_ALLIANCE_KICK_RES = 10912,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_CHG_MEMBER_REQ", Value=10913)]
		CS_ALLIANCE_CHG_MEMBER_REQ = 10913,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_CHG_MEMBER_RES", Value=10914)]
		CS_ALLIANCE_CHG_MEMBER_RES = 10914,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_RECOMMEND_REQ", Value=10915)]
		CS_ALLIANCE_RECOMMEND_REQ = 10915,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_RECOMMEND_RES", Value=10916)]
		CS_ALLIANCE_RECOMMEND_RES = 10916,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_INFO_REQ", Value=10917)]
		CS_ALLIANCE_INFO_REQ = 10917,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_INFO_RES", Value=10918)]
		CS_ALLIANCE_INFO_RES = 10918,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_HANDLE_APPLY_REQ", Value=10919)]
		CS_ALLIANCE_HANDLE_APPLY_REQ = 10919,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_HANDLE_APPLY_RES", Value=10920)]
		CS_ALLIANCE_HANDLE_APPLY_RES = 10920,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_CHG_INFO_REQ", Value=10921)]
		CS_ALLIANCE_CHG_INFO_REQ = 10921,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ALLIANCE_CHG_INFO_RES", Value=10922)]
		CS_ALLIANCE_CHG_INFO_RES = 10922,
		
		/// <summary>
		/// Shop purchases take 11101 to 11104. The PvP shop pair 11107 and 11108 is declared after
		/// the 112xx pair, and no member uses 11105 or 11106.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SHOP_BUY_REQ", Value=11101)]
		CS_SHOP_BUY_REQ = 11101,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SHOP_BUY_RES", Value=11102)]
		CS_SHOP_BUY_RES = 11102,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BUY_DENFENCE_REQ", Value=11103)]
		CS_GET_BUY_DENFENCE_REQ = 11103,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_BUY_DENFENCE_RES", Value=11104)]
		CS_GET_BUY_DENFENCE_RES = 11104,
		
		/// <summary>
		/// 11201 and 11202 are the only members in the 112xx range.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SET_DEFENCE_INFO_REQ", Value=11201)]
		CS_SET_DEFENCE_INFO_REQ = 11201,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SET_DEFENCE_INFO_RES", Value=11202)]
		CS_SET_DEFENCE_INFO_RES = 11202,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SHOPPVP_BUY_REQ", Value=11107)]
		CS_SHOPPVP_BUY_REQ = 11107,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SHOPPVP_BUY_RES", Value=11108)]
		CS_SHOPPVP_BUY_RES = 11108,
		
		/// <summary>
		/// Guidance and target-matching commands fill 20101 to 20108, four contiguous pairs.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GUIDANCEMATCHTARGET_REQ", Value=20101)]
		CS_GUIDANCEMATCHTARGET_REQ = 20101,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GUIDANCEMATCHTARGET_RES", Value=20102)]
		CS_GUIDANCEMATCHTARGET_RES = 20102,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_MATCHTARGET_REQ", Value=20103)]
		CS_MATCHTARGET_REQ = 20103,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_MATCHTARGET_RES", Value=20104)]
		CS_MATCHTARGET_RES = 20104,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SET_GUIDANCEID_REQ", Value=20105)]
		CS_SET_GUIDANCEID_REQ = 20105,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_SET_GUIDANCEID_RES", Value=20106)]
		CS_SET_GUIDANCEID_RES = 20106,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_GUIDANCEID_REQ", Value=20107)]
		CS_GET_GUIDANCEID_REQ = 20107,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_GUIDANCEID_RES", Value=20108)]
		CS_GET_GUIDANCEID_RES = 20108,
		
		/// <summary>
		/// The two chat pushes take 20301 and 20302. That is why the chat request/response pairs
		/// start at 20303 and still keep odd requests.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CHAT_STATUS_PUSH", Value=20301)]
		CS_CHAT_STATUS_PUSH = 20301,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_MSG_PUSH", Value=20302)]
		CS_MSG_PUSH = 20302,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CHAT_REQ", Value=20303)]
		CS_CHAT_REQ = 20303,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CHAT_RES", Value=20304)]
		CS_CHAT_RES = 20304,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_CHAT_REQ", Value=20305)]
		CS_PULL_CHAT_REQ = 20305,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_CHAT_RES", Value=20306)]
		CS_PULL_CHAT_RES = 20306,
		
		/// <summary>
		/// Inhabitant events and missions fill 20401 to 20408, four pairs.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_INHABITANT_EVENT_LIST_REQ", Value=20401)]
		CS_GET_INHABITANT_EVENT_LIST_REQ = 20401,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_INHABITANT_EVENT_LIST_RES", Value=20402)]
		CS_GET_INHABITANT_EVENT_LIST_RES = 20402,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ACTIVE_EVENT_REQ", Value=20403)]
		CS_ACTIVE_EVENT_REQ = 20403,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ACTIVE_EVENT_RES", Value=20404)]
		CS_ACTIVE_EVENT_RES = 20404,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_INHABITANT_MISSION_AWARD_REQ", Value=20405)]
		CS_INHABITANT_MISSION_AWARD_REQ = 20405,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_INHABITANT_MISSION_AWARD_RES", Value=20406)]
		CS_INHABITANT_MISSION_AWARD_RES = 20406,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CHANGE_TO_MISSION_REQ", Value=20407)]
		CS_CHANGE_TO_MISSION_REQ = 20407,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CHANGE_TO_MISSION_RES", Value=20408)]
		CS_CHANGE_TO_MISSION_RES = 20408,
		
		/// <summary>
		/// This pair, 20499 and 20500, is a different command from CS_GET_QA_INFO_REQ and RES at
		/// 19001 and 19002 further down. The two names differ only by an underscore, so check the
		/// number before using either one. The request still takes an odd value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QAINFO_REQ", Value=20499)]
		CS_GET_QAINFO_REQ = 20499,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QAINFO_RES", Value=20500)]
		CS_GET_QAINFO_RES = 20500,
		
		/// <summary>
		/// PvP matching and fighting pairs run contiguously from 20601 to 20616. Codes 20617 and
		/// 20618 are used by no member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_MATCH_PVP_REQ", Value=20601)]
		CS_MATCH_PVP_REQ = 20601,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_MATCH_PVP_RES", Value=20602)]
		CS_MATCH_PVP_RES = 20602,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_START_PVP_FIGHT_REQ", Value=20603)]
		CS_START_PVP_FIGHT_REQ = 20603,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_START_PVP_FIGHT_RES", Value=20604)]
		CS_START_PVP_FIGHT_RES = 20604,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_READY_PVP_REQ", Value=20605)]
		CS_READY_PVP_REQ = 20605,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_READY_PVP_RES", Value=20606)]
		CS_READY_PVP_RES = 20606,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_QUERY_PVP_STATUS_REQ", Value=20607)]
		CS_QUERY_PVP_STATUS_REQ = 20607,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_QUERY_PVP_STATUS_RES", Value=20608)]
		CS_QUERY_PVP_STATUS_RES = 20608,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CMD_PVP_REQ", Value=20609)]
		CS_CMD_PVP_REQ = 20609,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CMD_PVP_RES", Value=20610)]
		CS_CMD_PVP_RES = 20610,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PVP_END_REQ", Value=20611)]
		CS_PVP_END_REQ = 20611,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PVP_END_RES", Value=20612)]
		CS_PVP_END_RES = 20612,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_FRAME_REQ", Value=20613)]
		CS_GET_FRAME_REQ = 20613,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_FRAME_RES", Value=20614)]
		CS_GET_FRAME_RES = 20614,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CANCEL_MATCH_REQ", Value=20615)]
		CS_CANCEL_MATCH_REQ = 20615,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CANCEL_MATCH_RES", Value=20616)]
		CS_CANCEL_MATCH_RES = 20616,
		
		/// <summary>
		/// Four standalone members take 20619 to 20622 and carry no response partners. Code 20622
		/// is even and has no request. Codes 20623 and 20624 are left unused before the next pairs.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_LSFRAME_PUSH", Value=20619)]
		CS_LSFRAME_PUSH = 20619,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_MATCH_PVP_PUSH", Value=20620)]
		CS_MATCH_PVP_PUSH = 20620,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_READY_PVP_PUSH", Value=20621)]
		CS_READY_PVP_PUSH = 20621,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_NOTIFY_CLIENT_REPLY", Value=20622)]
		CS_NOTIFY_CLIENT_REPLY = 20622,
		
		/// <summary>
		/// PvP data, ranking lists, load progress, battle info and download-address pairs run
		/// contiguously from 20625 to 20638, seven pairs.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PVP_GET_PLAYER_DATA_REQ", Value=20625)]
		CS_PVP_GET_PLAYER_DATA_REQ = 20625,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PVP_GET_PLAYER_DATA_RES", Value=20626)]
		CS_PVP_GET_PLAYER_DATA_RES = 20626,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_PVP_POINTS_LIST_REQ", Value=20627)]
		CS_PULL_PVP_POINTS_LIST_REQ = 20627,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_PVP_POINTS_LIST_RES", Value=20628)]
		CS_PULL_PVP_POINTS_LIST_RES = 20628,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_WIN_PERCENT_LIST_REQ", Value=20629)]
		CS_PULL_WIN_PERCENT_LIST_REQ = 20629,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_WIN_PERCENT_LIST_RES", Value=20630)]
		CS_PULL_WIN_PERCENT_LIST_RES = 20630,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_WIN_STREAK_LIST_REQ", Value=20631)]
		CS_PULL_WIN_STREAK_LIST_REQ = 20631,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_PULL_WIN_STREAK_LIST_RES", Value=20632)]
		CS_PULL_WIN_STREAK_LIST_RES = 20632,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_TO_PLAYER_LOAD_PROC_REQ", Value=20633)]
		CS_GET_TO_PLAYER_LOAD_PROC_REQ = 20633,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_TO_PLAYER_LOAD_PROC_RES", Value=20634)]
		CS_GET_TO_PLAYER_LOAD_PROC_RES = 20634,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_PVP_BATTLE_INFO_REQ", Value=20635)]
		CS_GET_PVP_BATTLE_INFO_REQ = 20635,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_PVP_BATTLE_INFO_RES", Value=20636)]
		CS_GET_PVP_BATTLE_INFO_RES = 20636,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_PVP_DOWN_ADDR_REQ", Value=20637)]
		CS_GET_PVP_DOWN_ADDR_REQ = 20637,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_PVP_DOWN_ADDR_RES", Value=20638)]
		CS_GET_PVP_DOWN_ADDR_RES = 20638,
		
		/// <summary>
		/// The frame hash and PvP info reports sit at 20689 to 20692, apart from the rest of the
		/// 206xx block, with 20639 to 20688 used by no member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REPORT_FRAME_HASH_REQ", Value=20689)]
		CS_REPORT_FRAME_HASH_REQ = 20689,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REPORT_FRAME_HASH_RES", Value=20690)]
		CS_REPORT_FRAME_HASH_RES = 20690,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REPORT_PVP_INFO_REQ", Value=20691)]
		CS_REPORT_PVP_INFO_REQ = 20691,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_REPORT_PVP_INFO_RES", Value=20692)]
		CS_REPORT_PVP_INFO_RES = 20692,
		
		/// <summary>
		/// Power info and purchase take 20701 to 20704.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_POWER_INFO_REQ", Value=20701)]
		CS_GET_POWER_INFO_REQ = 20701,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_POWER_INFO_RES", Value=20702)]
		CS_GET_POWER_INFO_RES = 20702,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUY_POWER_REQ", Value=20703)]
		CS_BUY_POWER_REQ = 20703,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUY_POWER_RES", Value=20704)]
		CS_BUY_POWER_RES = 20704,
		
		/// <summary>
		/// From here through SP_SAVE_PVP_BATTLE_RES, members have no CS_ prefix in either the C#
		/// name or the ProtoEnum Name. They still follow the pairing rule: 30001 to 30008 as four
		/// pairs, each needing three varint bytes.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"GET_ROBOT_INFO_REQ", Value=30001)]
		GET_ROBOT_INFO_REQ = 30001,
		
		[global::ProtoBuf.ProtoEnum(Name=@"GET_ROBOT_INFO_RES", Value=30002)]
		GET_ROBOT_INFO_RES = 30002,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SET_ROBOT_INFO_REQ", Value=30003)]
		SET_ROBOT_INFO_REQ = 30003,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SET_ROBOT_INFO_RES", Value=30004)]
		SET_ROBOT_INFO_RES = 30004,
		
		[global::ProtoBuf.ProtoEnum(Name=@"GEN_ROBOT_REQ", Value=30005)]
		GEN_ROBOT_REQ = 30005,
		
		[global::ProtoBuf.ProtoEnum(Name=@"GEN_ROBOT_RES", Value=30006)]
		GEN_ROBOT_RES = 30006,
		
		[global::ProtoBuf.ProtoEnum(Name=@"GM_DEBUG_REQ", Value=30007)]
		GM_DEBUG_REQ = 30007,
		
		[global::ProtoBuf.ProtoEnum(Name=@"GM_DEBUG_RES", Value=30008)]
		GM_DEBUG_RES = 30008,
		
		/// <summary>
		/// The SP_ members fill 30309 to 30314, three pairs with odd requests, far from the 300xx
		/// codes above them.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"SP_LOGOUT_PHP_REQ", Value=30309)]
		SP_LOGOUT_PHP_REQ = 30309,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SP_LOGOUT_PHP_RES", Value=30310)]
		SP_LOGOUT_PHP_RES = 30310,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SP_ONLINE_NOTIFY_REQ", Value=30311)]
		SP_ONLINE_NOTIFY_REQ = 30311,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SP_ONLINE_NOTIFY_RES", Value=30312)]
		SP_ONLINE_NOTIFY_RES = 30312,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SP_SAVE_PVP_BATTLE_REQ", Value=30313)]
		SP_SAVE_PVP_BATTLE_REQ = 30313,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SP_SAVE_PVP_BATTLE_RES", Value=30314)]
		SP_SAVE_PVP_BATTLE_RES = 30314,
		
		/// <summary>
		/// Together with 19009 to 19012 declared earlier, this block uses 19001 to 19006. That
		/// leaves 19007 and 19008 as the only unused numbers between 19001 and 19012.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QA_INFO_REQ", Value=19001)]
		CS_GET_QA_INFO_REQ = 19001,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_QA_INFO_RES", Value=19002)]
		CS_GET_QA_INFO_RES = 19002,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_ACTIVITY_INFO_REQ", Value=19003)]
		CS_GET_ACTIVITY_INFO_REQ = 19003,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_ACTIVITY_INFO_RES", Value=19004)]
		CS_GET_ACTIVITY_INFO_RES = 19004,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_ACTIVITY_AWARD_REQ", Value=19005)]
		CS_GET_ACTIVITY_AWARD_REQ = 19005,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_ACTIVITY_AWARD_RES", Value=19006)]
		CS_GET_ACTIVITY_AWARD_RES = 19006,
		
		/// <summary>
		/// VIP info, awards and gift bags take 20001 to 20006, three pairs directly below the 201xx
		/// guidance block.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_VIP_INFO_REQ", Value=20001)]
		CS_GET_VIP_INFO_REQ = 20001,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_VIP_INFO_RES", Value=20002)]
		CS_GET_VIP_INFO_RES = 20002,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_VIP_AWARD_REQ", Value=20003)]
		CS_GET_VIP_AWARD_REQ = 20003,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_VIP_AWARD_RES", Value=20004)]
		CS_GET_VIP_AWARD_RES = 20004,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUY_VIP_GIFT_BAG_REQ", Value=20005)]
		CS_BUY_VIP_GIFT_BAG_REQ = 20005,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_BUY_VIP_GIFT_BAG_RES", Value=20006)]
		CS_BUY_VIP_GIFT_BAG_RES = 20006,
		
		/// <summary>
		/// The UDP and KCP session commands fill 12001 to 12012 with six contiguous pairs. Although
		/// declared last, these codes are numerically lower than most of the blocks above. The
		/// final member has no trailing comma, so one must be added before appending another
		/// member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_UDP_INFO_REQ", Value=12001)]
		CS_GET_UDP_INFO_REQ = 12001,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_GET_UDP_INFO_RES", Value=12002)]
		CS_GET_UDP_INFO_RES = 12002,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CREATE_KCP_REQ", Value=12003)]
		CS_CREATE_KCP_REQ = 12003,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_CREATE_KCP_RES", Value=12004)]
		CS_CREATE_KCP_RES = 12004,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_LOGIN_UDP_REQ", Value=12005)]
		CS_LOGIN_UDP_REQ = 12005,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_LOGIN_UDP_RES", Value=12006)]
		CS_LOGIN_UDP_RES = 12006,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_RELOGIN_UDP_REQ", Value=12007)]
		CS_RELOGIN_UDP_REQ = 12007,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_RELOGIN_UDP_RES", Value=12008)]
		CS_RELOGIN_UDP_RES = 12008,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UDP_HEARTBEAT_REQ", Value=12009)]
		CS_UDP_HEARTBEAT_REQ = 12009,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_UDP_HEARTBEAT_RES", Value=12010)]
		CS_UDP_HEARTBEAT_RES = 12010,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_LOGOUT_UDP_REQ", Value=12011)]
		CS_LOGOUT_UDP_REQ = 12011,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CS_LOGOUT_UDP_RES", Value=12012)]
		CS_LOGOUT_UDP_RES = 12012
	}
	
}
