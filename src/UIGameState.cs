/*
 * Keeps a single reachable instance that shows the flag and time counts as text. GetTimeCount
 * reads the time back from that text, so it returns the last whole second written and throws if
 * the text is not a number.
 */
using UnityEngine;

public class UIGameState : MonoBehaviour 
{
    static UIGameState instance = null;
    public static UIGameState Instance { get { return instance; } }

	[SerializeField]
	TextMesh m_mineCount;
	[SerializeField]
	TextMesh m_timeCount;

    #region Unity_Event
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
	#endregion

	#region Public_Property
	public int MineCount
	{
		set { m_mineCount.text = value.ToString(); }
	}

	public int TimeCount
	{
		set { m_timeCount.text = value.ToString(); }
	}
    #endregion

    #region CallBacks
	public int GetTimeCount()
	{
		return int.Parse(m_timeCount.text);
	}
    #endregion
}
