using UnityEngine;

/// <summary>
/// Sits on a button; NGUI sends OnClick to the button's object, and the click is passed on as
/// functionName with SendValue to target.
/// </summary>
public class ButtonMessanger : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public string SendValue;

	void OnClick()
	{
		target.SendMessage(functionName, SendValue);
	}
}
