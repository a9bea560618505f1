/*
 * Plain data record for one board tile: position, type, level and flags.
 */
using UnityEngine;

public class TileInfo
{
	public int level ;
	public TILE_TYPE type ;
	public int x, y ;

	public bool isFire ;
	public bool isUFO ;
	
	public int CooldownTurns;
	public int SameCount;
}
