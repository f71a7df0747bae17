/// <summary>
/// Data for a news item: title, content text and rewards, each a count of one reward type.
/// </summary>
public class Newsinformations
{
    public string Title;
    
    public string Content;

    public RewardInformations[] Rewards;

    public enum RewardType
    {
        SoftCurrentcy = 0,

        HardCurrency = 1,

        // 未来可能添加的支持道具类型
        Card = 2,
    }

    public class RewardInformations
    {
        public int Count;

        public RewardType RewardType;
    }
}
