using UnityEngine;

public static class Utilities
{
	public static void InitializeButton(GameObject button, GameObject target, string functionName, string value)
	{
		ButtonMessanger message = button.AddComponent<ButtonMessanger>();
		message.target = target;
		message.functionName = functionName;
		message.SendValue = value;
	}

	/// <summary>
	/// Without a connection the player is told so, and the caller gets false.
	/// </summary>
	public static bool CheckNetworkWithAlert()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
			return true;

		EtceteraAndroid.showAlert(L10N.Instance.NoConnectionTitle, L10N.Instance.NoConnectionMessage, "OK");
		return false;
	}
}
