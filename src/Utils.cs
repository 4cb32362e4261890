/*
 * Reports online unless Unity reports the network as not reachable.
 */
using UnityEngine;

public static class Utils
{
	public static bool isOnline()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
