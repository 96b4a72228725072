/*
 * Holds a Color array of the given length, marked serializable.
 */
using UnityEngine;

[System.Serializable]
public class ColorArray
{
	public Color[] elements;
	
	public ColorArray(int dim)
	{
		elements = new Color[dim];
	}
}
