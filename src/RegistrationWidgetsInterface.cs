/// <summary>
/// Contract for registration widgets: initialise from a Bundle, show or hide the tutorial.
/// </summary>
public interface RegistrationWidgetsInterface
{
	void InitWidget(Bundle bundle);
	void ShowTutorial(bool isShow);
}
