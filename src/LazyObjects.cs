/*
 * Keeps a fixed set of LazyObject loaders keyed by the Resources paths given to the constructor.
 * The indexer loads on demand and returns null for an unknown path. Clear drops every cached
 * asset, then calls Resources.UnloadUnusedAssets and forces a garbage collection.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;
using System;

public class LazyObjects<T> where T : UnityEngine.Object
{
    private readonly Dictionary<string, LazyObject<T>> objects;

    public LazyObjects(params string[] texturePaths)
    {
        this.objects = new Dictionary<string, LazyObject<T>>(texturePaths.Length);

        foreach (var texturePath in texturePaths)
        {
            // Dictionary.Add throws ArgumentException if the same path is passed twice.
            this.objects.Add(texturePath, new LazyObject<T>(texturePath));
        }
    }

    public T this[string key]
    {
        get { return this.GetValue(key); }
    }

	public void Clear()
	{
		lock (this.objects)
		{
			foreach (KeyValuePair<string, LazyObject<T>> pair in this.objects)
			{
				pair.Value.Destroy();
			}
		}

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

	}

    private T GetValue(string key)
    {
        T value = null;

        lock (this.objects)
        {
            LazyObject<T> lazyValue;
            if (this.objects.TryGetValue(key, out lazyValue))
            {
                value = lazyValue.Value;
            }
        }

        return value;
    }

}
