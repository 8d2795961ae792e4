using System.Reflection;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;
using UnityEngine.Hosting;

namespace Play
{
    /// <summary>
    /// The prefabs that the game's code loads by path, built from the game's own components with
    /// the children its code finds by name. Meshes and art are blank.
    /// </summary>
    public static class Prefabs
    {
        public static void Register()
        {
            // The hangar models: bodyObject/body (the skin's renderer) with its rotors.
            foreach (var field in typeof (HelicopterPrefab).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var path = (string) field.GetValue(null);
                if (path.EndsWith(" sh"))
                {
                    Host.RegisterResource(path, delegate { return HangarModel(path); });
                }
            }
        }

        private static GameObject HangarModel(string path)
        {
            var model = Host.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
            var body = Child(Child(model, "bodyObject"), "body");
            body.AddComponent<MeshRenderer>();
            Child(body, "rotor");
            Child(body, "rotor_back");
            return model;
        }

        /// <summary>A child object of that name under the parent.</summary>
        public static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }
    }
}
