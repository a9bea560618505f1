/*
 * Gathers input: GetInputDown lists every current touch with its finger id, NoTouch reports that
 * neither the left mouse button nor any touch is held, and GetTouchPosition projects the mouse
 * onto a plane at a given z.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputInfo
{
	public Vector2 Position;
	/// <summary>
	/// -1 marks an entry that comes from the mouse instead of a touch.
	/// </summary>
	public int InputIndex = -1;
}

public class Util 
{
	public static List<InputInfo> GetInputDown()
	{
		List<InputInfo> start = new List<InputInfo>();
		
		Touch[] touches = Input.touches;
		
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = touches[i];
			
			InputInfo info = new InputInfo();
			info.Position = touch.position;
			info.InputIndex = touch.fingerId;
			
			start.Add(info);
		}
		
		// The list is never empty, because with no touches it holds one mouse entry.
		if(start.Count == 0)
		{
			InputInfo info = new InputInfo();
			info.Position = Input.mousePosition;
			info.InputIndex = -1;
			
			start.Add(info);
		}

		return start;
	}

	public static bool NoTouch()
	{
		if(Input.GetMouseButton(0))
			return false;

		if(Input.touchCount > 0)
			return false;

		return true;
	}

	public static Vector3 GetTouchPosition(float z)
	{
		// The plane faces -Z through depth z, so the point at the ray's hit distance is where the
		// mouse ray crosses that depth.
		var plane = new Plane(new Vector3(0 , 0 , -1) , new Vector3(0 , 0 , z));
		
		var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		float distance;
		plane.Raycast(ray , out distance);
		
		return ray.GetPoint(distance);
	}
}
