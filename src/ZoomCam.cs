/*
 * Pans the camera with a one-finger drag, limited to 5 units around its starting x and z and held
 * at height m_High. ClampCameraInGameArea snaps the camera back inside fixed bounds sized from the
 * orthographic size. Both paths write scrollDisX and scrollDisY, which hold the current pan
 * position, so each drag continues from wherever the camera was left.
 */
using UnityEngine;

public class ZoomCam : MonoBehaviour {
	[HideInInspector]
	public bool	m_CanMove;

	public float m_High = 80;

	public float m_OffsetX = 5;
	public float m_OffsetY = 5;
	public float m_MoveSpeed = 1;
	public float m_ScaleSpeed = 1;


	private Vector3 m_OriginCamPos = new Vector3();

	private Camera			selectedCamera;  
	
	private Transform camT;
	private float scrollDisX;
	private float scrollDisY;
	private float horizontalLimit_Max;
	private float horizontalLimit_Min;
	private float verticalLimit_Min;
	private float verticalLimit_Max;

	private bool oneFingerMove = false;
	private Rect camMoveRect = new Rect();

	void Awake()
	{
		camT = transform;
		selectedCamera = camera;
		m_CanMove = true;
		m_OriginCamPos = camT.position;
		scrollDisX = camT.position.x;
		scrollDisY = camT.position.z;
	}

	void Update()
	{
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				oneFingerMove = true;
			}
		}
		if (Input.touchCount == 1) {
			// The touch delta is in pixels and is subtracted, so the camera moves against the
			// finger. For example, with origin x 10 and scrollDisX 14 at speed 1, a delta of 3
			// gives 11, while a delta of -3 gives 17, which is clamped to 15.
			if (Input.GetTouch (0).phase == TouchPhase.Moved && oneFingerMove && m_CanMove == true) {
				float deltaMag_x = Input.GetTouch (0).deltaPosition.x;
				float deltaMag_y = Input.GetTouch (0).deltaPosition.y;

				horizontalLimit_Max = 5 + m_OriginCamPos.x;
				horizontalLimit_Min = m_OriginCamPos.x - 5;
				verticalLimit_Max = m_OriginCamPos.z + 5;
				verticalLimit_Min = m_OriginCamPos.z - 5;
				
				scrollDisX = Mathf.Clamp (scrollDisX - deltaMag_x * m_MoveSpeed, horizontalLimit_Min, horizontalLimit_Max);
				scrollDisY = Mathf.Clamp (scrollDisY - deltaMag_y * m_MoveSpeed, verticalLimit_Min, verticalLimit_Max);
				camT.position = new Vector3 (scrollDisX, m_High, scrollDisY);
			}
		}
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended && oneFingerMove) {
				oneFingerMove = false;
			}
		}
	}

	//修改相机的限制区域
	public void ClampCameraInGameArea()
	{
		float ptX ;
		float ptZ ;
		// 限制 X 轴
		if (camT.position.x + (selectedCamera.orthographicSize * 1.5f) > 16.81f) {
			if (selectedCamera.orthographicSize == 6.2f) {
				ptX = 7.51f;			
			} else {
				ptX = 16.81f - (selectedCamera.orthographicSize * 1.5f);
			}
		} else if (1.75f + camT.position.x < (selectedCamera.orthographicSize * 1.5f)) {
			if (selectedCamera.orthographicSize == 6.2f) {
				ptX = 7.51f;			
			} else {
				ptX = -1.79f + selectedCamera.orthographicSize * 1.5f;
			}
		} else {
			ptX = camT.position.x;
		}
		
		// 限制 Y 轴
		if (camT.position.z + selectedCamera.orthographicSize > 11.5f) {
			ptZ = 11.5f - selectedCamera.orthographicSize;
		} else if (2.4f + camT.position.z < selectedCamera.orthographicSize) {
			ptZ = -2.4f + selectedCamera.orthographicSize;
		} else {
			ptZ = camT.position.z;
		}
		
		camT.position = new Vector3 (ptX, m_High, ptZ);
		// Storing the clamped values keeps the next drag from jumping back to the unclamped
		// position.
		scrollDisX = ptX;
		scrollDisY = ptZ;
	}
}
