// Stand-in for the Unity engine: only what the scripts and the example call. It keeps the scene's
// objects, their world positions, the running scripts, this frame's key and the time; draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum KeyCode { None, Space, LeftArrow, RightArrow, DownArrow }

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion { public static Quaternion identity; }

public static class Mathf { public static float Round(float f) => MathF.Round(f); }

public static class Random {
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Input {
    public static KeyCode key; // this frame's key, set by the host
    public static bool GetKeyDown(KeyCode code) => code == key;
}

public static class Time { public static float time; } // set by the host

public class Object {
    public static T FindObjectOfType<T>() where T : MonoBehaviour => MonoBehaviour.running.OfType<T>().FirstOrDefault();

    public static void Destroy(GameObject gameObject)
    {
        gameObject.transform.parent = null;
        MonoBehaviour.running.RemoveAll(script => script.gameObject == gameObject);
    }

    // The clone, with its children and its scripts' field values, joins the running scene.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject clone = new GameObject();
        clone.transform.position = original.transform.position;
        foreach (Transform child in original.transform)
        {
            Instantiate(child.gameObject, child.position, rotation).transform.parent = clone.transform;
        }
        foreach (MonoBehaviour script in original.scripts)
        {
            MonoBehaviour copy = (MonoBehaviour)script.MemberwiseClone();
            copy.gameObject = clone;
            clone.scripts.Add(copy);
            MonoBehaviour.running.Add(copy);
        }
        clone.transform.position = position;
        return clone;
    }
}

public class GameObject : Object {
    public Transform transform;
    public List<MonoBehaviour> scripts = new();

    public GameObject() { transform = new Transform { gameObject = this }; }

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        T script = new T { gameObject = this };
        scripts.Add(script);
        return script;
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component {
    public static List<MonoBehaviour> running = new();
    public bool enabled = true, started;
}

// Positions are world positions: moving or turning a transform carries its children along.
public class Transform : Component, IEnumerable {
    List<Transform> children = new();
    Transform parentTransform;
    Vector3 worldPosition;

    public Transform parent {
        get => parentTransform;
        set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
    }

    public Vector3 position {
        get => worldPosition;
        set
        {
            foreach (Transform child in children) child.position += new Vector3(value.x - worldPosition.x, value.y - worldPosition.y, 0);
            worldPosition = value;
        }
    }

    // Turns the children by z degrees about this pivot, counterclockwise for a positive z.
    public void Rotate(float x, float y, float z)
    {
        double cos = Math.Cos(z * Math.PI / 180), sin = Math.Sin(z * Math.PI / 180);
        foreach (Transform child in children)
        {
            float dx = child.position.x - position.x, dy = child.position.y - position.y;
            child.position = position + new Vector3((float)(dx * cos - dy * sin), (float)(dx * sin + dy * cos), 0);
        }
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}
