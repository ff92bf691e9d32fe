// Stand-in for Prime31's EtceteraAndroid plug-in: the device web view, which only logs the address it would open.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showWebView(string url) { Debug.Log("web view opens " + url); }
}
