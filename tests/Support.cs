// Shared set-up: every test starts from a reset engine and from fresh static state of the scripts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    protected EngineTest() { Reset(); }

    public void Dispose() { Reset(); }

    static void Reset()
    {
        Host.Reset();
        // Singletons (Instance) and static events of the scripts, as a fresh start has them.
        foreach (var type in typeof(Player).Assembly.GetTypes().Where(t => typeof(MonoBehaviour).IsAssignableFrom(t)))
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == type || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(null, null);
    }

    /// <summary>
    /// Registers a scene and loads it, so Awake runs after build has set the fields.
    /// </summary>
    protected static void Scene(string name, Action build)
    {
        Host.AddScene(name, build);
        Host.LoadScene(name);
    }

    // The widgets a screen's Inspector holds: one child per unset UI field, named after the field.
    protected static T Wire<T>(T screen, GameObject parent = null) where T : Component
    {
        var make = typeof(EngineTest).GetMethod("Make", BindingFlags.NonPublic | BindingFlags.Static);
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType.Namespace == "UnityEngine.UI" && !f.FieldType.IsArray && f.GetValue(screen) == null)
                f.SetValue(screen, make.MakeGenericMethod(f.FieldType).Invoke(null, new object[] { f.Name, parent ?? screen.gameObject }));
        return screen;
    }

    protected static string Capture(Action action)
    {
        var output = Console.Out;
        var text = new System.IO.StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
        }
        return text.ToString();
    }

    protected static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}
