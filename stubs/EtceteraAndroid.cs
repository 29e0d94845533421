/*
 * Stand-in for the Etcetera plug-in's Android toast: it prints the toast.
 */
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showToast(string text, bool useShortDuration) => Engine.Print("[toast] " + text);
}
