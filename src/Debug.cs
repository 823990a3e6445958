/*
 * Shadows UnityEngine.Debug for code in the global namespace. Each method forwards to Unity and is
 * marked Conditional("DEBUGTOOL"), so calls and their argument evaluation are compiled out unless
 * that symbol is defined.
 */
using System;
using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;
 
 public static class Debug
 {
	[Conditional("DEBUGTOOL")]
	public static void Log(object obj, UnityEngine.Object context = null)
	{
		UnityEngine.Debug.Log(obj, context);
	}
	
	[Conditional("DEBUGTOOL")]
	public static void LogWarning(object obj, UnityEngine.Object context = null)
	{
		UnityEngine.Debug.LogWarning(obj, context);
	}
	
	[Conditional("DEBUGTOOL")]
	public static void LogError(object obj, UnityEngine.Object context = null)
	{
		UnityEngine.Debug.LogError(obj, context);
	}
	
	[Conditional("DEBUGTOOL")]
	public static void LogException(Exception e, UnityEngine.Object context = null)
	{
		UnityEngine.Debug.LogException(e, context);
	}
	
	[Conditional("DEBUGTOOL")]
	public static void Break()
	{
		UnityEngine.Debug.Break();
	}
	
	[Conditional("DEBUGTOOL")]
	public static void DebugBreak()
	{
		UnityEngine.Debug.DebugBreak();
	}
	
	[Conditional("DEBUGTOOL")]
	public static void DeleteAllPlayerPref()
	{
		// Wipes every saved PlayerPrefs key, and it only runs in DEBUGTOOL builds.
		UnityEngine.PlayerPrefs.DeleteAll();
	}
 }
