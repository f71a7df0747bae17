/*
 * Declares the cs namespace's enumerations as protobuf-net contracts. Each named member is written
 * to the wire as the integer in its ProtoEnum Value and is matched by that number when read back.
 * The types hold no state and no methods, and the serializer converts between member and number
 * wherever a message field uses one of them. They cover payload compression and encryption
 * choices, unit and building kinds, currencies, reward item categories and battle commands, plus
 * PVP team, size, status and result codes and robot opponent kinds. The Name strings keep the
 * schema identifiers, so a C# member can be renamed freely, but changing a Value breaks
 * compatibility with peers that use the old numbering.
 */
namespace cs {
	/// <summary>
	/// Zero leaves the payload as it is and 1 selects zlib. Because NONE is the zero member, a
	/// field of this type that was never set reads as NONE.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmCompressType")]
	public enum EnmCompressType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_COMPRESS_TYPE_NONE", Value=0)]
		ENM_COMPRESS_TYPE_NONE = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_COMPRESS_TYPE_ZLIB", Value=1)]
		ENM_COMPRESS_TYPE_ZLIB = 1
	}
	/// <summary>
	/// Members are listed out of numeric order, so a kind is identified only by its Value, never by
	/// its position. A new member must take a number that no existing member uses. The ranges
	/// already occupied are 101, 201 to 207, 251 to 268, 301 to 326, 350 to 359, 401, 502 to 504,
	/// 601 and 701 to 723.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmCorpsType")]
	public enum EnmCorpsType
	{
		/// <summary>
		/// This is the only zero member, so an unset corps field reads as NONE.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
		NONE = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"SOLDIER", Value=101)]
		SOLDIER = 101,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_CIRCLE_DEFENCE", Value=202)]
		MERCENARY_CIRCLE_DEFENCE = 202,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_BOMB", Value=206)]
		MERCENARY_BOMB = 206,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_ENGINEER", Value=207)]
		MERCENARY_ENGINEER = 207,
		/// <summary>
		/// These three names match SOLDIER (101), MERCENARY_CIRCLE_DEFENCE (202) and MERCENARY_BOMB
		/// (206), but the gaps are 401, 301 and 298. No single offset maps one set to the other.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"Old_SOLDIER", Value=502)]
		Old_SOLDIER = 502,
		[global::ProtoBuf.ProtoEnum(Name=@"Old_MERCENARY_CIRCLE_DEFENCE", Value=503)]
		Old_MERCENARY_CIRCLE_DEFENCE = 503,
		[global::ProtoBuf.ProtoEnum(Name=@"Old_MERCENARY_BOMB", Value=504)]
		Old_MERCENARY_BOMB = 504,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_SNIPER_TARGET", Value=203)]
		MERCENARY_SNIPER_TARGET = 203,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_SHIELD", Value=204)]
		MERCENARY_SHIELD = 204,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_DRUM", Value=205)]
		MERCENARY_DRUM = 205,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_ANTI_TANK", Value=201)]
		MERCENARY_ANTI_TANK = 201,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_ANTI_TRIANGEL", Value=251)]
		MERCENARY_ANTI_TRIANGEL = 251,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_ANTI_MINE", Value=252)]
		MERCENARY_ANTI_MINE = 252,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_MEDALS_COLLECTOR", Value=253)]
		MERCENARY_MEDALS_COLLECTOR = 253,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_ANTI_FLYER", Value=254)]
		MERCENARY_ANTI_FLYER = 254,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_ANTI_GEYER", Value=255)]
		MERCENARY_ANTI_GEYER = 255,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_ANTI_DALLE", Value=256)]
		MERCENARY_ANTI_DALLE = 256,
		/// <summary>
		/// The lettered members run from 701 to 711 and the VERSION members continue from 712 to
		/// 723, so the block 701 to 723 has no gaps.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_A", Value=701)]
		MERCENARY_NONAME_A = 701,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_B", Value=702)]
		MERCENARY_NONAME_B = 702,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_C", Value=703)]
		MERCENARY_NONAME_C = 703,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_D", Value=704)]
		MERCENARY_NONAME_D = 704,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_E", Value=705)]
		MERCENARY_NONAME_E = 705,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_F", Value=706)]
		MERCENARY_NONAME_F = 706,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_G", Value=707)]
		MERCENARY_NONAME_G = 707,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_H", Value=708)]
		MERCENARY_NONAME_H = 708,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_I", Value=709)]
		MERCENARY_NONAME_I = 709,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_J", Value=710)]
		MERCENARY_NONAME_J = 710,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_NONAME_K", Value=711)]
		MERCENARY_NONAME_K = 711,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION1_SOLDIER", Value=712)]
		MERCENARY_VERSION1_SOLDIER = 712,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION1_CIRCELAOE", Value=713)]
		MERCENARY_VERSION1_CIRCELAOE = 713,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION1_SECTORAOE", Value=714)]
		MERCENARY_VERSION1_SECTORAOE = 714,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION1_GATLING", Value=715)]
		MERCENARY_VERSION1_GATLING = 715,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION1_SNIPER", Value=716)]
		MERCENARY_VERSION1_SNIPER = 716,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION2_SECTORAOE2", Value=717)]
		MERCENARY_VERSION2_SECTORAOE2 = 717,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION2_LINEAOE", Value=718)]
		MERCENARY_VERSION2_LINEAOE = 718,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION2_MISSLE", Value=719)]
		MERCENARY_VERSION2_MISSLE = 719,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION2_COUNTER2", Value=720)]
		MERCENARY_VERSION2_COUNTER2 = 720,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION3_SNEER", Value=721)]
		MERCENARY_VERSION3_SNEER = 721,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION3_FIVEBULLET", Value=722)]
		MERCENARY_VERSION3_FIVEBULLET = 722,
		[global::ProtoBuf.ProtoEnum(Name=@"MERCENARY_VERSION3_MASTER", Value=723)]
		MERCENARY_VERSION3_MASTER = 723,
		/// <summary>
		/// CICLE_DEFENDER through PVPTOWER2 use 262 to 268. BOMB_MAN, listed after them, takes 261,
		/// which completes the block 261 to 268.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CICLE_DEFENDER", Value=262)]
		CICLE_DEFENDER = 262,
		[global::ProtoBuf.ProtoEnum(Name=@"SIEGE_ENGINE", Value=263)]
		SIEGE_ENGINE = 263,
		[global::ProtoBuf.ProtoEnum(Name=@"BARRACK", Value=264)]
		BARRACK = 264,
		[global::ProtoBuf.ProtoEnum(Name=@"PVPMINE", Value=265)]
		PVPMINE = 265,
		[global::ProtoBuf.ProtoEnum(Name=@"PVPBOSS", Value=266)]
		PVPBOSS = 266,
		[global::ProtoBuf.ProtoEnum(Name=@"PVPTOWER", Value=267)]
		PVPTOWER = 267,
		[global::ProtoBuf.ProtoEnum(Name=@"PVPTOWER2", Value=268)]
		PVPTOWER2 = 268,
		[global::ProtoBuf.ProtoEnum(Name=@"BOMB_MAN", Value=261)]
		BOMB_MAN = 261,
		[global::ProtoBuf.ProtoEnum(Name=@"BOMB", Value=305)]
		BOMB = 305,
		[global::ProtoBuf.ProtoEnum(Name=@"GEYSER", Value=306)]
		GEYSER = 306,
		[global::ProtoBuf.ProtoEnum(Name=@"DALLE_TRAP", Value=310)]
		DALLE_TRAP = 310,
		[global::ProtoBuf.ProtoEnum(Name=@"TESLA", Value=313)]
		TESLA = 313,
		/// <summary>
		/// TURRET, TANK, CANON and BUNKER sit at 301 to 304, but their MIDDLE and BIG forms use 320
		/// to 325. For example, TURRET is 303 while MIDDLE_TURRET is 320 and BIG_TURRET is 321, so
		/// a sized form is not a fixed offset from its base kind.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"TURRET", Value=303)]
		TURRET = 303,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_TURRET", Value=320)]
		MIDDLE_TURRET = 320,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_TURRET", Value=321)]
		BIG_TURRET = 321,
		[global::ProtoBuf.ProtoEnum(Name=@"TANK", Value=301)]
		TANK = 301,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_TANK", Value=322)]
		MIDDLE_TANK = 322,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_TANK", Value=323)]
		BIG_TANK = 323,
		[global::ProtoBuf.ProtoEnum(Name=@"CANON", Value=304)]
		CANON = 304,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_CANON", Value=324)]
		MIDDLE_CANON = 324,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_CANON", Value=325)]
		BIG_CANON = 325,
		[global::ProtoBuf.ProtoEnum(Name=@"APOCALYPSE", Value=326)]
		APOCALYPSE = 326,
		[global::ProtoBuf.ProtoEnum(Name=@"BUNKER", Value=302)]
		BUNKER = 302,
		/// <summary>
		/// From SNIPER on, each base kind (307, 308, 311, 312, 314) pairs with two consecutive
		/// numbers in 350 to 359. For example, SNIPER 307 goes with 352 and 353, and RUCHER 308
		/// goes with 350 and 351.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"SNIPER", Value=307)]
		SNIPER = 307,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_SNIPER", Value=352)]
		MIDDLE_SNIPER = 352,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_SNIPER", Value=353)]
		BIG_SNIPER = 353,
		[global::ProtoBuf.ProtoEnum(Name=@"RUCHER", Value=308)]
		RUCHER = 308,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_RUCHE", Value=350)]
		MIDDLE_RUCHE = 350,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_RUCHE", Value=351)]
		BIG_RUCHE = 351,
		[global::ProtoBuf.ProtoEnum(Name=@"TURTLE", Value=311)]
		TURTLE = 311,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_TURTLE", Value=354)]
		MIDDLE_TURTLE = 354,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_TURTLE", Value=355)]
		BIG_TURTLE = 355,
		[global::ProtoBuf.ProtoEnum(Name=@"ROTOTANK", Value=312)]
		ROTOTANK = 312,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_ROTOTANK", Value=356)]
		MIDDLE_ROTOTANK = 356,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_ROTOTANK", Value=357)]
		BIG_ROTOTANK = 357,
		[global::ProtoBuf.ProtoEnum(Name=@"VAN", Value=314)]
		VAN = 314,
		[global::ProtoBuf.ProtoEnum(Name=@"MIDDLE_VAN", Value=358)]
		MIDDLE_VAN = 358,
		[global::ProtoBuf.ProtoEnum(Name=@"BIG_VAN", Value=359)]
		BIG_VAN = 359,
		[global::ProtoBuf.ProtoEnum(Name=@"HELICOPTER", Value=316)]
		HELICOPTER = 316,
		[global::ProtoBuf.ProtoEnum(Name=@"GUARD", Value=315)]
		GUARD = 315,
		[global::ProtoBuf.ProtoEnum(Name=@"TRACER", Value=317)]
		TRACER = 317,
		[global::ProtoBuf.ProtoEnum(Name=@"BUNKER_SOLDIER", Value=318)]
		BUNKER_SOLDIER = 318,
		/// <summary>
		/// HEADQUATER is the only member in the 400s.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"HEADQUATER", Value=401)]
		HEADQUATER = 401,
		/// <summary>
		/// BOSS at 601 is the only member in the 600s, and there is no trailing comma because it is
		/// the last member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"BOSS", Value=601)]
		BOSS = 601
	}
	/// <summary>
	/// The currencies start at 101. A currency field that is never set reads as NONE (0).
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmCurrencyType")]
	public enum EnmCurrencyType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
		NONE = 0,
		/// <summary>
		/// GOLD through HO run from 101 to 105 without gaps. Any other nonzero number has no named
		/// member, and Enum.IsDefined returns false for it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"GOLD", Value=101)]
		GOLD = 101,
		[global::ProtoBuf.ProtoEnum(Name=@"DIAMOND", Value=102)]
		DIAMOND = 102,
		[global::ProtoBuf.ProtoEnum(Name=@"STONE", Value=103)]
		STONE = 103,
		[global::ProtoBuf.ProtoEnum(Name=@"STEEL", Value=104)]
		STEEL = 104,
		[global::ProtoBuf.ProtoEnum(Name=@"HO", Value=105)]
		HO = 105
	}
	/// <summary>
	/// Zero sends data unencrypted and 1 names XXTEA. As with compression, the zero member is also
	/// what an unset field yields.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmEncryptType")]
	public enum EnmEncryptType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ENCRYPT_TYPE_NONE", Value=0)]
		ENM_ENCRYPT_TYPE_NONE = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ENCRYPT_TYPE_XXTEA", Value=1)]
		ENM_ENCRYPT_TYPE_XXTEA = 1
	}
	/// <summary>
	/// The single member is 99, and there is no zero member. default(EnmExpType) is therefore 0,
	/// which matches no name.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmExpType")]
	public enum EnmExpType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"EXPE", Value=99)]
		EXPE = 99
	}
	/// <summary>
	/// Values 1001 to 1004 lie above every member of the currency (up to 105), corps (up to 723),
	/// experience (99) and inhaby (101) enums. A category number therefore never collides with a
	/// member number of those enums.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmGameItemType")]
	public enum EnmGameItemType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"CURRENCY", Value=1001)]
		CURRENCY = 1001,
		[global::ProtoBuf.ProtoEnum(Name=@"CORPS", Value=1002)]
		CORPS = 1002,
		[global::ProtoBuf.ProtoEnum(Name=@"EXP", Value=1003)]
		EXP = 1003,
		[global::ProtoBuf.ProtoEnum(Name=@"INHABY", Value=1004)]
		INHABY = 1004
	}
	/// <summary>
	/// The only member, 101, is also GOLD's number in EnmCurrencyType. A bare 101 can only be
	/// interpreted together with its item category.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmInhabyType")]
	public enum EnmInhabyType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"INHABY_1", Value=101)]
		INHABY_1 = 101
	}
	/// <summary>
	/// Commands are numbered 0 to 9 without gaps, in the order listed. An unset command field reads
	/// as NONE_CMD.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmLSCommandType")]
	public enum EnmLSCommandType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"NONE_CMD", Value=0)]
		NONE_CMD = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"MOVE_LAST_FORMATION", Value=1)]
		MOVE_LAST_FORMATION = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"MOVE_SQUAD_BY_POSITION", Value=2)]
		MOVE_SQUAD_BY_POSITION = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"MOVE_SQUAD_BY_LINE", Value=3)]
		MOVE_SQUAD_BY_LINE = 3,
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_UNITS", Value=4)]
		SUMMON_UNITS = 4,
		[global::ProtoBuf.ProtoEnum(Name=@"RELEASE_SKILL", Value=5)]
		RELEASE_SKILL = 5,
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_INIT_UNITS", Value=6)]
		SUMMON_INIT_UNITS = 6,
		[global::ProtoBuf.ProtoEnum(Name=@"CLICK_CLICKABLE_OBJ", Value=7)]
		CLICK_CLICKABLE_OBJ = 7,
		[global::ProtoBuf.ProtoEnum(Name=@"CLICK_SOLDIER_BUBBLE", Value=8)]
		CLICK_SOLDIER_BUBBLE = 8,
		[global::ProtoBuf.ProtoEnum(Name=@"UPGRADE_POPULATION_LIMIT", Value=9)]
		UPGRADE_POPULATION_LIMIT = 9
	}
	/// <summary>
	/// Only 1 to 3 are named. The C# default of 0, which is also what an unset field holds, is not
	/// a defined member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmPVPNum")]
	public enum EnmPVPNum
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_NUM_ONE", Value=1)]
		ENM_PVP_NUM_ONE = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_NUM_TWO", Value=2)]
		ENM_PVP_NUM_TWO = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_NUM_THREE", Value=3)]
		ENM_PVP_NUM_THREE = 3
	}
	/// <summary>
	/// Results run from 1 to 3 with no zero member, so a result field left at 0 matches none of
	/// WIN, LOSE or DRAW.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmPVPResult")]
	public enum EnmPVPResult
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_RESULT_WIN", Value=1)]
		ENM_PVP_RESULT_WIN = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_RESULT_LOSE", Value=2)]
		ENM_PVP_RESULT_LOSE = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_RESULT_DRAW", Value=3)]
		ENM_PVP_RESULT_DRAW = 3
	}
	/// <summary>
	/// Statuses ascend from 0 to 5 in the listed order. Because INIT, not NONE, is the zero member,
	/// an unset status reads as INIT, while NONE is the explicit value 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmPVPStatus")]
	public enum EnmPVPStatus
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_STATUS_INIT", Value=0)]
		ENM_PVP_STATUS_INIT = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_STATUS_NONE", Value=1)]
		ENM_PVP_STATUS_NONE = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_STATUS_MATCH", Value=2)]
		ENM_PVP_STATUS_MATCH = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_STATUS_WAIT_READY", Value=3)]
		ENM_PVP_STATUS_WAIT_READY = 3,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_STATUS_FIGHT", Value=4)]
		ENM_PVP_STATUS_FIGHT = 4,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_STATUS_END", Value=5)]
		ENM_PVP_STATUS_END = 5
	}
	/// <summary>
	/// Only 1 and 2 are named. A team field left at 0 belongs to neither RED nor BLUE.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmPVPTeam")]
	public enum EnmPVPTeam
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_TEAM_RED", Value=1)]
		ENM_PVP_TEAM_RED = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PVP_TEAM_BLUE", Value=2)]
		ENM_PVP_TEAM_BLUE = 2
	}
	/// <summary>
	/// Values run from 0 to 3. NONE is the zero member, so an unset robot type reads as NONE rather
	/// than as any difficulty kind.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmRobotType")]
	public enum EnmRobotType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ROBOT_TYPE_NONE", Value=0)]
		ENM_ROBOT_TYPE_NONE = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ROBOT_TYPE_EASY", Value=1)]
		ENM_ROBOT_TYPE_EASY = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ROBOT_TYPE_LEVEL", Value=2)]
		ENM_ROBOT_TYPE_LEVEL = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ROBOT_TYPE_TIMEOUT", Value=3)]
		ENM_ROBOT_TYPE_TIMEOUT = 3
	}
}
