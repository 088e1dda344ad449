/*
 * Sends its GameObject back to the pool under the key Path, first clearing the camera's selection
 * if this object was the one selected.
 */
using UnityEngine;

/// <summary>
/// 对象池中的对象
/// </summary>
public class PoolDestroyObject : MonoBehaviour
{
    public string Path;

    //放回对象池（调用处都传 false）
    public void DestroyObject(bool immediately)
    {
        //离开地图的对象不再是选中的对象
        if (CameraController.Instance != null && CameraController.Instance.Selected == gameObject)
        {
            CameraController.Instance.Selected = null;
        }
        Util_PoolLoading.Recycle(gameObject, Path);
    }
}
