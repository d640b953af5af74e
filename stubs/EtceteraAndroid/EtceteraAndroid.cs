// Stand-in for the EtceteraAndroid plug-in (not the plug-in): the device's native dialogs, printed
// a line each.
using UnityEngine;

public static class EtceteraAndroid {
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) =>
		Runner.Print("[dialog] alert " + title + " " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	public static void showProgressDialog(string title, string message) => Runner.Print("[dialog] progress " + title + " " + message);
	public static void hideProgressDialog() => Runner.Print("[dialog] progress hidden");
}
