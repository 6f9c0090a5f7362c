/*
 * Keeps the round's state (stopped, playing, ended), a play timer and the remaining flag count,
 * and pushes the whole seconds and the flag count to UIGameState as they change. Only PLAY runs
 * the timer; END pauses it, and only StopState zeroes it.
 */
using UnityEngine;

public class GamePlayState : MonoBehaviour 
{
    public enum GAME_STATE : int
    {
        STOP = 0,
        PLAY,
        END,

        COUNT,
    }

    bool m_bUpdateTime;
    int m_mineFlagCount;

    float m_elapsedTime;
    int m_ioldTime;

    GAME_STATE m_state;

    public GAME_STATE State { get { return m_state; } }
    public int MineFlagCount
    {
        get { return m_mineFlagCount; }
        set { m_mineFlagCount = value; }
    }
    public float ElapsedTime { get { return m_elapsedTime; } }

    void Awake()
    {
        m_bUpdateTime = false;
    }

    public void StopState()
    {
        m_state = GAME_STATE.STOP;
        m_elapsedTime = 0;
        // -1 never equals a whole second, so the first update after stopping writes the time
        // again.
        m_ioldTime = -1;
        m_bUpdateTime = false;

        UIGameState.Instance.TimeCount = 0;
    }

    public void PlayState()
    {
        m_state = GAME_STATE.PLAY;
        m_bUpdateTime = true;
    }

    public void EndState()
    {
        m_state = GAME_STATE.END;
        m_bUpdateTime = false;
    }

    public void InitFlagCount(int count)
    {
        m_mineFlagCount = count;
        UIGameState.Instance.MineCount = m_mineFlagCount;
    }

    public void AddFlagCount()
    {
        ++m_mineFlagCount;
        UIGameState.Instance.MineCount = m_mineFlagCount;
    }

    public void SubFlagCount()
    {
        --m_mineFlagCount;
        UIGameState.Instance.MineCount = m_mineFlagCount;
    }

    void Update()
    {
        if(m_bUpdateTime)
        {
            m_elapsedTime += Time.deltaTime;

            // Truncated to whole seconds, and the text is written only when that number changes:
            // once as elapsed goes from 2.98 to 3.01.
            int second = (int)m_elapsedTime;
            if(second != m_ioldTime)
            {
                m_ioldTime = second;
                UIGameState.Instance.TimeCount = m_ioldTime;
            }						
        }
    }
}
