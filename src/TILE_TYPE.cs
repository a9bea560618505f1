/// <summary>
/// What stands on a board slot or a deck slot. ind, com and res are the three basic buildings.
/// </summary>
public enum TILE_TYPE
{
	empty = 0,
	ind = 1,
	com = 2,
	res = 3,
	mountain,
	mall,
	skynet,
	school,
	hospital,
}
