using UnityEngine;

/// <summary>
/// 让列表中选中的子项居中
/// </summary>
public class ScrollRectCenter : MonoBehaviour
{
    //设置页中列表的编号：3 人数，4 模式，5 难度
    public int S;
    public int _curCenterChildIndex;

    public void On(int index)
    {
        _curCenterChildIndex = index;
    }
}
