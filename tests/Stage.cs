using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Sets the stage for a test: a clean engine stand-in, fresh PlayerPrefs and the game's statics as at start.</summary>
public static class Stage
{
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot();

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GameConstants).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) fields.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
		return fields;
	}

	static object Copy(object value)
	{
		if (value is Array a) return a.Clone();
		if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
		return value;
	}

	public static void Reset(bool clearPrefs = true)
	{
		Host.Reset(clearPrefs);
		foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, Copy(f.Value));
	}

	/// <summary>A new object named name under parent, with a component of type T.</summary>
	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>The header bar as its scene holds it: the name field shows its text in the header's playerName.</summary>
	public static HeaderMenuListener Header(Sprite[] avatars)
	{
		HeaderMenuListener header = Add<HeaderMenuListener>("Header");
		header.tag = "Header";
		header.coinsLabel = Add<Text>("Coins", header.transform);
		InputField field = Add<InputField>("NameField", header.transform);
		header.playerName = field.textComponent = Add<Text>("Name", field.transform);
		header.ownFace1 = Add<Image>("Face1", header.transform);
		header.ownFace2 = Add<Image>("Face2", header.transform);
		header.sp_player = avatars;
		header.soundButton = Add<Image>("Sound", header.transform).gameObject;
		header.soundButton.AddComponent<Button>();
		return header;
	}

	/// <summary>A new empty object named name under parent.</summary>
	public static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}
}
