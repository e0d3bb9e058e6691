/*
 * Wraps UnityEngine.Debug in a static class of the same name, forwarding drawing, logging,
 * exception and console calls to it. Most drawing, Log and LogWarning members carry Conditional
 * attributes, so their call sites are dropped unless the caller compiles with UNITY_EDITOR or
 * DEBUG_LOG; LogError, LogException, Break and the asserts are kept in every build. Messages pass
 * through ToString, which strips namespace prefixes and generic arity markers and shows null as
 * red rich text, and most paths then truncate to LogMaxLength. The Assert and LogAssertion members
 * throw UnityException instead of logging. LogDump walks nested dictionaries and collections
 * recursively up to a fixed depth.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Every forward below is written as UnityEngine.Debug, because inside global-namespace code an
/// unqualified Debug resolves to this class rather than the imported one.
/// </summary>
public class Debug
{
  /// <summary>
  /// A Conditional member is compiled into a call only when the calling code defines either symbol,
  /// and then its argument expressions are evaluated.
  /// </summary>
  const string ConditionalSymbol = "DEBUG_LOG";
  const string ConditionalSymbolEditor = "UNITY_EDITOR";
  /// <summary>
  /// Longer output is cut to its first 10000 characters, so a 12000-character message loses its
  /// last 2000.
  /// </summary>
  const int LogMaxLength = 10000;

  /// <summary>
  /// Removes every match, so "System.Collections.Generic.List`1[System.Int32]" becomes
  /// "List[Int32]".
  /// </summary>
  private static Regex reg = new Regex("(System\\.|Collections\\.|Generic\\.|UnityEngine\\.|UnityEditor\\.|Reflection\\.|`\\d+)");

  /// <summary>
  /// The drawing overloads pass their arguments through unchanged; when neither symbol is defined,
  /// both the call and the evaluation of its arguments disappear.
  /// </summary>
  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
  { UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
  { UnityEngine.Debug.DrawLine(start, end, color, duration); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawLine(Vector3 start, Vector3 end, Color color)
  { UnityEngine.Debug.DrawLine(start, end, color); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawLine(Vector3 start, Vector3 end)
  { UnityEngine.Debug.DrawLine(start, end); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
  { UnityEngine.Debug.DrawRay(start, dir, color, duration); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawRay(Vector3 start, Vector3 dir, Color color)
  { UnityEngine.Debug.DrawRay(start, dir, color); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawRay(Vector3 start, Vector3 dir)
  { UnityEngine.Debug.DrawRay(start, dir); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
  { UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest); }

  /// <summary>
  /// Break and DebugBreak have no Conditional attribute, so calls to them stay in every build.
  /// </summary>
  public static void Break()
  { UnityEngine.Debug.Break(); }

  public static void DebugBreak()
  { UnityEngine.Debug.DebugBreak(); }

  /// <summary>
  /// The message is cleaned by the regex and truncated before Unity receives it.
  /// </summary>
  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void Log(object message)
  { UnityEngine.Debug.Log(ToStringCutOff(message)); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void Log(object message, Object context)
  { UnityEngine.Debug.Log(ToStringCutOff(message), context); }

  /// <summary>
  /// Formatting happens before cleaning, so the regex also edits the literal text of the format
  /// string; a malformed format throws before anything is logged.
  /// </summary>
  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogFormat(string format, params object[] args)
  { UnityEngine.Debug.Log(ToStringCutOff(string.Format(format, args))); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogFormat(Object context, string format, params object[] args)
  { UnityEngine.Debug.Log(ToStringCutOff(string.Format(format, args)), context); }

  /// <summary>
  /// The error overloads are not conditional and still log in builds without either symbol.
  /// </summary>
  public static void LogError(object message)
  { UnityEngine.Debug.LogError(ToStringCutOff(message)); }

  public static void LogError(object message, Object context)
  { UnityEngine.Debug.LogError(ToStringCutOff(message), context); }

  public static void LogErrorFormat(string format, params object[] args)
  { UnityEngine.Debug.LogError(ToStringCutOff(string.Format(format, args))); }

  public static void LogErrorFormat(Object context, string format, params object[] args)
  { UnityEngine.Debug.LogError(ToStringCutOff(string.Format(format, args)), context); }

  public static void ClearDeveloperConsole()
  { UnityEngine.Debug.ClearDeveloperConsole(); }

  /// <summary>
  /// Exceptions reach Unity as they are, with no regex cleaning and no truncation.
  /// </summary>
  public static void LogException(System.Exception exception)
  { UnityEngine.Debug.LogException(exception); }

  public static void LogException(System.Exception exception, Object context)
  { UnityEngine.Debug.LogException(exception, context); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogWarning(object message)
  { UnityEngine.Debug.LogWarning(ToStringCutOff(message)); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogWarning(object message, Object context)
  { UnityEngine.Debug.LogWarning(ToStringCutOff(message), context); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogWarningFormat(string format, params object[] args)
  { UnityEngine.Debug.LogWarning(ToStringCutOff(string.Format(format, args))); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogWarningFormat(Object context, string format, params object[] args)
  { UnityEngine.Debug.LogWarning(ToStringCutOff(string.Format(format, args)), context); }

  /// <summary>
  /// Throws instead of logging and runs in every build; the context argument is ignored here and in
  /// the other overloads that take one.
  /// </summary>
  public static void Assert(bool condition)
  {
    if (!condition)
    {
      throw new UnityException("Assertion failed");
    }
  }

  public static void Assert(bool condition, UnityEngine.Object context)
  {
    if (!condition)
    {
      throw new UnityException("Assertion failed");
    }
  }

  /// <summary>
  /// An object message is regex-cleaned, while the string overload below throws with the raw text,
  /// and neither one truncates.
  /// </summary>
  public static void Assert(bool condition, object message)
  {
    if (!condition)
    {
      throw new UnityException(ToString(message));
    }
  }

  public static void Assert(bool condition, string message)
  {
    if (!condition)
    {
      throw new UnityException(message);
    }
  }

  public static void Assert(bool condition, object message, UnityEngine.Object context)
  {
    if (!condition)
    {
      throw new UnityException(ToString(message));
    }
  }

  public static void Assert(bool condition, string message, UnityEngine.Object context)
  {
    if (!condition)
    {
      throw new UnityException(message);
    }
  }

  public static void AssertFormat(bool condition, string format, params object[] args)
  {
    if (!condition)
    {
      throw new UnityException(string.Format(format, args));
    }
  }

  public static void AssertFormat(bool condition, UnityEngine.Object context, string format, params object[] args)
  {
    if (!condition)
    {
      throw new UnityException(string.Format(format, args));
    }
  }

  /// <summary>
  /// Throws on every call, whatever the message.
  /// </summary>
  public static void LogAssertion(object message)
  {
    throw new UnityException(ToString(message));
  }

  public static void LogAssertion(object message, UnityEngine.Object context)
  {
    throw new UnityException(ToString(message));
  }

  public static void LogAssertionFormat(string format, params object[] args)
  {
    throw new UnityException(string.Format(format, args));
  }

  public static void LogAssertionFormat(UnityEngine.Object context, string format, params object[] args)
  {
    throw new UnityException(string.Format(format, args));
  }

  public static bool developerConsoleVisible
  {
    get { return UnityEngine.Debug.developerConsoleVisible; }
    set { UnityEngine.Debug.developerConsoleVisible = value; }
  }

  public static bool isDebugBuild
  {
    get { return UnityEngine.Debug.isDebugBuild; }
  }

  /// <summary>
  /// Logs at normal level, and the result is cut to LogMaxLength after the whole dump is built.
  /// </summary>
  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogDump(object message)
  {
    UnityEngine.Debug.Log(ToLogDump(message));
  }

  /// <summary>
  /// Joins all arguments into one line through the params ToString.
  /// </summary>
  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void Log(params object[] message)
  { UnityEngine.Debug.Log(ToString(message)); }

  [Conditional(ConditionalSymbolEditor), Conditional(ConditionalSymbol)]
  public static void LogWarning(params object[] message)
  { UnityEngine.Debug.LogWarning(ToString(message)); }

  public static void LogError(params object[] message)
  { UnityEngine.Debug.LogError(ToString(message)); }


  /// <summary>
  /// Cleans first and truncates second, so the limit applies to the text after the regex has
  /// shortened it.
  /// </summary>
  private static string ToStringCutOff(object obj)
  {
    StringBuilder builder = new StringBuilder(ToString(obj));
    if (LogMaxLength < builder.Length)
    {
      builder.Length = LogMaxLength;
    }
    return builder.ToString();
  }

  private static string ToString(object obj)
  {
    // A null argument yields a red rich-text marker instead of throwing.
    return obj != null ? reg.Replace(obj.ToString() , string.Empty) : "<color=red>null</color>";
  }

  /// <summary>
  /// Joins the items, putting a space after a string item and a comma after anything else; ("pos",
  /// 3, 4) gives "pos 3, 4". A null array gives the red null marker and an empty array gives an
  /// empty string.
  /// </summary>
  private static string ToString(params object[] objects)
  {
    if (objects == null)
    {
      // The cast is required, because a bare null would bind to this more specific object[]
      // overload and recurse forever.
      return ToString((object)null);
    }
    if (objects.Length == 0)
    {
      return string.Empty;
    }
    StringBuilder builder = new StringBuilder();
    var index = 0;
    var indexMax = objects.Length;
    foreach (var obj in objects)
    {
      builder.Append(ToString(obj));
      if (++index < indexMax)
      {
        // The separator depends on the item just appended, not on the one that follows.
        builder.Append((obj is string) ? " " : ", ");
      }
    }
    if (LogMaxLength < builder.Length)
    {
      builder.Length = LogMaxLength;
    }
    return builder.ToString();
  }

  private static string ToLogDump(object obj)
  {
    // The declared type of obj is object, so this enters the dispatching overload, which chooses
    // the dictionary or collection form.
    StringBuilder builder = AppendLogDump(new StringBuilder(), obj);
    if (LogMaxLength < builder.Length)
    {
      builder.Length = LogMaxLength;
    }
    return builder.ToString();
  }

  private static StringBuilder AppendLogDump(StringBuilder sb, IDictionary objects, int depth = 0)
  {
    if (3 < depth)
    {
      sb.Append(ToString(objects));
      return sb;
    }
    // The output looks like { "a": 1, "b": [ 2 ] }, with separators placed only between entries.
    sb.Append("{ ");
    var index = 0;
    var indexMax = objects.Keys.Count;
    foreach (var key in objects.Keys)
    {
      // Keys are cleaned and quoted, and each value recurses one level deeper.
      sb.AppendFormat("\"{0}\": ", ToString(key));
      AppendLogDump(sb, objects[key], depth + 1);
      if (++index < indexMax)
      {
        sb.Append(", ");
      }
    }
    sb.Append(" }");
    return sb;
  }

  private static StringBuilder AppendLogDump(StringBuilder sb, ICollection objects, int depth = 0)
  {
    if (3 < depth)
    {
      sb.Append(ToString(objects));
      return sb;
    }
    var index = 0;
    var indexMax = objects.Count;
    // Elements are written between brackets, and a string element keeps its quotes, so ["x", 2]
    // prints as [ "x", 2 ].
    sb.Append("[ ");
    foreach (var obj in objects)
    {
      AppendLogDump(sb, obj, depth + 1);
      if (++index < indexMax)
      {
        sb.Append(", ");
      }
    }
    sb.Append(" ]");
    return sb;
  }

  /// <summary>
  /// The top-level object is at depth 0. A container is expanded only while depth is 3 or less, so
  /// in five nested lists the innermost list, at depth 4, falls back to its cleaned ToString.
  /// </summary>
  private static StringBuilder AppendLogDump(StringBuilder sb, object obj, int depth = 0)
  {
    if (obj == null)
    {
      sb.Append("<color=red>null</color>");
    }
    else if (obj is string)
    {
      // Strings are quoted and skip the regex, so their text is kept exactly.
      sb.Append(string.Format("\"{0}\"", obj));
    }
    else if (depth <= 3 && obj is IDictionary)
    {
      AppendLogDump(sb, (obj as IDictionary), depth);
    }
    else if (depth <= 3 && obj is ICollection)
    {
      AppendLogDump(sb, (obj as ICollection), depth);
    }
    else
    {
      sb.Append(ToString(obj));
    }
    return sb;
  }

}
