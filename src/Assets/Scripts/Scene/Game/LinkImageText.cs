using UnityEngine.UI;

/// <summary>
/// 图文混排的文本
/// </summary>
public class LinkImageText : Text
{
}
