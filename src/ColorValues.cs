/// <summary>
/// Indexes colour channels: R, G, B, A as 0–3, then Hue, Saturation, Value as 4–6.
/// </summary>
public enum ColorValues
{
	R = 0,
	G,
	B,
	A,
	Hue,
	Saturation,
	Value
}
