// Test helpers: a fresh start of the game for each test (the engine's objects, the in-memory
// PlayerPrefs and every static of the game and the plug-in stand-ins back as at the first start),
// the example's scene, frames, and the stand-in web server on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static readonly List<(FieldInfo field, object value)> statics = typeof(MainMenuManager).Assembly.GetTypes()
        .Concat(typeof(IAP).Assembly.GetTypes().Where(t => t.Namespace != "UnityEngine"))
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, Copy(f.GetValue(null)))).ToList();

    static object Copy(object value) =>
        value is Array array ? array.Clone()
        : value is IList || value is IDictionary ? Activator.CreateInstance(value.GetType(), value)
        : value;

    // Everything as at a first start on a new device.
    public static void Fresh()
    {
        EngineHost.Reset();
        foreach (var (field, value) in statics)
            field.SetValue(null, Copy(value));
        Resource_Bool.LoadAll(); Resource_Int.LoadAll(); Resource_String.LoadAll(); Resource_Float.LoadAll();
        Environment.SetEnvironmentVariable("STUB_WEB", Web);
    }

    // The example's scene, loaded and run for a moment.
    public static MainMenuScene Start()
    {
        Fresh();
        var scene = MainMenuScene.Load();
        Frames(30);
        return scene;
    }

    public static void Frames(int count) => EngineHost.RunFrames(count);

    // Runs frames until the condition holds (downloads are real requests), at most five seconds.
    public static void FramesUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            EngineHost.RunFrames(1);
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }

    public static T Get<T>(this MainMenuScene scene, string name) where T : Component => scene.objects[name].GetComponent<T>();

    public static string Output(Action action)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { action(); } finally { Console.SetOut(old); }
        return text.ToString();
    }

    // stubs/web served on 127.0.0.1, counting the requests for each path.
    public static readonly Dictionary<string, int> Requests = new Dictionary<string, int>();
    public static readonly string Web = Serve();

    static string Serve()
    {
        var dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs", "web")))
            dir = Path.GetDirectoryName(dir);
        var web = Path.Combine(dir, "stubs", "web");
        var port = new System.Random().Next(20000, 60000);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath;
                lock (Requests)
                    Requests[path] = Requests.GetValueOrDefault(path) + 1;
                var file = Path.Combine(web, path.TrimStart('/'));
                context.Response.StatusCode = File.Exists(file) ? 200 : 404;
                if (File.Exists(file))
                    context.Response.OutputStream.Write(File.ReadAllBytes(file));
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + port;
    }
}
