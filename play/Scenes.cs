using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;

namespace Play
{
    /// <summary>
    /// What the game's scenes hold, built as the engine would load them: the boot scene, and the
    /// builders of the scenes that the game loads by name.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Registers the scenes and builds the boot scene.</summary>
        public static void Start()
        {
            Prefabs.Register();
            Levels.Register();
            Host.RegisterScene(Level.Menu.ToString(), BuildMenu);
            Host.RegisterScene(Level.Loading.ToString(), delegate { });
            Host.RegisterScene(Level.NotSupportedDevice.ToString(), BuildNotSupportedDevice);
            Host.BuildScene(BuildBoot);
        }

        /// <summary>
        /// The boot scene. CommonGameObject wakes first: it reads the command line, which decides
        /// whether PlayerFactory loads the menu or this is a dedicated server.
        /// </summary>
        private static void BuildBoot()
        {
            var common = new GameObject("CommonGameObject");
            Add<CommonGameObject>(common).AudioListenerObject = AudioListener();
            Add<CommonGuiObject>(common);

            Add<PlayerFactory>(new GameObject("PlayerFactory")).gameObject.AddComponent<NetworkView>();

            Add<NetworkManager>(new GameObject("NetworkManager"));
            Add<StoreKitManager>(new GameObject("StoreKitManager"));

            var loader = new GameObject("PcLoader");
            var image = new GameObject("image");
            image.transform.parent = loader.transform;
            image.AddComponent<GUITexture>().texture = (Texture) Resources.Load("Splash", typeof (Texture2D));
            Add<PcLoader>(loader);
        }

        private static GameObject AudioListener()
        {
            var listener = new GameObject("AudioListenerObject");
            listener.AddComponent<AudioListener>();
            UnityEngine.Object.DontDestroyOnLoad(listener);
            return listener;
        }

        private static void BuildMenu()
        {
            var pivot = new GameObject("CameraObject");
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.parent = pivot.transform;
            camera.transform.localPosition = new Vector3(0, 5, -30);
            camera.AddComponent<Camera>();

            Add<GuiMenuManager>(new GameObject("GuiMenuManager")).CameraObject = pivot;
            Add<AudioSources>(new GameObject("AudioSources"));
        }

        private static void BuildNotSupportedDevice()
        {
            Add<GuiMenuNotSupportedDevice>(new GameObject("GuiMenuNotSupportedDevice"));
            Add<AudioSources>(new GameObject("AudioSources"));
        }

        /// <summary>Adds a script and fills the asset fields its inspector would hold with blank placeholders.</summary>
        public static T Add<T>(GameObject gameObject) where T : Component
        {
            var component = gameObject.AddComponent<T>();
            FillInspector(component);
            return component;
        }

        /// <summary>
        /// Each empty public (or [SerializeField]) field holding an asset (a clip, font, skin,
        /// texture, material...) gets a blank placeholder named after the field.
        /// </summary>
        public static void FillInspector(Component component)
        {
            for (var type = component.GetType(); type != null && type.Assembly != typeof (Component).Assembly; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.GetCustomAttributes(typeof (SerializeField), true).Length > 0;
                    bool asset = typeof (UnityEngine.Object).IsAssignableFrom(field.FieldType) && !typeof (Component).IsAssignableFrom(field.FieldType) && field.FieldType != typeof (GameObject);
                    if (serialized && asset && field.GetValue(component) == null)
                    {
                        field.SetValue(component, Resources.Load(type.Name + "/" + field.Name, field.FieldType));
                    }
                }
            }
        }
    }
}
