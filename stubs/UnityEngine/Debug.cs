// Stands in for Unity's engine: each call writes one line to standard output,
// its name and then what it was given, so that a caller sees what reached the engine.
namespace UnityEngine
{
  public static class Debug
  {
    public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
    { Write("DrawLine", start, end, color, duration, depthTest); }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
    { Write("DrawRay", start, dir, color, duration, depthTest); }

    public static void Break()
    { Write("Break"); }

    public static void DebugBreak()
    { Write("DebugBreak"); }

    public static void ClearDeveloperConsole()
    { Write("ClearDeveloperConsole"); }

    public static void Log(object message)
    { Write("Log", message); }

    public static void Log(object message, Object context)
    { Write("Log", message, context); }

    public static void LogWarning(object message)
    { Write("LogWarning", message); }

    public static void LogWarning(object message, Object context)
    { Write("LogWarning", message, context); }

    public static void LogError(object message)
    { Write("LogError", message); }

    public static void LogError(object message, Object context)
    { Write("LogError", message, context); }

    public static void LogException(System.Exception exception)
    { Write("LogException", exception); }

    public static void LogException(System.Exception exception, Object context)
    { Write("LogException", exception, context); }

    public static bool developerConsoleVisible { get; set; }

    public static bool isDebugBuild
    {
#if DEBUG
      get { return true; }
#else
      get { return false; }
#endif
    }

    private static void Write(string name, params object[] given)
    { System.Console.WriteLine(given.Length == 0 ? name : name + ": " + string.Join(", ", given)); }
  }
}
