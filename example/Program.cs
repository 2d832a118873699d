// Plays the Unity editor's part: loads the scene, runs the frames and feeds the keys from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
    // I, O, T, S, Z, J, L: the blocks' x and y beside the pivot, which holds one of them.
    static int[][] shapes = {
        new[] { -1, 0, 0, 0, 1, 0, 2, 0 }, new[] { 0, 0, 1, 0, 0, 1, 1, 1 },
        new[] { -1, 0, 0, 0, 1, 0, 0, 1 }, new[] { -1, 0, 0, 0, 0, 1, 1, 1 },
        new[] { -1, 1, 0, 1, 0, 0, 1, 0 }, new[] { -1, 1, -1, 0, 0, 0, 1, 0 },
        new[] { -1, 0, 0, 0, 1, 0, 1, 1 },
    };

    public static Spawn LoadScene()
    {
        Spawn spawn = new GameObject().AddComponent<Spawn>();
        spawn.tetriminos = shapes.Select(shape =>
        {
            GameObject prefab = new GameObject();
            prefab.AddComponent<Tetrimino>();
            for (int i = 0; i < shape.Length; i += 2)
            {
                Transform block = new GameObject().transform;
                block.position = new Vector3(shape[i], shape[i + 1], 0);
                block.parent = prefab.transform;
            }
            return prefab;
        }).ToArray();
        MonoBehaviour.running.Add(spawn);
        return spawn;
    }

    public static void Frame(char key)
    {
        Input.key = key switch { 'a' => KeyCode.LeftArrow, 'd' => KeyCode.RightArrow, ' ' => KeyCode.Space, 's' => KeyCode.DownArrow, _ => KeyCode.None };
        foreach (MonoBehaviour script in MonoBehaviour.running.ToList().Where(script => script.enabled))
        {
            if (!script.started) Call(script, "Start");
            script.started = true;
            if (script.enabled) Call(script, "Update");
        }
        Time.time += 0.25f;
    }

    static void Call(MonoBehaviour script, string name) =>
        script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);

    public static void Main()
    {
        LoadScene();
        for (int key; (key = Console.Read()) != -1;) Frame((char)key);
    }
}
