/*
 * Builds one block object per map cell, laid out centred on this transform and scaled to the
 * screen, and swaps each block's material to show its state. A MAT_STATE value indexes
 * m_mineViewMat, so the materials must be listed in the enum's order.
 */
using UnityEngine;

public class MapObjectViewer : MonoBehaviour
{
    public enum MAT_STATE : int
    {
        EMPTY = 0,

        ONE,
        TWO,
        THREE,
        FOUR,
        FIVE,
        SIX,
        SEVEN,
        EIGHT,

        CLOSE,
        CHECK,
        UNDEFINED,

        BOOM,
        DONUT2,
        DONUT3,
        DONUT4,
        DONUT5,
        DONUT6,
        DONUT7,
        COUNT,
    }

	[SerializeField]
	GameObject m_blockPrefab;
	[SerializeField]
	Material[] m_mineViewMat;

	int m_layer;
	Transform m_myTrs;

	GameObject[][] m_viewObjects;

	float m_XsizeHalf;
	float m_YsizeHalf;

	#region Unity_Event
	void Awake()
	{
		m_myTrs = transform;
		m_layer = LayerMask.NameToLayer("Ignore Raycast");
	}
	#endregion

	#region Public_Methods
	public void CreateViewerObject()
	{ 
		int sizeX = MineMapData.Instance.MapSizeX;
		int sizeY = MineMapData.Instance.MapSizeY;

        // 0.5 plus width over height, so 1080 by 1920 gives 1.0625.
        float aspectFlow = 1f - (0.5f - (float)Screen.width / Screen.height);
		// Half the size minus half a cell centres the grid; 7 columns give 3, placing columns at
		// -3 through 3. Set before blocks are made, as GetBlockInstance reads them.
		m_XsizeHalf = sizeX * 0.5f - 0.5f;
		m_YsizeHalf = sizeY * 0.5f - 0.5f;
		m_viewObjects = new GameObject[sizeY][];

		for (int y = 0; y < sizeY; ++y)
		{
			m_viewObjects[y] = new GameObject[sizeX];
			for (int x = 0; x < sizeX; ++x)
			{
				m_viewObjects[y][x] = GetBlockInstance(x,y);
			}
		}

        // Seven rows at 1080 by 1920: 5.1 / 7 ≈ 0.729, times 1.0625 ≈ 0.774.
        float scale = 5.1f / sizeY;
        m_myTrs.localScale = new Vector3(scale * aspectFlow, scale * aspectFlow, 1f);	
    }

	GameObject GetBlockInstance(int x, int y)
	{
		var inst = (GameObject)Instantiate(m_blockPrefab);
		Transform inst_trs = inst.transform;

		MapBlockData block = inst.GetComponent<MapBlockData>();
		block.m_indexX = x;
		block.m_indexY = y;
		inst.layer = m_layer;

		// sharedMaterial assigns the material asset itself, so no per-block copy is made.
		inst.renderer.sharedMaterial = m_mineViewMat[(int)MAT_STATE.CLOSE];
		inst_trs.parent = m_myTrs;
		inst_trs.localPosition = new Vector3(x - m_XsizeHalf, y - m_YsizeHalf, -1f);
		inst_trs.localRotation = Quaternion.identity;
		inst_trs.localScale = Vector3.one;

		return inst;
	}

	public void UpdateBlockState(int x, int y, MAT_STATE state)
	{
		m_viewObjects[y][x].renderer.sharedMaterial = 
			m_mineViewMat[(int)state];
	}

	public void ResetState()
	{
		int x_count = MineMapData.Instance.MapSizeX;
		int y_count = MineMapData.Instance.MapSizeY;

		for (int y = 0; y < y_count; ++y)
		{
			for (int x = 0; x < x_count; ++x)
			{
				m_viewObjects[y][x].renderer.sharedMaterial = 
					m_mineViewMat[(int)MAT_STATE.CLOSE];
			}
		}
	}

	public void DestroyObject()
	{
		int x_count = MineMapData.Instance.MapSizeX;
		int y_count = MineMapData.Instance.MapSizeY;

		// Does nothing before the first grid is built.
		if(m_viewObjects != null)
		{
			for (int y = 0; y < y_count; ++y)
			{
				for (int x = 0; x < x_count; ++x)
				{
					if(null != m_viewObjects[y][x])
					{
						Destroy(m_viewObjects[y][x]);
						m_viewObjects[y][x] = null;
					}
				}
				m_viewObjects[y] = null;
			}
			m_viewObjects = null;
		}
	}
    #endregion
}
