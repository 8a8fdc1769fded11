// Stand-in for the Upsight ad plugin: a placement's content is printed instead of shown.
using UnityEngine;

public static class Upsight
{
	public static void ShowContent(string placement) { Host.Print("upsight: " + placement); }
}
