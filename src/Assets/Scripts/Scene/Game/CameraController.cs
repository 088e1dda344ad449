using UnityEngine;

/// <summary>
/// 相机与选中对象；相机位置限制在 minx..maxx、miny..maxy 内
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

    //对局开始：读档时回到保存的位置，否则对准地图中央
    public void Generate()
    {
        GameData.GameSettings settings = GameManager.Instance.Completefile.GameSettings;
        setPOS(settings.Archive ? settings.CameraPos : new Vector3((minx + maxx) / 2, (miny + maxy) / 2, 0));
    }

    public void setPOS(Vector3 position)
    {
        transform.position = new Vector3(Mathf.Clamp(position.x, minx, maxx), Mathf.Clamp(position.y, miny, maxy), transform.position.z);
    }

    public void SaveCameraPos()
    {
        GameManager.Instance.Completefile.GameSettings.CameraPos = transform.position;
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
