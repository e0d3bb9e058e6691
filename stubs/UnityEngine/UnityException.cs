// Stands in for Unity's engine: the exception that the assertions throw.
namespace UnityEngine
{
  public class UnityException : System.Exception
  {
    /// <summary>
    /// Unity also offers parameterless and inner-exception constructors.
    /// </summary>
    public UnityException(string message) : base(message)
    {
    }
  }
}
