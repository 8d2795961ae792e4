/*
 * Maps a user id to one of ten fixed colours by taking the id modulo the table length, so ids 3
 * and 13 get the same colour.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI
{
    public class GuiColorManager
    {
        private static readonly Color[] Colors = new[]
        {
            new Color(0.9137255f, 0f, 0f),
            new Color(0.9137255f, 0f, 0.70980394f),
            new Color(0.56078434f, 0f, 0.9137255f),
            new Color(0f, 0.3019608f, 0.9137255f),
            new Color(0f, 0.79607844f, 0.9137255f),
            new Color(0f, 1f, 0.5176471f),
            new Color(0f, 0.5921569f, 0.18039216f),
            new Color(0.5411765f, 0.8509804f, 0f),
            new Color(0.9137255f, 0.85882354f, 0f),
            new Color(0.9098039f, 0.42745098f, 0f),
        };

        public static Color GetColorById(int userId)
        {
            return Colors[userId%Colors.Length];
        }
    }
}
