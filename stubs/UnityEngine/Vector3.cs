// Stands in for Unity's engine: a point or direction passed to DrawLine and DrawRay.
namespace UnityEngine
{
  public struct Vector3
  {
    public float x, y, z;

    public Vector3(float x, float y, float z)
    { this.x = x; this.y = y; this.z = z; }

    /// <summary>
    /// Unity fixes decimal places; this stub prints plain numbers.
    /// </summary>
    public override string ToString()
    { return string.Format("({0}, {1}, {2})", x, y, z); }
  }
}
