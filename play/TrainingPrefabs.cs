using UnityEngine;
using UnityEngine.Hosting;

namespace Play
{
    /// <summary>The prefabs the tutorial, learning and training missions load by path.</summary>
    public static class TrainingPrefabs
    {
        public static void Register()
        {
        }
    }
}
