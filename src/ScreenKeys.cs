/// <summary>
/// Holds the six screen identifiers, each value the same text as its field name, from loading and
/// welcome through registration, login and forgot password to the map.
/// </summary>
public static class ScreenKeys
{
	public const string LoadingScreen = "LoadingScreen";

	public const string WelcomeScreen = "WelcomeScreen";

	public const string RegistrationStepsScreen = "RegistrationStepsScreen";

	public const string LoginFormScreen = "LoginFormScreen";

	public const string ForgotPasswordScreen = "ForgotPasswordScreen";

	public const string MapScreen = "MapScreen";
}
