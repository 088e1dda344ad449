using UnityEngine;

/// <summary>
/// 相机与选中对象
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    public int minx;
    public int maxx;
    public int miny;
    public int maxy;
    public GameObject Selected;
    public GameData.Stratification stratification;
    public bool UseMode;
    public bool Wait1;

    void Awake()
    {
        Instance = this;
    }

    public void Generate()
    {
    }

    public void setPOS(Vector3 position)
    {
    }

    public void SaveCameraPos()
    {
    }

    public void Camermobile(int step)
    {
    }

    public void initNextui()
    {
    }

    public void PolicyEnd()
    {
    }

    public void NoviceEnd()
    {
    }
}
