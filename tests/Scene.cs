using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does a scene's part for the tests: creates the objects a screen's scripts look up by name or tag,
/// registers the assets they load, and feeds frames and touches through the stand-in's host.
/// </summary>
public static class Scene
{
	/// <summary>A clean engine, then the object "mainCtrl" with a started dataManager and the music source.</summary>
	public static dataManager Start()
	{
		Host.Reset();
		new GameObject("MusicSource", typeof(AudioSource)).tag = "MusicSource";
		dataManager data = new GameObject("mainCtrl").AddComponent<dataManager>();
		Host.Frame();
		return data;
	}

	public static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent) go.transform.parent = parent;
		return go;
	}

	/// <summary>GUITextures named as listed, each with a non-zero editor inset.</summary>
	public static List<GUITexture> Textures(Transform parent, params string[] names)
	{
		var list = new List<GUITexture>();
		foreach (string name in names)
		{
			GUITexture g = Make(name, parent, typeof(GUITexture)).guiTexture;
			g.pixelInset = new Rect(0, 0, 100, 50);
			list.Add(g);
		}
		return list;
	}

	public static List<GUIText> Texts(Transform parent, params string[] names)
	{
		var list = new List<GUIText>();
		foreach (string name in names) list.Add(Make(name, parent, typeof(GUIText)).guiText);
		return list;
	}

	/// <summary>A prefab under a Resources path: an object with the given components, out of the scene.</summary>
	public static GameObject Prefab(string path, params Type[] components)
	{
		var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), components);
		Host.AddResource(path, go);
		return go;
	}

	public static T Asset<T>(string path) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = path.Substring(path.LastIndexOf('/') + 1);
		Host.AddResource(path, asset);
		return asset;
	}

	/// <summary>A finger lifted at the point, for one frame.</summary>
	public static void Tap(Vector2 at, TouchPhase phase = TouchPhase.Ended)
	{
		Host.Touches = new[] { new Touch { position = at, phase = phase, tapCount = 1 } };
		Host.Frame();
	}

	/// <summary>A tap on the middle of a GUI element as it lies on screen now.</summary>
	public static void Tap(GUIElement element, TouchPhase phase = TouchPhase.Ended)
	{
		Tap(element.GetScreenRect().center, phase);
	}

	/// <summary>A click with the mouse at the point: down in one frame, up in the next.</summary>
	public static void Click(Vector2 at)
	{
		Host.MousePosition = at;
		Host.MouseDown.Add(0);
		Host.MouseHeld.Add(0);
		Host.Frame();
		Host.MouseHeld.Remove(0);
		Host.MouseUp.Add(0);
		Host.Frame();
	}
}
