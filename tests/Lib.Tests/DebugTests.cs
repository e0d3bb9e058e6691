using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in writes to Console, which all tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DebugTests : IDisposable
{
  private readonly TextWriter console = Console.Out;
  private readonly StringWriter output = new StringWriter();
  private readonly UnityEngine.Object context = new UnityEngine.Object();

  public DebugTests()
  { Console.SetOut(output); }

  public void Dispose()
  { Console.SetOut(console); }

  private string[] Lines()
  { return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); }

  [Fact]
  public void LogAndLogWarningPassTheCleanedMessageOn()
  {
    Debug.Log(typeof(Dictionary<string, List<int>>));
    Debug.Log("plain", context);
    Debug.LogFormat("{0} of {1}", 1, typeof(Vector3));
    Debug.LogFormat(context, "{0}", "formatted");
    Debug.LogWarning(typeof(System.Reflection.Assembly));
    Debug.LogWarning("warned", context);
    Debug.LogWarningFormat("{0}!", "UnityEditor.EditorWindow");
    Debug.LogWarningFormat(context, "{0}?", "warned");
    Assert.Equal(new[]
    {
      "Log: Dictionary[String,List[Int32]]",
      "Log: plain, UnityEngine.Object",
      "Log: 1 of Vector3",
      "Log: formatted, UnityEngine.Object",
      "LogWarning: Assembly",
      "LogWarning: warned, UnityEngine.Object",
      "LogWarning: EditorWindow!",
      "LogWarning: warned?, UnityEngine.Object",
    }, Lines());
  }

  [Fact]
  public void SeveralValuesAreJoinedOnOneLine()
  {
    Debug.Log("hp", 10, "of", 12.5);
    Debug.LogWarning(1, 2, "three");
    Debug.LogError("lost", typeof(List<int>));
    Assert.Equal(new[] { "Log: hp 10, of 12.5", "LogWarning: 1, 2, three", "LogError: lost List[Int32]" }, Lines());
  }

  [Fact]
  public void LogDumpWritesNestedDictionariesAndCollections()
  {
    Debug.LogDump(new Dictionary<string, object>
    {
      { "name", "hero" },
      { "hp", 10 },
      { "items", new List<object> { "sword", null, new[] { 1, 2 } } },
    });
    Assert.Equal(new[] { "Log: { \"name\": \"hero\", \"hp\": 10, \"items\": [ \"sword\", <color=red>null</color>, [ 1, 2 ] ] }" }, Lines());
  }

  [Fact]
  public void ErrorsAndExceptionsReachTheEngine()
  {
    var exception = new InvalidOperationException("broken");
    Debug.LogError(typeof(int));
    Debug.LogError("failed", context);
    Debug.LogErrorFormat("{0} failed", 1);
    Debug.LogErrorFormat(context, "{0} failed", 2);
    Debug.LogException(exception);
    Debug.LogException(exception, context);
    Assert.Equal(new[]
    {
      "LogError: Int32",
      "LogError: failed, UnityEngine.Object",
      "LogError: 1 failed",
      "LogError: 2 failed, UnityEngine.Object",
      "LogException: System.InvalidOperationException: broken",
      "LogException: System.InvalidOperationException: broken, UnityEngine.Object",
    }, Lines());
  }

  [Fact]
  public void DrawLineAndDrawRayPassTheirArgumentsOn()
  {
    var start = new Vector3(1, 2, 3);
    var end = new Vector3(4, 5, 6);
    var red = new Color(1, 0, 0, 1);
    Debug.DrawLine(start, end);
    Debug.DrawLine(start, end, red);
    Debug.DrawLine(start, end, red, 2);
    Debug.DrawLine(start, end, red, 2, false);
    Debug.DrawRay(start, end);
    Debug.DrawRay(start, end, red);
    Debug.DrawRay(start, end, red, 2);
    Debug.DrawRay(start, end, red, 2, false);
    Assert.Equal(new[]
    {
      "DrawLine: (1, 2, 3), (4, 5, 6), RGBA(0, 0, 0, 0), 0, True",
      "DrawLine: (1, 2, 3), (4, 5, 6), RGBA(1, 0, 0, 1), 0, True",
      "DrawLine: (1, 2, 3), (4, 5, 6), RGBA(1, 0, 0, 1), 2, True",
      "DrawLine: (1, 2, 3), (4, 5, 6), RGBA(1, 0, 0, 1), 2, False",
      "DrawRay: (1, 2, 3), (4, 5, 6), RGBA(0, 0, 0, 0), 0, True",
      "DrawRay: (1, 2, 3), (4, 5, 6), RGBA(1, 0, 0, 1), 0, True",
      "DrawRay: (1, 2, 3), (4, 5, 6), RGBA(1, 0, 0, 1), 2, True",
      "DrawRay: (1, 2, 3), (4, 5, 6), RGBA(1, 0, 0, 1), 2, False",
    }, Lines());
  }

  [Fact]
  public void FailedAssertionsThrowUnityExceptionWithTheirMessage()
  {
    void Fails(string message, Action call)
    { Assert.Equal(message, Assert.Throws<UnityException>(call).Message); }

    Fails("Assertion failed", () => Debug.Assert(false));
    Fails("Assertion failed", () => Debug.Assert(false, context));
    Fails("Int32", () => Debug.Assert(false, (object)typeof(int)));
    Fails("System.Int32", () => Debug.Assert(false, "System.Int32"));
    Fails("<color=red>null</color>", () => Debug.Assert(false, (object)null, context));
    Fails("odd", () => Debug.Assert(false, "odd", context));
    Fails("1 odd", () => Debug.AssertFormat(false, "{0} odd", 1));
    Fails("2 odd", () => Debug.AssertFormat(false, context, "{0} odd", 2));
    Fails("Int32", () => Debug.LogAssertion(typeof(int)));
    Fails("Int32", () => Debug.LogAssertion(typeof(int), context));
    Fails("3 odd", () => Debug.LogAssertionFormat("{0} odd", 3));
    Fails("4 odd", () => Debug.LogAssertionFormat(context, "{0} odd", 4));
    Assert.Empty(Lines());
  }

  [Fact]
  public void TrueAssertionsPass()
  {
    Debug.Assert(true);
    Debug.Assert(true, context);
    Debug.Assert(true, (object)null);
    Debug.Assert(true, "odd");
    Debug.Assert(true, (object)null, context);
    Debug.Assert(true, "odd", context);
    Debug.AssertFormat(true, "{0}", 1);
    Debug.AssertFormat(true, context, "{0}", 1);
  }

  [Fact]
  public void EngineControlsArePassedOn()
  {
    Debug.Break();
    Debug.DebugBreak();
    Debug.ClearDeveloperConsole();
    Debug.developerConsoleVisible = true;
    Assert.True(UnityEngine.Debug.developerConsoleVisible);
    UnityEngine.Debug.developerConsoleVisible = false;
    Assert.False(Debug.developerConsoleVisible);
#if DEBUG
    Assert.True(Debug.isDebugBuild);
#else
    Assert.False(Debug.isDebugBuild);
#endif
    Assert.Equal(new[] { "Break", "DebugBreak", "ClearDeveloperConsole" }, Lines());
  }

  [Fact]
  public void LongMessagesAreCutAt10000Characters()
  {
    var text = new string('a', 10001);
    var cut = text.Substring(1);
    Debug.Log(text);
    Debug.Log(text, 1);
    Debug.LogDump(text);
    Debug.Log(cut);
    Assert.Equal(new[] { "Log: " + cut, "Log: " + cut, "Log: \"" + text.Substring(2), "Log: " + cut }, Lines());
  }

  [Fact]
  public void NullsAndEmptyCallsAreShown()
  {
    Debug.Log((object)null);
    Debug.Log((object[])null);
    Debug.LogError("hp", null, 2);
    Debug.LogDump(null);
    Debug.Log();
    Assert.Equal(new[]
    {
      "Log: <color=red>null</color>",
      "Log: <color=red>null</color>",
      "LogError: hp <color=red>null</color>, 2",
      "Log: <color=red>null</color>",
      "Log: ",
    }, Lines());
  }

  [Fact]
  public void LogDumpStopsNestingAtDepth3()
  {
    var deep = new List<object> { new List<object> { new List<object> { new List<object> { new List<int> { 1 }, new Dictionary<int, int>() } } } };
    Debug.LogDump(deep);
    Assert.Equal(new[] { "Log: [ [ [ [ List[Int32], Dictionary[Int32,Int32] ] ] ] ]" }, Lines());
  }
}
