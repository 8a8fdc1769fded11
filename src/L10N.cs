/// <summary>
/// Texts of alerts and e-mails, in English, the language the menu falls back to.
/// </summary>
public class L10N
{
	public readonly string ScreenshotTitle = "Screenshot saved";
	public readonly string ScreenshotMessage = "Your picture is in";
	public readonly string EmailSubj = "My look in ";
	public readonly string EmailBody = "Look what I made! Get the game:";
	public readonly string NoConnectionTitle = "No connection";
	public readonly string NoConnectionMessage = "Please connect to the internet and try again.";

	private static L10N _instance;

	public static L10N Instance {
		get {
			if (_instance == null)
				_instance = new L10N();
			return _instance;
		}
	}
}
