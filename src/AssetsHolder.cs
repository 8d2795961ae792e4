using UnityEngine;

/// <summary>
/// Kinds of assets that AssetsHolder finds by name.
/// </summary>
public enum AssetsObjectType
{
    MainMenu
}

/// <summary>
/// Finds an asset of the menu by its name: a GUI prefab when the name says so, else a texture.
/// </summary>
public static class AssetsHolder
{
    public static Object GetObject(AssetsObjectType type, string name)
    {
        return Resources.Load(name.EndsWith("Prefab") ? "GUI/Prefabs/" + name : "Textures/" + name);
    }
}
