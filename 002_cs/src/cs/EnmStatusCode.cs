/*
 * Defines the integer result codes that protobuf-net reads and writes under the contract name
 * EnmStatusCode. Each member is paired with its wire identity by a ProtoEnum attribute, whose Name
 * string and Value repeat the C# name and number. The explicit Value, not the order of
 * declaration, is what goes on the wire, so members can be reordered without effect while changing
 * a number changes the encoding. Zero marks success, -1 is the only negative value, and every
 * other member lies between 404 and 1031, with gaps left in the numbering.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using scg = System.Collections.Generic;
namespace cs {
  #region Enums

  /// <summary>
  /// The contract Name is an explicit string, kept separate from the C# type name, so renaming the
  /// enum in C# leaves its protobuf identity as it is; the same holds for each member's ProtoEnum
  /// Name below.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"EnmStatusCode")]
  public enum EnmStatusCode {
    /// <summary>
    /// The only negative member. Protobuf writes enum values as int32 varints, and a negative int32
    /// is sign-extended to 64 bits before encoding, so -1 always takes ten bytes on the wire,
    /// against one or two bytes for every other member here.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CLIENT_TIMEOUT", Value=-1)]
    ENM_STATUS_CLIENT_TIMEOUT = -1,
    /// <summary>
    /// The only member with value 0, so it is also default(EnmStatusCode): a field of this type
    /// that is declared but never assigned reads as ENM_STATUS_CODE_SUCC. A test against zero
    /// therefore separates this member from all the others. Zero encodes as the single varint byte
    /// 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SUCC", Value=0)]
    ENM_STATUS_CODE_SUCC = 0,
    /// <summary>
    /// First positive value. Every value from 128 to 16383 needs a two-byte varint: 404 is 3 × 128
    /// + 20, so it is written as 0x94 (20 with the continuation bit set) followed by 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_NOT_FOUND", Value=404)]
    ENM_STATUS_CODE_NOT_FOUND = 404,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_WRONG_SESSION", Value=410)]
    ENM_STATUS_CODE_WRONG_SESSION = 410,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_VALIDATION", Value=422)]
    ENM_STATUS_CODE_VALIDATION = 422,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UPDATE_NEED", Value=426)]
    ENM_STATUS_CODE_UPDATE_NEED = 426,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_RESOURCE_UPDATE", Value=428)]
    ENM_STATUS_RESOURCE_UPDATE = 428,
    /// <summary>
    /// The 500-range members run from 500 to 517, and 502, 506 and 508 are skipped. Casting a
    /// skipped number such as 502 to this enum still compiles and runs, but Enum.IsDefined returns
    /// false for it and ToString gives "502" rather than a member name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SERVER", Value=500)]
    ENM_STATUS_CODE_SERVER = 500,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_LOGIN_DUPLICATE", Value=501)]
    ENM_STATUS_CODE_LOGIN_DUPLICATE = 501,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PARAM_ERROR", Value=503)]
    ENM_STATUS_CODE_PARAM_ERROR = 503,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_PASSWD_ERROR", Value=504)]
    ENM_STATUS_CODE_PLAYER_PASSWD_ERROR = 504,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_USER_ADD_ERROR", Value=505)]
    ENM_STATUS_CODE_USER_ADD_ERROR = 505,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_NOT_FIND_PLAYER", Value=507)]
    ENM_STATUS_CODE_NOT_FIND_PLAYER = 507,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_HASH_ERROR", Value=509)]
    ENM_STATUS_CODE_HASH_ERROR = 509,
    /// <summary>
    /// ENM_STATUS_CODE_NOT_FIND_DEFENDER (510) and ENM_STATUS_CODE_DEFENDER_NOT_EXITS (832) have
    /// different values despite their similar names. Code that checks one of them does not match
    /// the other.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_NOT_FIND_DEFENDER", Value=510)]
    ENM_STATUS_CODE_NOT_FIND_DEFENDER = 510,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACCOUNT_NAME_EMPTY", Value=511)]
    ENM_STATUS_CODE_ACCOUNT_NAME_EMPTY = 511,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_ACCOUNT_ALREADY_EXISTS", Value=512)]
    ENM_STATUS_ACCOUNT_ALREADY_EXISTS = 512,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_NAME_ERROR", Value=513)]
    ENM_STATUS_CODE_PLAYER_NAME_ERROR = 513,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_ACCOUNT_FORMAT_ERROR", Value=514)]
    ENM_STATUS_ACCOUNT_FORMAT_ERROR = 514,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_ID_ERROR", Value=515)]
    ENM_STATUS_CODE_PLAYER_ID_ERROR = 515,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACCOUNT_NOT_EXISTS", Value=516)]
    ENM_STATUS_CODE_ACCOUNT_NOT_EXISTS = 516,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_COLOR_ERROR", Value=517)]
    ENM_STATUS_CODE_PLAYER_COLOR_ERROR = 517,
    /// <summary>
    /// ENM_STATUS_CODE_BUY_ERROR is 601, while ENM_STATUS_CODE_BUY_ERR further down is 854. The two
    /// members compare unequal, so a sender and receiver must agree on which one they use.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUY_ERROR", Value=601)]
    ENM_STATUS_CODE_BUY_ERROR = 601,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_LACK_MONEY", Value=602)]
    ENM_STATUS_LACK_MONEY = 602,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_LACK_HARD_CURRENCY", Value=603)]
    ENM_STATUS_LACK_HARD_CURRENCY = 603,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_FINAL_NAME_NONE", Value=604)]
    ENM_STATUS_CODE_FINAL_NAME_NONE = 604,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_FINAL_NAME_DIRTY", Value=605)]
    ENM_STATUS_CODE_FINAL_NAME_DIRTY = 605,
    /// <summary>
    /// In the 700 range only odd values are declared, from 701 to 713 in steps of two. Every even
    /// number in between, and everything from 714 to 800, has no member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PING_NAME", Value=701)]
    ENM_STATUS_CODE_PING_NAME = 701,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ADD_CURRENCY", Value=703)]
    ENM_STATUS_CODE_ADD_CURRENCY = 703,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_DISCONNECT_NAME", Value=705)]
    ENM_STATUS_CODE_DISCONNECT_NAME = 705,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_HASH", Value=707)]
    ENM_STATUS_CODE_GET_HASH = 707,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_DELETE_PLAYER", Value=709)]
    ENM_STATUS_CODE_DELETE_PLAYER = 709,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UPDATE_PLAYER", Value=711)]
    ENM_STATUS_CODE_UPDATE_PLAYER = 711,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SEND_EVENT", Value=713)]
    ENM_STATUS_CODE_SEND_EVENT = 713,
    /// <summary>
    /// From 801 onward the values mostly go up in odd steps of two. Even values such as 832, 846,
    /// 848 and 854 are declared between them, so the next free number cannot be worked out from the
    /// step pattern alone.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_STOREGAME_INVALID", Value=801)]
    ENM_STATUS_CODE_STOREGAME_INVALID = 801,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GETFRIENDS_RANKING", Value=803)]
    ENM_STATUS_CODE_GETFRIENDS_RANKING = 803,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GAME_VERSION_ERR", Value=805)]
    ENM_STATUS_CODE_GAME_VERSION_ERR = 805,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_CREATE_PLAYER", Value=807)]
    ENM_STATUS_CODE_CREATE_PLAYER = 807,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_FINALIZE_ACCOUNT", Value=809)]
    ENM_STATUS_CODE_FINALIZE_ACCOUNT = 809,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SET_TOKEN", Value=811)]
    ENM_STATUS_CODE_SET_TOKEN = 811,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_REGISTER_EXTERNAL", Value=813)]
    ENM_STATUS_CODE_REGISTER_EXTERNAL = 813,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PULL", Value=815)]
    ENM_STATUS_CODE_PULL = 815,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_MODIFY_ACHIEVEMENT", Value=817)]
    ENM_STATUS_CODE_MODIFY_ACHIEVEMENT = 817,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_RANDOM", Value=819)]
    ENM_STATUS_CODE_GET_RANDOM = 819,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_PIECES", Value=821)]
    ENM_STATUS_CODE_GET_PIECES = 821,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_START_ATTACK", Value=823)]
    ENM_STATUS_CODE_START_ATTACK = 823,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_CARD", Value=825)]
    ENM_STATUS_CODE_GET_CARD = 825,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACTIVATE_BOOST", Value=827)]
    ENM_STATUS_CODE_ACTIVATE_BOOST = 827,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_ORDERREWARDS", Value=829)]
    ENM_STATUS_CODE_GET_ORDERREWARDS = 829,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_COLLECT_CARD", Value=831)]
    ENM_STATUS_CODE_COLLECT_CARD = 831,
    /// <summary>
    /// 832 is even and sits between 831 and 833. The spelling of this identifier is also the exact
    /// Name string given to protobuf-net, so the two must be changed together if either one is
    /// changed.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_DEFENDER_NOT_EXITS", Value=832)]
    ENM_STATUS_CODE_DEFENDER_NOT_EXITS = 832,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_DATA", Value=833)]
    ENM_STATUS_CODE_GET_DATA = 833,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_FACEBOOK", Value=835)]
    ENM_STATUS_CODE_GET_FACEBOOK = 835,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_GPG", Value=837)]
    ENM_STATUS_CODE_GET_GPG = 837,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_INVITE_FRIENDS", Value=839)]
    ENM_STATUS_CODE_INVITE_FRIENDS = 839,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UPDATE_QUEST", Value=841)]
    ENM_STATUS_CODE_UPDATE_QUEST = 841,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_GIFTCODE", Value=843)]
    ENM_STATUS_CODE_GET_GIFTCODE = 843,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNLOCK_ITEM", Value=845)]
    ENM_STATUS_CODE_UNLOCK_ITEM = 845,
    /// <summary>
    /// 846 and 848 are declared between the odd values 845, 847 and 849. All four numbers are
    /// taken, so none of them can be reused for a new member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_BATTLE_LEFTTIME_ERROR", Value=846)]
    ENM_STATUS_BATTLE_LEFTTIME_ERROR = 846,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_BATTLEAWARD", Value=847)]
    ENM_STATUS_CODE_GET_BATTLEAWARD = 847,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_BATTLE_AWARDED", Value=848)]
    ENM_STATUS_BATTLE_AWARDED = 848,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNLOCK_TECHTREE", Value=849)]
    ENM_STATUS_CODE_UNLOCK_TECHTREE = 849,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ITEMID_ERR", Value=851)]
    ENM_STATUS_CODE_ITEMID_ERR = 851,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ARTICLE_ERR", Value=853)]
    ENM_STATUS_CODE_ARTICLE_ERR = 853,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUY_ERR", Value=854)]
    ENM_STATUS_CODE_BUY_ERR = 854,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACHIEVEMENT_ERR", Value=855)]
    ENM_STATUS_CODE_ACHIEVEMENT_ERR = 855,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_CREATION_ERR", Value=857)]
    ENM_STATUS_CODE_CREATION_ERR = 857,
    /// <summary>
    /// 857 to 861 run without a gap except for the skipped even number 862 after 861. That gap is
    /// followed by 863, 865 and 867, which go back to odd steps.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SVR_MAINTENANCE", Value=858)]
    ENM_STATUS_CODE_SVR_MAINTENANCE = 858,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_ACT_CODE_ERR", Value=859)]
    ENM_STATUS_ACT_CODE_ERR = 859,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_ACT_CODE_NOT_ACT", Value=860)]
    ENM_STATUS_ACT_CODE_NOT_ACT = 860,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_USED_ERR", Value=861)]
    ENM_STATUS_CODE_USED_ERR = 861,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_GET_ARTICLE_ERR", Value=863)]
    ENM_STATUS_CODE_GET_ARTICLE_ERR = 863,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_TECHTREE_UPDATE", Value=865)]
    ENM_STATUS_CODE_TECHTREE_UPDATE = 865,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_TECHTREE_NOT_UPDATE", Value=867)]
    ENM_STATUS_CODE_TECHTREE_NOT_UPDATE = 867,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_TERRAIN_ERROR", Value=869)]
    ENM_STATUS_CODE_TERRAIN_ERROR = 869,
    /// <summary>
    /// Three members with similar meaning-bearing names hold separate values: 870 here,
    /// ENM_STATUS_CODE_LACK_RESOURCES at 935 and ENM_SHOP_LACK_RESOURCE at 980. A switch on one of
    /// them does not catch the other two.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_LACK_RESOURCES", Value=870)]
    ENM_STATUS_CODE_BUILDING_LACK_RESOURCES = 870,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_NOT_FOUND", Value=871)]
    ENM_STATUS_CODE_BUILDING_NOT_FOUND = 871,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_LEVEL_TOO_LOW", Value=873)]
    ENM_STATUS_CODE_BUILDING_LEVEL_TOO_LOW = 873,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_CANT_PRODUCT_GOLD", Value=875)]
    ENM_STATUS_CODE_BUILDING_CANT_PRODUCT_GOLD = 875,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_WAREHOUSE_FULL", Value=876)]
    ENM_STATUS_CODE_BUILDING_WAREHOUSE_FULL = 876,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_UPGRADE_CONDITION", Value=877)]
    ENM_STATUS_CODE_BUILDING_UPGRADE_CONDITION = 877,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_NOT_UNLOCK", Value=879)]
    ENM_STATUS_CODE_BUILDING_NOT_UNLOCK = 879,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_BOOSTING", Value=881)]
    ENM_STATUS_CODE_BUILDING_BOOSTING = 881,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_UPGRADE", Value=883)]
    ENM_STATUS_CODE_BUILDING_UPGRADE = 883,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_OTHER_UPGRADE", Value=885)]
    ENM_STATUS_CODE_BUILDING_OTHER_UPGRADE = 885,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_MAX_LEVEL", Value=887)]
    ENM_STATUS_CODE_BUILDING_MAX_LEVEL = 887,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_BOOST_CONDITION", Value=888)]
    ENM_STATUS_CODE_BUILDING_BOOST_CONDITION = 888,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_TECH_MAX_LEVEL", Value=889)]
    ENM_STATUS_CODE_TECH_MAX_LEVEL = 889,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_TECH_BUILDING_UPGRADE", Value=891)]
    ENM_STATUS_CODE_TECH_BUILDING_UPGRADE = 891,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_TECH_UPGRADE_CONDITION", Value=893)]
    ENM_STATUS_CODE_TECH_UPGRADE_CONDITION = 893,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_TECH_UPGRADE", Value=895)]
    ENM_STATUS_CODE_BUILDING_TECH_UPGRADE = 895,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_AREA_TOO_LITTLE", Value=897)]
    ENM_STATUS_CODE_BUILDING_AREA_TOO_LITTLE = 897,
    /// <summary>
    /// The numbering jumps from 897 to 901, so 898, 899 and 900 have no member. From 901 to 907 the
    /// values again go up in odd steps of two.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_BUILDING_LEVEL_LOW", Value=901)]
    ENM_STATUS_CODE_BUILDING_BUILDING_LEVEL_LOW = 901,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_TECH_LEVEL_LOW", Value=903)]
    ENM_STATUS_CODE_BUILDING_TECH_LEVEL_LOW = 903,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BUILDING_PLAYER_LEVEL_LOW", Value=905)]
    ENM_STATUS_CODE_BUILDING_PLAYER_LEVEL_LOW = 905,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_UNDER_ATTACK", Value=907)]
    ENM_STATUS_CODE_PLAYER_UNDER_ATTACK = 907,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_OLINE", Value=909)]
    ENM_STATUS_CODE_PLAYER_OLINE = 909,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACTIVE_EVENT_FAIL", Value=910)]
    ENM_STATUS_CODE_ACTIVE_EVENT_FAIL = 910,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_TASK_NOT_EXIST", Value=911)]
    ENM_STATUS_CODE_TASK_NOT_EXIST = 911,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_CHANGE_TASK_FAIL", Value=912)]
    ENM_STATUS_CODE_CHANGE_TASK_FAIL = 912,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACTIVE_INHABITANTSYS_FAIL", Value=913)]
    ENM_STATUS_CODE_ACTIVE_INHABITANTSYS_FAIL = 913,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_INHABITANTSYS_ACTIVED", Value=915)]
    ENM_STATUS_CODE_INHABITANTSYS_ACTIVED = 915,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_BOSS_BATTLE_DIE", Value=917)]
    ENM_STATUS_CODE_BOSS_BATTLE_DIE = 917,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_INHABITANT_INFO_CHANGDED", Value=919)]
    ENM_STATUS_CODE_INHABITANT_INFO_CHANGDED = 919,
    /// <summary>
    /// The four REEDEM members (921, 923, 925, 927) plus REEDEM_BATCH_USED at 928 form a run with
    /// no member in between. Each ProtoEnum Name repeats the identifier spelled exactly as it
    /// stands.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_REEDEM_USED", Value=921)]
    ENM_STATUS_CODE_REEDEM_USED = 921,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_REEDEM_EXPIRED", Value=923)]
    ENM_STATUS_CODE_REEDEM_EXPIRED = 923,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_REEDEM_INVALID", Value=925)]
    ENM_STATUS_CODE_REEDEM_INVALID = 925,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_REEDEM_UNKNOWN_ERROR", Value=927)]
    ENM_STATUS_CODE_REEDEM_UNKNOWN_ERROR = 927,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_REEDEM_BATCH_USED", Value=928)]
    ENM_STATUS_CODE_REEDEM_BATCH_USED = 928,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACTIVITY_NOT_COMPLETET", Value=929)]
    ENM_STATUS_CODE_ACTIVITY_NOT_COMPLETET = 929,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ACTIVITY_NOT_FOUND", Value=931)]
    ENM_STATUS_CODE_ACTIVITY_NOT_FOUND = 931,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_AWARD_HAS_RECEIVED", Value=933)]
    ENM_STATUS_CODE_AWARD_HAS_RECEIVED = 933,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_LACK_RESOURCES", Value=935)]
    ENM_STATUS_CODE_LACK_RESOURCES = 935,
    /// <summary>
    /// From 937 to 956 the members mix two name prefixes, ENM_STATUS_CODE_ALLIANCE_ and
    /// ENM_ALLIANCE_. The prefix has no bearing on the value, so code searching by prefix will not
    /// find all of the alliance-named members.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_ALREADY_IN_ALLIANCE", Value=937)]
    ENM_STATUS_CODE_PLAYER_ALREADY_IN_ALLIANCE = 937,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_IN_OTHER_ALLIANCE", Value=938)]
    ENM_STATUS_CODE_PLAYER_IN_OTHER_ALLIANCE = 938,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_QUIT_ALLIANCE_TIME_LIMIT", Value=939)]
    ENM_STATUS_CODE_PLAYER_QUIT_ALLIANCE_TIME_LIMIT = 939,
    /// <summary>
    /// ENM_ALLIANCE_NAME_ERROR is 940, and ENM_STATUS_CODE_ALLIANCE_NAME_ERROR is 974. These are
    /// two distinct members with distinct wire values, not aliases of each other.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_NAME_ERROR", Value=940)]
    ENM_ALLIANCE_NAME_ERROR = 940,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_MEMBER_OVER_LIMIT", Value=941)]
    ENM_STATUS_CODE_ALLIANCE_MEMBER_OVER_LIMIT = 941,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_FORBID_APPLY", Value=942)]
    ENM_ALLIANCE_FORBID_APPLY = 942,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_NO_PERMISSION", Value=943)]
    ENM_STATUS_CODE_ALLIANCE_NO_PERMISSION = 943,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_QUIT_ALLIANCE_TIME_HANDLE", Value=944)]
    ENM_STATUS_CODE_PLAYER_QUIT_ALLIANCE_TIME_HANDLE = 944,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_PLAYER_EMPTY", Value=945)]
    ENM_STATUS_CODE_ALLIANCE_PLAYER_EMPTY = 945,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_EMPTY", Value=947)]
    ENM_STATUS_CODE_ALLIANCE_EMPTY = 947,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_NAME_DUP", Value=949)]
    ENM_STATUS_CODE_ALLIANCE_NAME_DUP = 949,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_HAS_APPLY", Value=951)]
    ENM_STATUS_CODE_ALLIANCE_HAS_APPLY = 951,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_INTRO_ERROR", Value=952)]
    ENM_STATUS_CODE_ALLIANCE_INTRO_ERROR = 952,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_JOIN_OTHER", Value=953)]
    ENM_ALLIANCE_JOIN_OTHER = 953,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_ASSIGN_PRESIDENT", Value=955)]
    ENM_ALLIANCE_ASSIGN_PRESIDENT = 955,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_CHIEL_OVER_LIMIT", Value=956)]
    ENM_ALLIANCE_CHIEL_OVER_LIMIT = 956,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNIT_HAS_UNLOCK", Value=957)]
    ENM_STATUS_CODE_UNIT_HAS_UNLOCK = 957,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNIT_CONFIG_ERROR", Value=959)]
    ENM_STATUS_CODE_UNIT_CONFIG_ERROR = 959,
    /// <summary>
    /// Declared here, between 959 and 961, but its value is 966, which places it numerically
    /// between 965 and 967. Declaration order does not affect the value, so a new member's number
    /// must be checked against the whole list and not only its neighbours.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_NOT_FOUND_MATCH", Value=966)]
    ENM_ALLIANCE_NOT_FOUND_MATCH = 966,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNIT_IS_LOCK", Value=961)]
    ENM_STATUS_CODE_UNIT_IS_LOCK = 961,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNIT_HAS_NO_HIGHER", Value=963)]
    ENM_STATUS_CODE_UNIT_HAS_NO_HIGHER = 963,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNIT_PRE_NOT_SATISFY", Value=965)]
    ENM_STATUS_CODE_UNIT_PRE_NOT_SATISFY = 965,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_UNIT_PLAYER_LEVEL_LIMIT", Value=967)]
    ENM_STATUS_CODE_UNIT_PLAYER_LEVEL_LIMIT = 967,
    /// <summary>
    /// 970 to 974 form a run of five consecutive values, all with alliance-name identifiers. The
    /// run sits right after 967, and 968 and 969 are left without a member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_NAME_LONG", Value=970)]
    ENM_ALLIANCE_NAME_LONG = 970,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_NAME_SHORT", Value=971)]
    ENM_ALLIANCE_NAME_SHORT = 971,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_NAME_SPACE", Value=972)]
    ENM_ALLIANCE_NAME_SPACE = 972,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_NAME_EMPTY", Value=973)]
    ENM_ALLIANCE_NAME_EMPTY = 973,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ALLIANCE_NAME_ERROR", Value=974)]
    ENM_STATUS_CODE_ALLIANCE_NAME_ERROR = 974,
    /// <summary>
    /// 975, 977 and 978 are taken, and 976 has no member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_POWER_CONFIG_ERROR", Value=975)]
    ENM_STATUS_CODE_POWER_CONFIG_ERROR = 975,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_POWER_BUY_MAX", Value=977)]
    ENM_STATUS_CODE_POWER_BUY_MAX = 977,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_POWER_LACK", Value=978)]
    ENM_STATUS_CODE_POWER_LACK = 978,
    /// <summary>
    /// 979 and 980 are consecutive even and odd values, each with the ENM_SHOP_ prefix rather than
    /// ENM_STATUS_CODE_.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_SHOP_RMB_BUY", Value=979)]
    ENM_SHOP_RMB_BUY = 979,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_SHOP_LACK_RESOURCE", Value=980)]
    ENM_SHOP_LACK_RESOURCE = 980,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_VIP_NOT_EXIST", Value=981)]
    ENM_VIP_NOT_EXIST = 981,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_VIP_NOT_VAILD", Value=983)]
    ENM_VIP_NOT_VAILD = 983,
    /// <summary>
    /// Declared before 985 but holding 987, so the source order 981, 983, 987, 985, 989 is not
    /// numeric order. 982, 984, 986 and 988 have no member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_VIP_BE_AWARDED", Value=987)]
    ENM_VIP_BE_AWARDED = 987,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_SETTLEMENT", Value=985)]
    ENM_STATUS_CODE_PVP_SETTLEMENT = 985,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_NONE_ERROR", Value=989)]
    ENM_STATUS_CODE_PVP_NONE_ERROR = 989,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_MATCH_ERROR", Value=991)]
    ENM_STATUS_CODE_PVP_MATCH_ERROR = 991,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_WAIT_READY_ERROR", Value=993)]
    ENM_STATUS_CODE_PVP_WAIT_READY_ERROR = 993,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_FIGHT_ERROR", Value=995)]
    ENM_STATUS_CODE_PVP_FIGHT_ERROR = 995,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_END_ERROR", Value=997)]
    ENM_STATUS_CODE_PVP_END_ERROR = 997,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_DONT_IN_ALLIANCE", Value=999)]
    ENM_STATUS_CODE_PLAYER_DONT_IN_ALLIANCE = 999,
    /// <summary>
    /// Values above 1000 still fit the two-byte varint range, which reaches 16383. From here the
    /// odd steps continue, with even values 1006, 1024 and 1028 to 1030 declared among them.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_MATCH_NO_SPACE", Value=1001)]
    ENM_STATUS_CODE_PVP_MATCH_NO_SPACE = 1001,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_NOT_FOUND_GOODS", Value=1003)]
    ENM_STATUS_CODE_NOT_FOUND_GOODS = 1003,
    /// <summary>
    /// 1005 and 1006 are consecutive, after which 1007 and 1008 are skipped before 1009.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_KCP_CREATE_ERROR", Value=1005)]
    ENM_STATUS_CODE_PVP_KCP_CREATE_ERROR = 1005,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_KCP_HAD_EXIST", Value=1006)]
    ENM_STATUS_CODE_PVP_KCP_HAD_EXIST = 1006,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_DEFENCE_CAPACITY_LIMIT", Value=1009)]
    ENM_STATUS_CODE_DEFENCE_CAPACITY_LIMIT = 1009,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_AREA_UNLOCK", Value=1011)]
    ENM_STATUS_CODE_AREA_UNLOCK = 1011,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_AREA_CONFIG_ERROR", Value=1013)]
    ENM_STATUS_CODE_AREA_CONFIG_ERROR = 1013,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_AREA_CONDITION", Value=1015)]
    ENM_STATUS_CODE_AREA_CONDITION = 1015,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SKILL_IS_LOCK", Value=1017)]
    ENM_STATUS_CODE_SKILL_IS_LOCK = 1017,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SKILL_HAS_NO_HIGHER", Value=1019)]
    ENM_STATUS_CODE_SKILL_HAS_NO_HIGHER = 1019,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SKILL_BUILDING_LIMIT", Value=1021)]
    ENM_STATUS_CODE_SKILL_BUILDING_LIMIT = 1021,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_LACK_PVP_HONOR", Value=1023)]
    ENM_STATUS_CODE_LACK_PVP_HONOR = 1023,
    /// <summary>
    /// 1024 is exactly 8 × 128, so its varint is 0x80 (zero low bits with the continuation bit set)
    /// followed by 0x08. It is the lowest value here whose low seven bits are all zero.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_HQ_LOWER", Value=1024)]
    ENM_STATUS_CODE_HQ_LOWER = 1024,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_SECTION_LOWER", Value=1025)]
    ENM_STATUS_CODE_PVP_SECTION_LOWER = 1025,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PVP_ROOM_NO_SPACE", Value=1027)]
    ENM_STATUS_CODE_PVP_ROOM_NO_SPACE = 1027,
    /// <summary>
    /// 1027 through 1031 are consecutive values, unlike the odd steps before them.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SHOP_REPEATED_BUY", Value=1028)]
    ENM_STATUS_CODE_SHOP_REPEATED_BUY = 1028,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_ASSETS_LESS", Value=1029)]
    ENM_STATUS_CODE_ASSETS_LESS = 1029,
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_PLAYER_DISABLED", Value=1030)]
    ENM_STATUS_CODE_PLAYER_DISABLED = 1030,
    /// <summary>
    /// The highest value in the enum. Its varint is 0x87 0x08, because 1031 is 8 × 128 + 7. A
    /// member added after it needs a number not already used anywhere above, and up to 16383 it
    /// still encodes in two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ENM_STATUS_CODE_SET_DEFENCE_FAIL", Value=1031)]
    ENM_STATUS_CODE_SET_DEFENCE_FAIL = 1031,
  }

  #endregion

}
