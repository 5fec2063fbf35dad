/*
 * Holds a DEBUG constant and a Log method that discards its message.
 */
using UnityEngine;

public class Common : MonoBehaviour
{
	public const bool DEBUG = false;
	
	public Common()
	{
	}

	public static void Log(string msg)
	{
		
	}
}
