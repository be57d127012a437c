// Stand-in for the billing plug-in: no store here, so every purchase answers unpaid and a restore finds nothing.
using System.Collections.Generic;
using UnityEngine;

public static class Store
{
	/// <summary>Tests only: makes purchases answer paid. The game never sets it.</summary>
	public static bool paid;

	static readonly List<string> bought = new List<string>();

	public static bool Purchase(string productId)
	{
		Engine.Print("Store: purchase " + productId + (paid ? ": paid" : ": unpaid"));
		if (paid && !bought.Contains(productId)) bought.Add(productId);
		return paid;
	}

	// The products paid for before: nothing, unless a test set paid and bought some.
	public static string[] Restore()
	{
		string[] found = paid ? bought.ToArray() : new string[0];
		Engine.Print("Store: restore found " + (found.Length == 0 ? "nothing" : string.Join(", ", found)));
		return found;
	}
}
