/*
 * Watches the first touch and calls ClickDown once when touching starts and ClickUp once when all
 * fingers lift. ClickDown turns the touch into a world point on the UI camera and raycasts up to
 * 50 units along the camera's facing, against the UI layer only.
 */
using UnityEngine;

public class UIInputManager : MonoBehaviour 
{
	[SerializeField]
	string m_uiLayerName = "UI";
	[SerializeField]
	Camera m_uiCamera;

	int uiLayer;
	bool m_bClick;

	#region Unity_Event
	void Awake()
	{
		// A mask with the single bit of the named layer.
		uiLayer = 1 << LayerMask.NameToLayer(m_uiLayerName);
	}

	void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(m_bClick == false)
			{
				ClickDown(touch.position);                
				m_bClick = true;
			}
		}else
		{
			if(m_bClick == true)
			{
				ClickUp();
				m_bClick = false;
			}
		}
	}
	#endregion
	
	#region Private_Method
	void ClickDown(Vector3 touchPos)
	{
		Transform cameraTrs = m_uiCamera.transform;
		touchPos.z = 0;
		Vector3 pos = m_uiCamera.ScreenToWorldPoint(touchPos);
		
		RaycastHit hitInfo;
		if(Physics.Raycast(pos, cameraTrs.forward, out hitInfo, 50f, uiLayer))
		{
		}
	}
	
	void ClickUp()
	{
		
	}
	#endregion
}
