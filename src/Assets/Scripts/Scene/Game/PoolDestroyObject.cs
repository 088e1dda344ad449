using UnityEngine;

/// <summary>
/// 对象池中的对象
/// </summary>
public class PoolDestroyObject : MonoBehaviour
{
    public string Path;

    //放回对象池；immediately 时立即销毁
    public void DestroyObject(bool immediately)
    {
        if (immediately)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Util_PoolLoading.Recycle(gameObject, Path);
        }
    }
}
