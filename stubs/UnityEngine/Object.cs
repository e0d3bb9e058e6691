// Stands in for Unity's engine: a plain object that a log call names as its context.
namespace UnityEngine
{
  /// <summary>
  /// Empty, unlike Unity's Object, which has a name.
  /// </summary>
  public class Object
  {
  }
}
