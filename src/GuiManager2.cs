/*
 * Creates one GUI button when the behaviour starts, then logs the frame time on every frame the
 * button reports as pressed. The two-argument InitGuiElement picks a prefab path from the element
 * type. The three-argument overload then loads that prefab, builds the component and initialises
 * it.
 */
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

public class GuiManager2 : UnityBehaviour {
    private GuiButton buttonFireBullet;

    protected override void Start() {
        InitButtonFireBullet();
    }

    private void InitButtonFireBullet() {
        InitGuiElement(out buttonFireBullet, new GuiElementInitParameters { TexturePath = "Textures/ggui house marker", Position = new Vector2(0, 0), Align = new Vector2(0.5f, 0.5f) });
    }

    protected override void Update() {
        if (buttonFireBullet.IsPressed) {
            Debug.Log("touch: " + Time.deltaTime);
        }
    }

    /// <summary>
    /// Only GuiButton and GuiImage map to a prefab path. For any other T, the path passed on stays
    /// null.
    /// </summary>
    public void InitGuiElement<T>(out T element, GuiElementInitParameters initParameters) where T : GuiElementBase {
        string prefabPath = null;

        if (typeof(T) == typeof(GuiButton)) {
            prefabPath = "GUI/Prefabs/GuiButtonPrefab";
        }
        else if (typeof(T) == typeof(GuiImage)) {
            prefabPath = "GUI/Prefabs/GuiImagePrefab";
        }   

        InitGuiElement(out element, initParameters, prefabPath);
    }

    public void InitGuiElement<T>(out T element, GuiElementInitParameters initParameters, string prefabPath) where T : GuiElementBase {
        // Any scale set by the caller is overwritten with 1 before the element is initialised.
        initParameters.Scale = 1;
        element = InstantiateComponent<T>(Resources.Load(prefabPath));
        element.Init(initParameters);
    }
}
