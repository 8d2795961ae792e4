/*
 * Holds the asset paths for the loading screen: four full-size level images, plus the loading
 * back, logo, on and off images. All are under GUI/Textures/Menu3 with no file extension.
 */
namespace Irrelevant.Assets.Scripts.Utils
{
    internal class GuiLoadingLevelTextures
    {
        #region Level Loading

        /// <summary>
        /// Because these are const strings, their values are copied into every caller when
        /// compiled.
        /// </summary>
        public const string TextureLevelAirFieldFull = "GUI/Textures/Menu3/MenuLevelAirFieldFull";

        public const string TextureLevelGreateIndustryFull = "GUI/Textures/Menu3/MenuLevelGreateIndustryFull";

        public const string TextureLevelMenuFull = "GUI/Textures/Menu3/MenuLevelMenuFull";

        public const string TextureLevelMexicanGulfFull = "GUI/Textures/Menu3/MenuLevelMexicanGulfFull";

        public const string TextureLoadingBack = "GUI/Textures/Menu3/MenuLoadingBack";

        public const string TextureLoadingLogo = "GUI/Textures/Menu3/MenuLoadingLogo";

        public const string TextureLoadingOff = "GUI/Textures/Menu3/MenuLoadingOff";

        public const string TextureLoadingOn = "GUI/Textures/Menu3/MenuLoadingOn";

        #endregion
    }
}
