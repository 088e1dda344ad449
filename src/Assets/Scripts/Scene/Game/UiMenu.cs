/// <summary>
/// 游戏菜单的状态（UIGameMenuPage 的数据）
/// </summary>
public class UiMenu
{
    public bool open;
    public bool NextRed;
    public bool PolicyRed;

    /// <summary>
    /// Flags are stored as given; UIGameMenuPage shows its buttons from open and its red markers
    /// from NextRed and PolicyRed.
    /// </summary>
    public UiMenu(bool open, bool NextRed, bool PolicyRed)
    {
        this.open = open;
        this.NextRed = NextRed;
        this.PolicyRed = PolicyRed;
    }
}
