using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inactive GameObjects holding a T, handed out active; one is given back by setting it inactive.
/// </summary>
public class ObjectPool<T> where T : Component {
	private string name;
	private List<T> items = new List<T>();

	public ObjectPool(string name, int size) {
		this.name = name;
		for (int i = 0; i < size; ++i) Add();
	}
	private T Add() {
		GameObject item = new GameObject(name);
		item.SetActive(false);
		items.Add(item.AddComponent<T>());
		return items[items.Count - 1];
	}
	public T Get() {
		T item = items.Find(delegate(T i) { return !i.gameObject.activeSelf; }) ?? Add();
		item.gameObject.SetActive(true);
		return item;
	}
}
