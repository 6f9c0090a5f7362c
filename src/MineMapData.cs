using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The state of one cell as the player sees it.
/// </summary>
public enum MAP_OPEN : int
{
	CLOSE = 0,
	OPEN,
	CHECK,
	UNDEFINED,
}

/// <summary>
/// The board's own logic: where the mines lie, each cell's neighbour count and open state, and
/// what a tap opens or flags. Cells are indexed row first, [y][x], like MapObjectViewer.
/// </summary>
public class MineMapData
{
	static MineMapData instance = null;
	public static MineMapData Instance { get { return instance; } }

	int m_mapSizeX;
	int m_mapSizeY;
	int m_mineCount;
	bool m_isCreateMine;

	int m_exclusionX;
	int m_exclusionY;

	MAP_OPEN[][] m_mapOpen;
	int[][] m_mineBlockCount;
	bool[][] m_isMine;
	int[] m_bombIndexX;
	int[] m_bombIndexY;

	#region Singleton
	public static void EnableSingleTon()
	{
		if (instance == null)
			instance = new MineMapData();
	}

	public static void DisableSingleTon()
	{
		instance = null;
	}
	#endregion

	#region Public_Property
	public int MapSizeX { get { return m_mapSizeX; } }
	public int MapSizeY { get { return m_mapSizeY; } }
	public int MineCount { get { return m_mineCount; } }
	public int MapMaxLength { get { return m_mapSizeX * m_mapSizeY; } }
	public bool IsCreateMine { get { return m_isCreateMine; } }
	public MAP_OPEN[][] MapOpen { get { return m_mapOpen; } }
	public int[][] MineBlockCount { get { return m_mineBlockCount; } }
	public int[] BombIndexX { get { return m_bombIndexX; } }
	public int[] BombIndexY { get { return m_bombIndexY; } }
	#endregion

	#region Public_Methods
	/// <summary>
	/// Every cell closed and no mine laid yet; the mines are laid on the first tap by MineSet.
	/// </summary>
	public void CreateMap(int sizeX, int sizeY, int mineCount)
	{
		m_mapSizeX = sizeX;
		m_mapSizeY = sizeY;
		m_mineCount = mineCount;

		m_mapOpen = new MAP_OPEN[sizeY][];
		m_mineBlockCount = new int[sizeY][];
		m_isMine = new bool[sizeY][];
		for (int y = 0; y < sizeY; ++y)
		{
			m_mapOpen[y] = new MAP_OPEN[sizeX];
			m_mineBlockCount[y] = new int[sizeX];
			m_isMine[y] = new bool[sizeX];
		}
		MapReset();
	}

	/// <summary>
	/// Drops the map; MapObjectViewer.DestroyObject must read the old sizes before this runs.
	/// </summary>
	public void Release()
	{
		m_mapSizeX = 0;
		m_mapSizeY = 0;
		m_mineCount = 0;
		m_isCreateMine = false;
		m_mapOpen = null;
		m_mineBlockCount = null;
		m_isMine = null;
		m_bombIndexX = null;
		m_bombIndexY = null;
	}

	/// <summary>
	/// Every cell closed and the mines taken away, so the next first tap lays new ones.
	/// </summary>
	public void MapReset()
	{
		for (int y = 0; y < m_mapSizeY; ++y)
		{
			for (int x = 0; x < m_mapSizeX; ++x)
			{
				m_mapOpen[y][x] = MAP_OPEN.CLOSE;
				m_mineBlockCount[y][x] = 0;
				m_isMine[y][x] = false;
			}
		}
		m_bombIndexX = new int[0];
		m_bombIndexY = new int[0];
		m_isCreateMine = false;
	}

	/// <summary>
	/// The cell that MineSet keeps free of mines: the first one tapped.
	/// </summary>
	public void SetExclusionIdx(int x, int y)
	{
		m_exclusionX = x;
		m_exclusionY = y;
	}

	/// <summary>
	/// Lays MineCount mines on distinct random cells, never on the excluded one, then counts each
	/// cell's mines among its 8 neighbours.
	/// </summary>
	public void MineSet()
	{
		var free = new List<int>();
		for (int i = 0; i < MapMaxLength; ++i)
		{
			if (i != m_exclusionY * m_mapSizeX + m_exclusionX)
				free.Add(i);
		}

		m_bombIndexX = new int[m_mineCount];
		m_bombIndexY = new int[m_mineCount];
		for (int i = 0; i < m_mineCount; ++i)
		{
			int pick = Random.Range(0, free.Count);
			int x = free[pick] % m_mapSizeX;
			int y = free[pick] / m_mapSizeX;
			free.RemoveAt(pick);

			m_isMine[y][x] = true;
			m_bombIndexX[i] = x;
			m_bombIndexY[i] = y;
		}

		for (int y = 0; y < m_mapSizeY; ++y)
		{
			for (int x = 0; x < m_mapSizeX; ++x)
			{
				int count = 0;
				for (int ny = y - 1; ny <= y + 1; ++ny)
				{
					for (int nx = x - 1; nx <= x + 1; ++nx)
					{
						if (IsInside(nx, ny) && (nx != x || ny != y) && m_isMine[ny][nx])
							++count;
					}
				}
				m_mineBlockCount[y][x] = count;
			}
		}
		m_isCreateMine = true;
	}

	/// <summary>
	/// True when the cell holds a mine: the cell counts as opened, the blast. Otherwise list holds
	/// every cell this tap opens: the cell, and where its count is 0 the whole area of 0 cells with
	/// its numbered border. Flagged and opened cells open nothing; a question cell opens.
	/// </summary>
	public bool LeftClick(int x, int y, out List<Vector2> list)
	{
		list = new List<Vector2>();
		if (m_mapOpen[y][x] == MAP_OPEN.OPEN || m_mapOpen[y][x] == MAP_OPEN.CHECK)
			return false;

		if (m_isMine[y][x])
		{
			m_mapOpen[y][x] = MAP_OPEN.OPEN;
			return true;
		}

		var stack = new Stack<Vector2>();
		stack.Push(new Vector2(x, y));
		while (stack.Count > 0)
		{
			Vector2 cell = stack.Pop();
			int cx = (int)cell.x;
			int cy = (int)cell.y;
			if (!IsInside(cx, cy) || m_isMine[cy][cx] ||
			    (m_mapOpen[cy][cx] != MAP_OPEN.CLOSE && m_mapOpen[cy][cx] != MAP_OPEN.UNDEFINED))
				continue;

			m_mapOpen[cy][cx] = MAP_OPEN.OPEN;
			list.Add(cell);

			if (m_mineBlockCount[cy][cx] == 0)
			{
				for (int ny = cy - 1; ny <= cy + 1; ++ny)
				{
					for (int nx = cx - 1; nx <= cx + 1; ++nx)
						stack.Push(new Vector2(nx, ny));
				}
			}
		}
		return false;
	}

	/// <summary>
	/// An opened cell stays as it is (false); otherwise CLOSE goes to CHECK, CHECK to UNDEFINED and
	/// UNDEFINED back to CLOSE.
	/// </summary>
	public bool RightClick(int x, int y)
	{
		switch (m_mapOpen[y][x])
		{
		case MAP_OPEN.CLOSE:
			m_mapOpen[y][x] = MAP_OPEN.CHECK;
			return true;
		case MAP_OPEN.CHECK:
			m_mapOpen[y][x] = MAP_OPEN.UNDEFINED;
			return true;
		case MAP_OPEN.UNDEFINED:
			m_mapOpen[y][x] = MAP_OPEN.CLOSE;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Closes the exploded cell again after a paid rewind; the mine stays where it is.
	/// </summary>
	public void RewindClick(int x, int y)
	{
		m_mapOpen[y][x] = MAP_OPEN.CLOSE;
	}
	#endregion

	bool IsInside(int x, int y)
	{
		return x >= 0 && x < m_mapSizeX && y >= 0 && y < m_mapSizeY;
	}
}
