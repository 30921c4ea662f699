// Stand-in for the ad SDK (GBNHZ): no ad can be had here. Show logs the placement and shows
// nothing; the ad data never loads, so each load listener hears false once, on the next frame.
using System;
using UnityEngine;

public class GBNHZshow
{
	public static readonly GBNHZshow Instance = new GBNHZshow();

	public void Show(string placement)
	{
		Debug.Log("Ad not shown: " + placement);
	}
}

public static class GBNHZinit
{
	static event Action<bool> loaded;

	public static void AddOnLoadListener(Action<bool> listener)
	{
		loaded += listener;
		Host.OnNextFrame(() => { if (loaded != null && Array.IndexOf(loaded.GetInvocationList(), listener) >= 0) listener(false); });
	}

	public static void RemoveOnLoadListener(Action<bool> listener)
	{
		loaded -= listener;
	}
}
