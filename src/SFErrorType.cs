/// <summary>
/// Severity levels ordered info 0, warning 1, error 2.
/// </summary>
public enum SFErrorType
{
	info = 0,
	warning,
	error
}
