using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bag of values drawn at random without putting back: each value added n times comes out n
/// times per round, and the bag refills once it is empty.
/// </summary>
public class ShuffleBag
{
	private List<int> data = new List<int>();
	private int currentItem;
	private int currentPosition = -1;

	public void Add(int item, int amount = 1)
	{
		for (int i = 0; i < amount; i++)
			data.Add(item);

		currentPosition = data.Count - 1;
	}

	public int Next()
	{
		if (currentPosition < 1)
		{
			currentPosition = data.Count - 1;
			currentItem = data[0];
			return currentItem;
		}

		int pos = Random.Range(0, currentPosition + 1);

		currentItem = data[pos];
		data[pos] = data[currentPosition];
		data[currentPosition] = currentItem;
		currentPosition--;

		return currentItem;
	}

	public int GetSize()
	{
		return data.Count;
	}
}
