/*
 * Loads one asset from a Resources path on the first read of Value and caches it. Destroy resets
 * the cache, so the next read loads again.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils
{
    public class LazyObject<T> where T : Object
    {
        private readonly string path;
        private readonly object loadSynkObject = new object();

        private bool isLoaded;
        private T value;

        public LazyObject(string path)
        {
            this.path = path;
        }

        public T Value
        {
            get
            {
                lock (loadSynkObject)
                {
                    if (!this.isLoaded)
                    {
                        this.LoadObject();
                    }

                    return this.value;
                }
            }
        }

        public void Destroy()
        {
            lock (loadSynkObject)
            {
                this.value = null;
                this.isLoaded = false;
            }
        }

        private void LoadObject()
        {
            lock (loadSynkObject)
			{
                // The as cast yields null when the asset is missing or of another type. isLoaded
                // is still set, so a failed load stays cached as null until Destroy is called.
                this.value = UnityEngine.Resources.Load(this.path) as T;
                this.isLoaded = true;
            }
        }

    }
}
