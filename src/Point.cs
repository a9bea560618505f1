/*
 * A mutable integer 2D point: Copy overwrites it in place, Add returns a new point and leaves both
 * operands unchanged, and Same compares coordinates.
 */
using UnityEngine;

public class Point 
{
	public int x, y;

	public Point(int _x, int _y)
	{
		x = _x;
		y = _y;
	}

	public void Copy(Point point)
	{
		this.x = point.x;
		this.y = point.y;
	}
	
	public Point Add(Point _point)
	{
		var point = new Point(x, y);

		point.x += _point.x;
		point.y += _point.y;

		return point;
	}

	public bool Same(Point _point)
	{
		return x == _point.x && y == _point.y;
	}

	public void Print()
	{
		Debug.Log("PT:X:" + this.x + ":Y:" + this.y);
	}
}
