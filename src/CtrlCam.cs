/*
 * Lets the player pan this camera over the ground by dragging one finger, as an alternative to the
 * CameraController on the same object. MinorCameraCtr switches between the two and disables the
 * player script while panning; the static sceletCamCtrlScrit flag picks the direction. Each drag
 * becomes world-space movement on x and z. Near the static limits, which this class reads but
 * never assigns, that movement is replaced by a small push back.
 */
using UnityEngine;

public class CtrlCam : MonoBehaviour
{
    //视野最大时相机离地高度
    public float m_High = 80;
    //屏幕滑动一定范围后才能相机移动，offsetX为水平方向上相机不移动区域，offset为垂直方向上区域
    public float m_OffsetX = 5;
    public float m_OffsetY = 5;
    //相机移动速度
    public float m_MoveSpeed = 1f;
    //相机缩放速度
    public float m_ScaleSpeed = 1f;
    //上一帧的触摸屏幕位置
    public Vector2 m_screenpos = new Vector2();

    public bool m_CanMove = false;


    private Vector3 m_OriginCamPos;
    private Transform camT;
    float scrollDisX;
    float scrollDisY;

    float horizontalLimit_Max;
    float horizontalLimit_Min;
    float verticalLimit_Min;
    float verticalLimit_Max;

    public GameObject player;
    public Transform trans;
    public static bool sceletCamCtrlScrit = false;

    public static CtrlCam instance = null;
    public CtrlCam cam;
    public CameraController Main_cam;
    public CEPlayer CEPlayer_ ;
    //相机头的水平移动限制范围
    public static float right_Limit;
    public static float left_Limit;
    //相机头的山下移动限制范围
    public static float forward_Limit;
    public static float back_Limit;
    //这是游戏视野的中心位置
    public static Vector3 middlePosition;
    public Camera mainCamera;

    private float startTime;
    void Awake()
    {
        camT = transform;
        m_CanMove = false;
        m_OriginCamPos = camT.position;
        scrollDisX = camT.position.x;
        scrollDisY = camT.position.z;

        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start ()
    {
        trans = gameObject.transform;
        cam = gameObject.GetComponent <CtrlCam>();
        Main_cam = gameObject.GetComponent<CameraController>();
        // cam is the first CtrlCam on this object, so panning is switched off at once, and Update
        // does nothing until MinorCameraCtr turns it on.
        cam.enabled = false;
        Input.multiTouchEnabled = true;
        // The player must already exist under this exact name when Start runs, or GetComponent is
        // called on null and throws.
        CEPlayer_ = GameObject.Find("Player(Clone)").GetComponent<CEPlayer>();
        startTime = Time.time;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (cam.enabled)
            MobileInput();
	}
  
    /// <summary>
    /// Callers set sceletCamCtrlScrit first: false hands control to this script and true gives it
    /// back. The flag is not changed here, so only one branch runs per call.
    /// </summary>
    public void MinorCameraCtr()
    {
        //小地图使用控制摄像机
        if (!sceletCamCtrlScrit)
        {
            // Restores normal game speed, because panning is scaled by Time.deltaTime and would
            // not move while timeScale is 0.
            Time.timeScale = 1;
            Main_cam.enabled = false;
            cam.enabled = true;
            //经常出现人物身上所要人物飞天效果，这里需要关闭
            CEPlayer_.enabled = false;
            // Puts the camera at height 45, directly above the player's x and 10 units behind it
            // on z.
            trans.position = new Vector3(CEPlayer_.transform.position.x, 45f ,CEPlayer_.transform.position.z - 10f);
        }
        //当小地图离开时，还原摄像机控制
        if (sceletCamCtrlScrit)
        {
            Main_cam.enabled = true;
            cam.enabled = false;
            CEPlayer_.enabled = true;
        }
    }

    private void DesktopInput()
    {
        float deltaX = Input.GetAxis("Mouse X");
        float deltaY = Input.GetAxis("Mouse Y");


        if (trans.position.x <= left_Limit + 30 && deltaX > 0)
        {
            deltaX = -0.2f;
        }
        if (trans.position.x >= right_Limit - 30 && deltaX < 0)
        {
            deltaX = 0.2f;
        }


        if (trans.position.z <= back_Limit - 10 && deltaY > 0)
        {
            deltaY = -0.2f;
        }
        if (trans.position.z >= forward_Limit - 40 && deltaY < 0)
        {
            deltaY = 0.2f;
        }

        if (deltaX != 0 || deltaY != 0)
        {
            if (Input.GetMouseButton(0))
            {
                cam.transform.Translate(new Vector3(-9 * deltaX * Time.deltaTime, 0, -9 * deltaY * Time.deltaTime), Space.World);
            }
        }
    }

    private void MobileInput()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }
        // Only a single touch pans; with two or more fingers nothing moves.
        if (Input.touchCount == 1)
        {
            float deltaX = Input.touches[0].deltaPosition.x;
            float deltaY = Input.touches[0].deltaPosition.y;
  
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                m_screenpos = Input.touches[0].position;
            }
            else if (Input.touches[0].phase == TouchPhase.Moved)
            {
                // A drag that would push the camera further past an edge is swapped for a fixed
                // 0.2 the other way. After the -9 factor, deltaX -0.2 near the left edge gives
                // +1.8 * deltaTime on x, about 0.036 units at 50 fps.
                if (trans.position.x <= left_Limit + 30 && deltaX > 0)
                {
                    deltaX = -0.2f;
                }
                if (trans.position.x >= right_Limit - 30 && deltaX < 0)
                {
                    deltaX = 0.2f;
                }

                // The back check triggers 10 units beyond back_Limit, while the side and forward
                // checks trigger 30 and 40 units inside their limits.
                if (trans.position.z <= back_Limit - 10 && deltaY > 0)
                {
                    deltaY = -0.2f;
                }
                if (trans.position.z >= forward_Limit - 40 && deltaY < 0)
                {
                    deltaY = 0.2f;
                }
                // Movement runs opposite to the finger and is in world space, so the camera's
                // rotation does not tilt the pan.
                cam.transform.Translate(new Vector3(-9 * deltaX * Time.deltaTime, 0, -9 * deltaY * Time.deltaTime), Space.World);

            }
        }
    }
}
