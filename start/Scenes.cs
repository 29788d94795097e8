using System;
using UnityEngine;

/// <summary>
/// The host's part: what the game's scenes would hold, built through the engine stand-in. Each builder creates the
/// objects of one scene and sets the fields that the scene would set in the inspector.
/// </summary>
public static partial class Scenes
{
    /// <summary>Registers every scene that the start example and the tests use, by name and build index.</summary>
    public static void RegisterAll()
    {
        Engine.RegisterScene("MainMenu", 0, MainMenu);
        for (int n = 1; n <= 10; n++) Engine.RegisterScene(n.ToString(), n, Level1);
        Engine.RegisterScene("Tutorial", 11, Tutorial);
        Engine.RegisterScene("Win", 12, Win);
        Engine.RegisterScene("EndGame", 13, EndGameScene);
        Engine.RegisterScene("Credits", 14, CreditsScene);
        Engine.RegisterScene("GameCompleted", 15, GameCompletedScene);
        Engine.RegisterScene("Multiplayer", 16, MultiplayerLevel);
        Engine.RegisterScene("Practice", 17, Practice);
    }

    /// <summary>Creates an object under <paramref name="parent"/> (or at the root) with the given components.</summary>
    public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>Creates the objects along <paramref name="path"/> that don't exist yet and returns the last one.</summary>
    public static GameObject Path(string path, params Type[] components)
    {
        GameObject current = null;
        foreach (var part in path.Split('/'))
        {
            var next = current == null ? GameObject.Find("/" + part) : current.transform.Find(part)?.gameObject;
            current = next ?? Obj(part, current);
        }
        foreach (var t in components)
            if (current.GetComponent(t) == null) current.AddComponent(t);
        return current;
    }
}
