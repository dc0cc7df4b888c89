// Scene 1, the game, as the editor would hold it. Each part builds its
// objects, then links what it needs from the others, by name.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    public static void Build()
    {
        Kit.NewScene();
        named.Clear();
        BuildWorld();
        BuildShip();
        BuildCanvas();
        LinkWorld();
        LinkShip();
        LinkCanvas();
    }

    /// <summary>Makes an object known to the other parts by its name.</summary>
    static GameObject Put(GameObject go) { named[go.name] = go; return go; }
    static T Put<T>(T c) where T : Component { Put(c.gameObject); return c; }

    /// <summary>An object another part made, or one of its components.</summary>
    static T Get<T>(string name) where T : Object
    {
        if (!named.TryGetValue(name, out var go)) throw new KeyNotFoundException("scene object " + name);
        return typeof(T) == typeof(GameObject) ? go as T : go.GetComponent<T>() ?? throw new KeyNotFoundException(name + " has no " + typeof(T).Name);
    }
}
