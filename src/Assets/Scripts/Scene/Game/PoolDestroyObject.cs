using UnityEngine;

/// <summary>
/// 对象池中的对象
/// </summary>
public class PoolDestroyObject : MonoBehaviour
{
    public void DestroyObject(bool immediately)
    {
    }
}
