// Small builders for the scenes and prefabs: child objects, buttons, tweens, and Fill, which gives
// each unassigned public GameObject, widget, tween, slider or collider field its own child object.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
	public static class Make
	{
		public static GameObject Go(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		public static T Add<T>(GameObject parent, string name) where T : Component, new()
		{
			return Go(parent, name).AddComponent<T>();
		}

		public static UISprite Sprite(GameObject parent, string name, string spriteName)
		{
			UISprite s = Add<UISprite>(parent, name);
			s.spriteName = spriteName;
			return s;
		}

		public static UILabel Label(GameObject parent, string name, string text)
		{
			UILabel l = Add<UILabel>(parent, name);
			l.text = text;
			return l;
		}

		// How near the camera it lies: NGUI's camera looks along +z, so a lower z is in front.
		public static GameObject Z(GameObject go, float z)
		{
			go.transform.localPosition = new Vector3(0f, 0f, z);
			return go;
		}

		// What a tap hits: a collider, and a UIButtonMessage sending fn to target.
		public static void Send(GameObject go, Component target, string fn)
		{
			if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
			UIButtonMessage m = go.AddComponent<UIButtonMessage>();
			m.target = target.gameObject;
			m.functionName = fn;
		}

		public static GameObject Button(GameObject parent, string name, Component target, string fn)
		{
			GameObject go = Go(parent, name);
			Send(go, target, fn);
			return go;
		}

		// Tweens in a scene wait for their script to play them (0.5 s unless it says); receiver may be null.
		public static T Tween<T>(GameObject go, Component receiver, string fn) where T : UITweener, new()
		{
			T t = go.AddComponent<T>();
			t.enabled = false;
			t.duration = 0.5f;
			if (receiver != null)
			{
				t.eventReceiver = receiver.gameObject;
				t.callWhenFinished = fn;
			}
			return t;
		}

		// Arrays are filled only where they already have a size.
		public static T Fill<T>(T c, params string[] skip) where T : Component
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (Array.IndexOf(skip, f.Name) >= 0 || !Fillable(t)) continue;
				if (f.FieldType.IsArray)
				{
					Array a = (Array)f.GetValue(c);
					for (int i = 0; a != null && i < a.Length; i++)
					{
						if ((Object)a.GetValue(i) == null) a.SetValue(New(c.gameObject, f.Name + i, t), i);
					}
				}
				else if ((Object)f.GetValue(c) == null) f.SetValue(c, New(c.gameObject, f.Name, t));
			}
			return c;
		}

		static bool Fillable(Type t)
		{
			return t == typeof(GameObject) || t == typeof(BoxCollider) || t == typeof(UISlider)
				|| typeof(UIWidget).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t);
		}

		static object New(GameObject parent, string name, Type t)
		{
			GameObject go = Go(parent, name);
			if (t == typeof(GameObject)) return go;
			Component c = go.AddComponent(t.FullName);
			if (c is UITweener)
			{
				((UITweener)c).enabled = false;
				((UITweener)c).duration = 0.5f;
			}
			return c;
		}
	}
}
