using UnityEngine;
using UnityEngine.Hosting;

namespace Play
{
    /// <summary>The prefabs the campaign's missions (defence, attack, ship, survival, rescue) load by path.</summary>
    public static class MissionPrefabs
    {
        public static void Register()
        {
        }
    }
}
