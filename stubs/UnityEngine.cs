// A plain stand-in for the Unity engine. No renderer runs: blits and gizmo cubes are kept.
using System.Collections.Generic;
using System.Reflection;
using static System.Reflection.BindingFlags;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center + extents * -1;
		public Vector3 max => center + extents;
		public void Expand(Vector3 amount) => size = size + amount;
		public bool Contains(Vector3 p) => min.x <= p.x && p.x <= max.x && min.y <= p.y && p.y <= max.y && min.z <= p.z && p.z <= max.z;
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Unity copies the original with its components; this stub gives an empty object named
		/// with "(Clone)" holding only a transform, and ignores rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new();
		private List<Component> m_components = new();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>
		/// Finds inactive objects too, unlike Unity's GameObject.Find, which returns only active
		/// ones.
		/// </summary>
		public static GameObject Find(string name) => scene.Find(o => o.name == name);
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : Component => m_components.Find(c => c is T) as T;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			return component;
		}

		/// <summary>
		/// Unity passes at most one argument and by default logs an error when nothing receives the
		/// message; this stub forwards any arguments and stays silent.
		/// </summary>
		public void SendMessage(string methodName, params object[] args)
		{
			foreach (Component component in m_components) {
				for (System.Type type = component.GetType(); type != null; type = type.BaseType) {
					MethodInfo method = type.GetMethod(methodName, Instance | Public | NonPublic);
					if (method != null) {
						method.Invoke(component, DoNotWrapExceptions, null, args, null);
						break;
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.GetComponent<Collider>();
	}

	public class Transform : Component { public Vector3 position; public Transform parent; }

	public class MonoBehaviour : Component { }

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size;
		public Bounds bounds => new Bounds { center = transform.position, size = size };
	}

	public class Camera : Component { public float aspect; public RenderTexture targetTexture; }

	public enum FilterMode { Point, Bilinear }

	public class RenderTexture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public bool released;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() => released = true;
	}

	public class Material : Object
	{
		private Dictionary<string, object> m_properties = new();
		public float GetFloat(string name) => (float)m_properties[name];
		public void SetFloat(string name, float value) => m_properties[name] = value;
		public Color GetColor(string name) => (Color)m_properties[name];
		public void SetColor(string name, Color value) => m_properties[name] = value;
		public void SetTexture(string name, RenderTexture value) => m_properties[name] = value;
	}

	public static class Screen { public static int width = 1280, height = 720; }

	public static class Graphics
	{
		public static List<(RenderTexture source, RenderTexture target, Material material)> blits = new();
		public static void Blit(RenderTexture source, RenderTexture target, Material material) => blits.Add((source, target, material));
	}

	public static class Gizmos
	{
		public static Color color;
		public static List<(Color color, Vector3 center, Vector3 size)> cubes = new();
		public static void DrawCube(Vector3 center, Vector3 size) => cubes.Add((color, center, size));
	}
}
