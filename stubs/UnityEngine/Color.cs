// Stands in for Unity's engine: the colour passed to DrawLine and DrawRay.
namespace UnityEngine
{
  public struct Color
  {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    { this.r = r; this.g = g; this.b = b; this.a = a; }

    /// <summary>
    /// Unity prints three decimals; this stub prints plain numbers.
    /// </summary>
    public override string ToString()
    { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
  }
}
