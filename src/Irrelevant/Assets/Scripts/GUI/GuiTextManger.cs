/*
 * Creates GuiText objects from prefabs loaded on first use. Each shorter CreateText overload fills
 * in defaults and forwards, ending in the full overload. That overload instantiates the shadowed
 * or plain prefab, takes its GuiText component and calls Init. Defaults are a half-transparent
 * white, centred alignment with a MiddleCenter anchor, and no font, which keeps the prefab's own.
 * The default lifetime of 0 leaves the object alive.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI
{
    public class GuiTextManger
    {
        public static GameObject simpleTextPrefab;
        public static GameObject shadowedTextPrefab;

        public static Shader ShadowedText;
        public static Shader SimpleColoredText;

        private static readonly Color defaultColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);

        public static GuiText CreateText(string text, Vector2 position, float lifeTime = 0, bool isShadowed = false)
        {
            // Forwards to the alignment overload, which supplies defaultColor.
            return CreateText(text, position, TextAlignment.Center, TextAnchor.MiddleCenter, lifeTime, isShadowed);
        }

        public static GuiText CreateText(string text, Vector2 position, UnityEngine.Font font, float lifeTime, bool isShadowed = false)
        {
            return CreateText(text, position, defaultColor, font, lifeTime, isShadowed);
        }

        public static GuiText CreateText(string text, Vector2 position, Color color, float lifeTime = 0, bool isShadowed = false)
        {
            return CreateText(text, position, color, TextAlignment.Center, TextAnchor.MiddleCenter, lifeTime, isShadowed);
        }

        public static GuiText CreateText(string text, Vector2 position, Color color, UnityEngine.Font font, float lifeTime = 0, bool isShadowed = false)
        {
            return CreateText(text, position, color, TextAlignment.Center, TextAnchor.MiddleCenter, font, lifeTime, isShadowed);
        }

        public static GuiText CreateText(string text, Vector2 position, TextAlignment aligment, TextAnchor anchor, float lifetime, bool isShadowed = false)
        {
            return CreateText(text, position, defaultColor, aligment, anchor, lifetime, isShadowed);
        }

        public static GuiText CreateText(string text, Vector2 position, Color color, TextAlignment aligment, TextAnchor anchor, float lifetime = 0, bool isShadowed = false)
        {
            return CreateText(text, position, color, aligment, anchor, null, lifetime, isShadowed);
        }

        public static GuiText CreateText(string text, Vector2 position, Color color, TextAlignment aligment, TextAnchor anchor, UnityEngine.Font font, float lifetime = 0, bool isShadowed = false)
        {
            // Loading re-runs on every call while any of the four statics is still null, for
            // example when a path or shader name is not found.
            if (simpleTextPrefab == null || ShadowedText == null || SimpleColoredText == null || shadowedTextPrefab == null)
                InitTextPrefab();

            GuiText guiText;
            if (isShadowed)
            {
                // The prefab needs a GuiText component for the Init call below to work.
                GameObject gameObject = (GameObject)Object.Instantiate(shadowedTextPrefab);
                guiText = gameObject.GetComponent<GuiText>();
            }
            else
            {
                GameObject gameObject = (GameObject)Object.Instantiate(simpleTextPrefab);
                guiText = gameObject.GetComponent<GuiText>();
            }

            guiText.Init(text, aligment, anchor, position, color, isShadowed, font, lifetime);

            return guiText;
        }

        /// <summary>
        /// Paths are relative to a Resources folder and given without extension, as Resources.Load
        /// expects; the shader names must match the names declared in the shaders themselves.
        /// </summary>
        private static void InitTextPrefab()
        {
            shadowedTextPrefab = (GameObject)UnityEngine.Resources.Load("GUI/Prefabs/GuiTextWithShadow");
            simpleTextPrefab = (GameObject)UnityEngine.Resources.Load("GUI/Prefabs/GuiText");

            ShadowedText = Shader.Find("GuiShaders/GuiShadowedTextRendererShader");
            SimpleColoredText = Shader.Find("GuiShaders/GuiSimpleColorTextRendererShader");
        }

    }
}
