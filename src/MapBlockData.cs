/*
 * Holds a block's grid column and row, set when MapObjectViewer makes it.
 */
using UnityEngine;

public class MapBlockData : MonoBehaviour 
{
	public int m_indexX;
	public int m_indexY;
}
