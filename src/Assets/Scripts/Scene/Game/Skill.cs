/// <summary>
/// 政策：tybe 为政策树（1-3），id 为树中的政策（0-6）
/// </summary>
public class Skill
{
    public int tybe;
    public int id;

    /// <summary>
    /// Stored as given. The ranges in the summary are not checked here.
    /// </summary>
    public Skill(int tybe, int id)
    {
        this.tybe = tybe;
        this.id = id;
    }
}
