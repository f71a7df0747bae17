/*
 * Declares the wire enums shared with the servers: chat channels, alliance joining and membership,
 * activity conditions, award and reward kinds, and resource types. Each ProtoEnum Value is the
 * number sent on the wire, so existing values must not change. None of these enums has a member
 * with value 0, so a default-initialised field of one of these types holds no named member.
 */
namespace cs {
	/// <summary>
	/// Numbers of the members chosen once for client and server alike: alliance member ranks and join
	/// conditions follow the UI order (1 to 3), the others count from 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EnmChatChannel")]
	public enum EnmChatChannel
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_CHAT_CHANNEL_WORLD", Value=1)]
		ENM_CHAT_CHANNEL_WORLD = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_CHAT_CHANNEL_ALLIANCE", Value=2)]
		ENM_CHAT_CHANNEL_ALLIANCE = 2
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmAllianceJoinCond")]
	public enum EnmAllianceJoinCond
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_JOIN_COND_CAN", Value=1)]
		ENM_ALLIANCE_JOIN_COND_CAN = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_JOIN_COND_APPLY", Value=2)]
		ENM_ALLIANCE_JOIN_COND_APPLY = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_JOIN_COND_FORBID", Value=3)]
		ENM_ALLIANCE_JOIN_COND_FORBID = 3
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmAllianceMember")]
	public enum EnmAllianceMember
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_MEMBER_ORDINARY", Value=1)]
		ENM_ALLIANCE_MEMBER_ORDINARY = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_MEMBER_CHIEF", Value=2)]
		ENM_ALLIANCE_MEMBER_CHIEF = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_MEMBER_PRESIDENT", Value=3)]
		ENM_ALLIANCE_MEMBER_PRESIDENT = 3
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmAllianceJoinReply")]
	public enum EnmAllianceJoinReply
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_JOIN_REPLY_SUCCESS", Value=1)]
		ENM_ALLIANCE_JOIN_REPLY_SUCCESS = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_ALLIANCE_JOIN_REPLY_APPLY", Value=2)]
		ENM_ALLIANCE_JOIN_REPLY_APPLY = 2
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmPlayerAlliancePosition")]
	public enum EnmPlayerAlliancePosition
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_PLAYER_ALLIANCE_POSITION_DESC", Value=1)]
		ENM_PLAYER_ALLIANCE_POSITION_DESC = 1
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmHandleAllianceApplyType")]
	public enum EnmHandleAllianceApplyType
	{
		/// <summary>
		/// Allow is 1 and reject is 2; any other number received maps to no member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_HANDLE_ALLIANCE_APPLY_ALLOW", Value=1)]
		ENM_HANDLE_ALLIANCE_APPLY_ALLOW = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ENM_HANDLE_ALLIANCE_APPLY_REJECT", Value=2)]
		ENM_HANDLE_ALLIANCE_APPLY_REJECT = 2
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmActConType")]
	public enum EnmActConType
	{
		/// <summary>
		/// Member names keep their wire casing (CS_ToTalLogin). Values travel as numbers, so
		/// renaming a C# identifier alone leaves the binary encoding unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_ToTalLogin", Value=1)]
		CS_ToTalLogin = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"CS_TotalSuccess", Value=2)]
		CS_TotalSuccess = 2
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmAwardType")]
	public enum EnmAwardType
	{
		/// <summary>
		/// Only one member, value 1, so any award with another type number falls outside this enum.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CS_Currency", Value=1)]
		CS_Currency = 1
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmRewardType")]
	public enum EnmRewardType
	{
		/// <summary>
		/// These names carry no prefix. Exp is 2 here but EnmResourceType_Exp is 3, and Gold exists
		/// only in EnmResourceType, so the two enums cannot be converted into each other by casting
		/// their numbers.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"Resource", Value=1)]
		Resource = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"Exp", Value=2)]
		Exp = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"Corps", Value=3)]
		Corps = 3,
		[global::ProtoBuf.ProtoEnum(Name=@"Unit", Value=4)]
		Unit = 4
	}

	[global::ProtoBuf.ProtoContract(Name=@"EnmResourceType")]
	public enum EnmResourceType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"EnmResourceType_Gold", Value=1)]
		EnmResourceType_Gold = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"EnmResourceType_Oil", Value=2)]
		EnmResourceType_Oil = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"EnmResourceType_Exp", Value=3)]
		EnmResourceType_Exp = 3
	}

}
