/*
 * Draws a weighted random index: the constructor stores running sums of the weights, and Draw
 * returns the first index whose sum exceeds a roll in [0, total).
 */
using UnityEngine;
using System.Collections.Generic;

public class ChanceDrawer
{
	int[] runningTotals;
	
	int total, count;

	public ChanceDrawer()
	{
	}

	public ChanceDrawer(List<int> chance)
	{
		this.count = chance.Count;
		this.total = 0;
		
		runningTotals = new int[count];

		for(var i = 0; i < this.count; i++)
		{
			runningTotals[i] = this.total + chance[i];

			this.total += chance[i];
		}
	}

	public int Draw()
	{
		var value = UnityEngine.Random.Range(0 , this.total);
		
		for(var i = 0; i < this.count; i++)
		{
			// Weights [1,3] give sums [1,4], so a roll of 0 picks 0 and rolls 1 to 3 pick 1.
			if(value < runningTotals[i])
			{
				return i;
			}
		}
			
		return count - 1;
	}
}
