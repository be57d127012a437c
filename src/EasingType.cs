/// <summary>
/// Easing curve kinds, from an instant step through linear to quintic.
/// </summary>
public enum EasingType
{
      Step,
      Linear,
      Sine,
      Quadratic,
      Cubic,
      Quartic,
      Quintic,
}
