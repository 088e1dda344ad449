/// <summary>
/// 单位状态：Tybe 1 虚弱，2 冻结，3 减速，11 不能反击；Time 剩余回合
/// </summary>
public class Status
{
    public int Tybe;
    public int Time;
}
