namespace cs {
	/// <summary>
	/// Kind of a PvP battle card (CSBattleCard.CardType): a soldier or a skill.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"BattleCardType")]
	public enum BattleCardType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"CARD_SOLDIER", Value=1)]
		CARD_SOLDIER = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"CARD_SKILL", Value=2)]
		CARD_SKILL = 2
	}
}
