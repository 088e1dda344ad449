using UnityEngine;

/// <summary>
/// 让列表中选中的子项居中
/// </summary>
public class ScrollRectCenter : MonoBehaviour
{
    //居中结束后通知设置页的编号
    public int S;
    public int _curCenterChildIndex;

    public void On(int index)
    {
        _curCenterChildIndex = index;
    }
}
