/*
 * Checks MineMapData's board rules through its public state. Each test builds a fresh map with
 * NewMap, then drives LeftClick, RightClick, RewindClick and MapReset. It then reads MapOpen, the
 * bomb index arrays and MineBlockCount. Both grids are indexed row first: [y][x].
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The board's rules that every round rests on.
/// </summary>
public class MineMapDataTests
{
	/// <summary>
	/// Disabling then enabling the singleton gives each board a new Instance, so no state carries
	/// over from an earlier map.
	/// </summary>
	static MineMapData NewMap(int sizeX, int sizeY, int mines, int firstX, int firstY)
	{
		MineMapData.DisableSingleTon();
		MineMapData.EnableSingleTon();
		MineMapData map = MineMapData.Instance;
		map.CreateMap(sizeX, sizeY, mines);
		map.SetExclusionIdx(firstX, firstY);
		map.MineSet();
		return map;
	}

	[Fact]
	public void MinesLieOnDistinctCellsAwayFromTheFirstTapWithTheirNeighbourCounts()
	{
		// With 8 mines on 3x3 and the centre excluded, every other cell is a mine: the centre
		// counts 8 and opens alone.
		MineMapData full = NewMap(3, 3, 8, 1, 1);
		Assert.Equal(8, full.MineBlockCount[1][1]);
		List<Vector2> opened;
		Assert.False(full.LeftClick(1, 1, out opened));
		Assert.Single(opened);

		MineMapData map = NewMap(14, 14, 30, 0, 13);
		var mines = new HashSet<(int, int)>(Enumerable.Range(0, 30).Select(i => (map.BombIndexX[i], map.BombIndexY[i])));
		// Thirty distinct coordinates prove that no two mines share a cell.
		Assert.Equal(30, mines.Count);
		Assert.DoesNotContain((0, 13), mines);
		// Each count is rebuilt by brute force as the mines within one step in x and y, excluding
		// the cell itself.
		for (int y = 0; y < 14; ++y)
			for (int x = 0; x < 14; ++x)
				Assert.Equal(mines.Count(m => m != (x, y) && System.Math.Abs(m.Item1 - x) <= 1 && System.Math.Abs(m.Item2 - y) <= 1),
				             map.MineBlockCount[y][x]);
	}

	/// <summary>
	/// Neighbours inside a square board of side size, for example three for corner (0,0).
	/// </summary>
	static IEnumerable<(int, int)> Around(int x, int y, int size)
	{
		return from dx in Enumerable.Range(-1, 3) from dy in Enumerable.Range(-1, 3)
		       where (dx != 0 || dy != 0) && x + dx >= 0 && x + dx < size && y + dy >= 0 && y + dy < size
		       select (x + dx, y + dy);
	}

	[Fact]
	public void AreaOpensItsZeroCellsWithTheirNumberedBorderOnlyAndABlastCanBeRewound()
	{
		for (int round = 0; round < 20; ++round)
		{
			MineMapData map = NewMap(14, 14, 30, 7, 7);
			List<Vector2> opened;
			Assert.False(map.LeftClick(7, 7, out opened));
			var open = new HashSet<(int, int)>(opened.Select(cell => ((int)cell.x, (int)cell.y)));
			// No cell is reported twice.
			Assert.Equal(opened.Count, open.Count);
			foreach (var (x, y) in open)
			{
				// Zero cells open their whole ring; numbered cells must touch an opened zero, so
				// the spread stops at them.
				if (map.MineBlockCount[y][x] == 0)
					Assert.All(Around(x, y, 14), near => Assert.Contains(near, open));
				else if ((x, y) != (7, 7))
					Assert.Contains(Around(x, y, 14), near => open.Contains(near) && map.MineBlockCount[near.Item2][near.Item1] == 0);
			}
		}

		MineMapData full = NewMap(3, 3, 8, 1, 1);
		List<Vector2> blast;
		Assert.True(full.LeftClick(0, 0, out blast));
		Assert.Equal(MAP_OPEN.OPEN, full.MapOpen[0][0]);
		full.RewindClick(0, 0);
		Assert.Equal(MAP_OPEN.CLOSE, full.MapOpen[0][0]);
	}

	[Fact]
	public void FlagsStayClosedInAnAreaAndCycleBackToClosed()
	{
		// With no mines, tapping (0,0) opens every cell except the flagged (2,2), 24 in all.
		MineMapData map = NewMap(5, 5, 0, 0, 0);
		Assert.True(map.RightClick(2, 2));
		map.RightClick(3, 3);
		map.RightClick(3, 3);
		Assert.Equal(MAP_OPEN.UNDEFINED, map.MapOpen[3][3]);

		List<Vector2> opened;
		map.LeftClick(0, 0, out opened);
		Assert.Equal(24, opened.Distinct().Count());
		Assert.Equal(MAP_OPEN.CHECK, map.MapOpen[2][2]);
		Assert.False(map.LeftClick(2, 2, out opened));
		Assert.Empty(opened);
		map.LeftClick(0, 0, out opened);
		Assert.Empty(opened);
		Assert.False(map.RightClick(0, 0));

		// Right clicks cycle CHECK, UNDEFINED, CLOSE.
		Assert.True(map.RightClick(2, 2));
		Assert.True(map.RightClick(2, 2));
		Assert.Equal(MAP_OPEN.CLOSE, map.MapOpen[2][2]);
		map.MapReset();
		Assert.False(map.IsCreateMine);
		Assert.All(map.MapOpen, row => Assert.All(row, state => Assert.Equal(MAP_OPEN.CLOSE, state)));
	}
}
