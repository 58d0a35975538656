/// <summary>
/// 玩家数据
/// </summary>
public class PlayerProxy
{
    public static readonly PlayerProxy Instance = new PlayerProxy();

    /// <summary>
    /// 金币
    /// </summary>
    public int Coins
    {
        get;
        private set;
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="count"></param>
    public void AddCoins(int count)
    {
        Coins += count;
    }
}
