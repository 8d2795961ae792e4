/*
 * Survives scene loads through DontDestroyOnLoad and forwards every Unity OnGUI pass to
 * GuiMenuLoadingLevel.OnGui.
 */
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

public class CommonGuiObject : UnityBehaviour, IGui
{
    public void OnGUI()
    {
        GuiMenuLoadingLevel.OnGui();
    }

    protected override void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
