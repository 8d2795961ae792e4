/*
 * Draws the in-game GUI on each OnGUI pass: the game content, if any, first and then the menu
 * cursor over it.
 */
using Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Utils;

public class GuiMenuInGameManager : UnityBehaviour, IGui
{
    #region IGui implementation

    public void OnGUI()
    {
        if (GameContent.Instance != null)
        {
            GameContent.Instance.DoGui();
        }

        GuiMenuCursor.OnGui();
    }

    #endregion IGui implementation
}
