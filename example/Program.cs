using System.Collections.Generic;
using UnityEngine;

// Calls the global Debug class as a game's script would; the engine's part is played by stubs/UnityEngine.
public class Program
{
  public static void Main()
  {
    // Debug binds to the global class: the enclosing namespace wins over using imports.
    Debug.Log("Player", 1, "spawned at", new Vector3(0, 1, 0));
    Debug.LogFormat("{0} enemies left", 3);
    Debug.LogWarning("Low health");
    Debug.LogDump(new Dictionary<string, object> { { "name", "hero" }, { "items", new List<string> { "sword", "shield" } } });
    Debug.DrawLine(new Vector3(0, 0, 0), new Vector3(1, 1, 0), new Color(1, 0, 0, 1));
    Debug.LogError("Save failed");
    try
    {
      // A false assertion throws UnityException, so the catch prints its message.
      Debug.Assert(false, "Health must not be negative");
    }
    catch (UnityException exception)
    {
      System.Console.WriteLine("Caught UnityException: " + exception.Message);
    }
  }
}
