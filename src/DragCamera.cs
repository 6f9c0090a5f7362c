using UnityEngine;

/// <summary>
/// Lets a finger drag the zoomed-in camera over the board, and tells GamePlayInput when a press
/// moved the view, so that its lift is not taken as a tap.
/// </summary>
public class DragCamera : MonoBehaviour
{
	/// <summary>
	/// Drags are allowed; GamePlayInput sets it when zooming in and clears it when zooming out.
	/// </summary>
	public bool cameraDragging;

	/// <summary>
	/// A drag is under way.
	/// </summary>
	public bool isDragging;

	// Pixels the finger must move from where it went down before the view follows it.
	const float DRAG_THRESHOLD = 5f;

	bool m_cameraDragged;
	Vector3 m_pressPosition;
	Vector3 m_lastPosition;

	#region Unity_Event
	void Update()
	{
		if (!cameraDragging)
		{
			isDragging = false;
			m_cameraDragged = false;
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			m_cameraDragged = false;
			m_pressPosition = Input.mousePosition;
			m_lastPosition = m_pressPosition;
		}
		else if (Input.GetMouseButton(0))
		{
			Vector3 position = Input.mousePosition;
			if (!isDragging && (position - m_pressPosition).magnitude > DRAG_THRESHOLD)
			{
				isDragging = true;
				m_cameraDragged = true;
			}

			if (isDragging)
			{
				// The camera moves the other way by the world distance the finger moved, so the
				// board stays under the finger.
				Camera dragged = GetComponent<Camera>();
				transform.position += dragged.ScreenToWorldPoint(m_lastPosition) - dragged.ScreenToWorldPoint(position);
				m_lastPosition = position;
			}
		}
		else
		{
			isDragging = false;
		}
	}
	#endregion

	#region Public_Methods
	/// <summary>
	/// True when the press that has just lifted moved the view; it stays so until the next press.
	/// </summary>
	public bool GetCameraDragged()
	{
		return m_cameraDragged;
	}
	#endregion
}
