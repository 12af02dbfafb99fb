/// <summary>
/// Toolbar placement, with explicit values Top 0 and Bottom 1.
/// </summary>
public enum UniWebViewToolbarPosition
{
	Top = 0,
	Bottom = 1
}
