using UnityEngine;

/// <summary>
/// 选项按钮在列表中的序号
/// </summary>
public class list : MonoBehaviour
{
    /// <summary>
    /// Set by whoever builds the list, and 0 until then.
    /// </summary>
    public int index;
}
