/*
 * Static wrappers that pass log and warning messages to Unity's Debug class unchanged.
 */
using UnityEngine;
using System;

public class DDebug
{
	public DDebug()
	{
		
	}

	public static void Log(String str)
	{
		Debug.Log(str);
	}

	public static void Log(String str, UnityEngine.Object obj)
	{
		Debug.Log(str,obj);
	}
	
	public static void LogWarning(string str)
	{
		Debug.LogWarning(str);
	}
}
