// Stand-in for Prime31's Etcetera plugin for Android: the alert and the e-mail composer are printed
// with their texts instead of shown.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Host.Print("alert: " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Host.Print("email to '" + toAddress + "': " + subject + ": " + text + " (attached " + attachmentFilePath + ")");
	}
}
