/*
 * Looks up helicopter skins: which skins each helicopter model offers, what each costs, which
 * category each belongs to, where its texture lives, and what icon, name and index the menus show
 * for a category. A static table, built once when the class is first used, links each purchasable
 * skin to a data object for its model. The price logic reads the model's gold cost from that table
 * and scales it by the category that GetSkinType reports. BuySkin checks that price against the
 * pilot's gold before handing the purchase to the profile. Most lookups are switch statements that
 * throw ArgumentOutOfRangeException for values they don't list, so a new skin or model has to be
 * added to every switch and to the table together.
 */
namespace Assets.Scripts.World.Players.PilotData.Skins
{
    #region

    using System;
    using System.Collections.Generic;

    using Assets.Resources.Objects.Helicopters.Scripts;
    using Assets.Resources.Objects.Helicopters.Scripts.Info;
    using Assets.Resources.Objects.Helicopters.Scripts.Info.Data;

    using Irrelevant.Assets.Scripts.GuiMenu;

    using UnityEngine;

    #endregion

    /// <summary>
    /// The skin helper.
    /// </summary>
    public static class SkinHelper
    {
        #region Static Fields

        /// <summary>
        ///   The helicopter skins.
        /// </summary>
        private static readonly Dictionary<Skin, HelicopterModelTypeDataBase> HelicopterSkins;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes static members of the <see cref="SkinHelper" /> class.
        /// </summary>
        static SkinHelper()
        {
            // The table holds the 48 purchasable skins, three per model for sixteen models, and
            // Skin.Default is left out on purpose. Dictionary.Add throws on a duplicate key. Here
            // that would happen inside the static constructor, so it would surface as a
            // TypeInitializationException and make every SkinHelper member unusable.
            HelicopterSkins = new Dictionary<Skin, HelicopterModelTypeDataBase>();

            // Each skin gets its own new data instance, even when it shares a model with other
            // skins. Within this class only CostInGold is read from these objects, as the base
            // price in GetPriceForSkin.
            HelicopterSkins.Add(Skin.Ah1WIndividuality, new Ah1WData());
            HelicopterSkins.Add(Skin.Ah1WCamouflage, new Ah1WData());
            HelicopterSkins.Add(Skin.Ah1WChaos, new Ah1WData());

            HelicopterSkins.Add(Skin.Ah64Individuality, new Ah64Data());
            HelicopterSkins.Add(Skin.Ah64Camouflage, new Ah64Data());
            HelicopterSkins.Add(Skin.Ah64Chaos, new Ah64Data());

            HelicopterSkins.Add(Skin.As332Individuality, new As332Data());
            HelicopterSkins.Add(Skin.As332Camouflage, new As332Data());
            HelicopterSkins.Add(Skin.As332Chaos, new As332Data());

            HelicopterSkins.Add(Skin.At99Chaos, new At99Data());
            HelicopterSkins.Add(Skin.At99Individuality, new At99Data());
            HelicopterSkins.Add(Skin.At99Camouflage, new At99Data());

            HelicopterSkins.Add(Skin.Ka50Individuality, new Ka50Data());
            HelicopterSkins.Add(Skin.Ka50Camouflage, new Ka50Data());
            HelicopterSkins.Add(Skin.Ka50Chaos, new Ka50Data());

            HelicopterSkins.Add(Skin.Ka52Individuality, new Ka52Data());
            HelicopterSkins.Add(Skin.Ka52Camouflage, new Ka52Data());
            HelicopterSkins.Add(Skin.Ka52Chaos, new Ka52Data());

            HelicopterSkins.Add(Skin.Ka58Individuality, new Ka58Data());
            HelicopterSkins.Add(Skin.Ka58Camouflage, new Ka58Data());
            HelicopterSkins.Add(Skin.Ka58Chaos, new Ka58Data());

            HelicopterSkins.Add(Skin.Md500Individuality, new Md500Data());
            HelicopterSkins.Add(Skin.Md500Camouflage, new Md500Data());
            HelicopterSkins.Add(Skin.Md500Chaos, new Md500Data());

            HelicopterSkins.Add(Skin.Mi24Camouflage, new Mi24Data());
            HelicopterSkins.Add(Skin.Mi24Individuality, new Mi24Data());
            HelicopterSkins.Add(Skin.Mi24Chaos, new Mi24Data());

            HelicopterSkins.Add(Skin.Mi28Camouflage, new Mi28Data());
            HelicopterSkins.Add(Skin.Mi28Individuality, new Mi28Data());
            HelicopterSkins.Add(Skin.Mi28Chaos, new Mi28Data());

            HelicopterSkins.Add(Skin.Mi8Camouflage, new Mi8Data());
            HelicopterSkins.Add(Skin.Mi8Individuality, new Mi8Data());
            HelicopterSkins.Add(Skin.Mi8Chaos, new Mi8Data());

            HelicopterSkins.Add(Skin.Pah2Camouflage, new Pah2Data());
            HelicopterSkins.Add(Skin.Pah2Individuality, new Pah2Data());
            HelicopterSkins.Add(Skin.Pah2Chaos, new Pah2Data());

            HelicopterSkins.Add(Skin.Rah66Individuality, new Rah66Data());
            HelicopterSkins.Add(Skin.Rah66Camouflage, new Rah66Data());
            HelicopterSkins.Add(Skin.Rah66Chaos, new Rah66Data());

            HelicopterSkins.Add(Skin.Uh1Camouflage, new Uh1Data());
            HelicopterSkins.Add(Skin.Uh1Individuality, new Uh1Data());
            HelicopterSkins.Add(Skin.Uh1Chaos, new Uh1Data());

            HelicopterSkins.Add(Skin.Uh60Camouflage, new Uh60Data());
            HelicopterSkins.Add(Skin.Uh60Individuality, new Uh60Data());
            HelicopterSkins.Add(Skin.Uh60Chaos, new Uh60Data());

            HelicopterSkins.Add(Skin.X2Camouflage, new X2Data());
            HelicopterSkins.Add(Skin.X2Chaos, new X2Data());
            HelicopterSkins.Add(Skin.X2Individuality, new X2Data());
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The buy skin.
        /// </summary>
        /// <param name="skinToBuy">
        /// The skin to buy.
        /// </param>
        public static void BuySkin(Skin skinToBuy)
        {
            // The price comes from GetPriceForSkin, so it already includes the category
            // multiplier, and Skin.Default or any skin missing from the table costs 0.
            var skinPrice = GetPriceForSkin(skinToBuy);
            // An exact match is enough: with 500 gold, a skin priced at 500 passes this check.
            if (Profile.Pilot.Gold >= skinPrice)
            {
                // Only the affordability check happens here. Recording ownership and taking the
                // gold are left to the helicopter's own BuySkin, which is not called when the
                // check fails.
                Profile.Pilot.Helicopter.BuySkin(skinToBuy);
            }
            else
            {
                // The price is passed along with a true flag in an object array, so the message
                // can show the amount that was needed. Nothing is bought on this path.
                GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, skinPrice });
            }
        }

        /// <summary>
        /// The get icon for skin type.
        /// </summary>
        /// <param name="skinType">
        /// The skin type.
        /// </param>
        /// <returns>
        /// texture
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        public static Texture GetIconForSkinType(SkinType skinType)
        {
            // Each category maps to a fixed key in the main menu texture collection owned by the
            // GuiMenuManager singleton. That instance has to exist and hold these keys before this
            // method is called.
            switch (skinType)
            {
                case SkinType.Chaos:
                    return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinChaos"];
                case SkinType.Individuality:
                    return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinIndividuality"];
                case SkinType.Camouflage:
                    return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinCamouflage"];
                case SkinType.Stock:
                    return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinStock"];
                // Any SkinType value outside the four handled categories, including a newly added
                // one, throws instead of returning a null texture.
                default:
                    throw new ArgumentOutOfRangeException("no icon for skinType " + skinType);
            }
        }

        /// <summary>
        /// Returns one fixed integer per skin category: Chaos 2, Individuality 3, Camouflage 4,
        /// Stock 5. Callers get these exact values, so changing them changes what callers see.
        /// </summary>
        public static int GetIndexForSkinType(SkinType skinType)
        {
            switch (skinType)
            {
                case SkinType.Chaos:
                    return 2;
                case SkinType.Individuality:
                    return 3;
                case SkinType.Camouflage:
                    return 4;
                case SkinType.Stock:
                    return 5;
                default:
                    // As with the icon and name lookups, an unlisted category throws, so all three
                    // switches must be extended together.
                    throw new ArgumentOutOfRangeException("no index for skinType " + skinType);
            }
        }

        /// <summary>
        /// Получить имя для типа скина
        /// </summary>
        /// <param name="skinType">
        /// Тип скина
        /// </param>
        /// <returns>
        /// Имя для типа скина
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        public static string GetNameForSkinType(SkinType skinType)
        {
            // Each category has one fixed display string, with Stock used for Skin.Default. The
            // strings are returned as they stand, so any change shows up wherever the name is
            // displayed.
            switch (skinType)
            {
                case SkinType.Chaos:
                    return "CHAOS SТУLE";
                case SkinType.Individuality:
                    return "Individualitу";
                case SkinType.Camouflage:
                    return "Camouflage";
                case SkinType.Stock:
                    return "Stock";
                default:
                    throw new ArgumentOutOfRangeException("no name for skinType " + skinType);
            }
        }

        /// <summary>
        /// The get possible skin list.
        /// </summary>
        /// <param name="helicopterModelType">
        /// The helicopter type.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<Skin> GetPossibleSkinList(HelicopterModelType helicopterModelType)
        {
            // Builds a new list on every call, so callers can change the result without affecting
            // later calls.
            List<Skin> possibleSkinList;
            // Skin.Default is always first, so every model, even an unlisted one, offers at least
            // the stock skin.
            var skinList = new List<Skin> { Skin.Default };
            possibleSkinList = skinList;

            // The order of the three model skins after Default differs between models; for
            // example, X2 lists Chaos first and Ka50 lists Individuality first. Code that reads
            // positions in this list gets different categories for different models.
            switch (helicopterModelType)
            {
                case HelicopterModelType.Ah1W:
                    possibleSkinList.Add(Skin.Ah1WCamouflage);
                    possibleSkinList.Add(Skin.Ah1WIndividuality);
                    possibleSkinList.Add(Skin.Ah1WChaos);
                    break;

                case HelicopterModelType.As332:
                    possibleSkinList.Add(Skin.As332Camouflage);
                    possibleSkinList.Add(Skin.As332Individuality);
                    possibleSkinList.Add(Skin.As332Chaos);
                    break;

                case HelicopterModelType.Ah64:
                    possibleSkinList.Add(Skin.Ah64Camouflage);
                    possibleSkinList.Add(Skin.Ah64Individuality);
                    possibleSkinList.Add(Skin.Ah64Chaos);
                    break;

                case HelicopterModelType.Ka50:
                    possibleSkinList.Add(Skin.Ka50Individuality);
                    possibleSkinList.Add(Skin.Ka50Camouflage);
                    possibleSkinList.Add(Skin.Ka50Chaos);
                    break;

                case HelicopterModelType.X2:
                    possibleSkinList.Add(Skin.X2Chaos);
                    possibleSkinList.Add(Skin.X2Camouflage);
                    possibleSkinList.Add(Skin.X2Individuality);
                    break;

                case HelicopterModelType.Uh60:
                    possibleSkinList.Add(Skin.Uh60Individuality);
                    possibleSkinList.Add(Skin.Uh60Camouflage);
                    possibleSkinList.Add(Skin.Uh60Chaos);
                    break;

                case HelicopterModelType.Rah66:
                    possibleSkinList.Add(Skin.Rah66Individuality);
                    possibleSkinList.Add(Skin.Rah66Camouflage);
                    possibleSkinList.Add(Skin.Rah66Chaos);
                    break;

                case HelicopterModelType.Ka58:
                    possibleSkinList.Add(Skin.Ka58Individuality);
                    possibleSkinList.Add(Skin.Ka58Camouflage);
                    possibleSkinList.Add(Skin.Ka58Chaos);
                    break;

                case HelicopterModelType.At99:
                    possibleSkinList.Add(Skin.At99Chaos);
                    possibleSkinList.Add(Skin.At99Individuality);
                    possibleSkinList.Add(Skin.At99Camouflage);
                    break;

                case HelicopterModelType.Ka52:
                    possibleSkinList.Add(Skin.Ka52Camouflage);
                    possibleSkinList.Add(Skin.Ka52Individuality);
                    possibleSkinList.Add(Skin.Ka52Chaos);
                    break;

                case HelicopterModelType.Md500:
                    possibleSkinList.Add(Skin.Md500Camouflage);
                    possibleSkinList.Add(Skin.Md500Individuality);
                    possibleSkinList.Add(Skin.Md500Chaos);
                    break;

                case HelicopterModelType.Mi24:
                    possibleSkinList.Add(Skin.Mi24Camouflage);
                    possibleSkinList.Add(Skin.Mi24Individuality);
                    possibleSkinList.Add(Skin.Mi24Chaos);
                    break;

                case HelicopterModelType.Mi28:
                    possibleSkinList.Add(Skin.Mi28Camouflage);
                    possibleSkinList.Add(Skin.Mi28Individuality);
                    possibleSkinList.Add(Skin.Mi28Chaos);
                    break;

                case HelicopterModelType.Mi8:
                    possibleSkinList.Add(Skin.Mi8Camouflage);
                    possibleSkinList.Add(Skin.Mi8Individuality);
                    possibleSkinList.Add(Skin.Mi8Chaos);
                    break;

                case HelicopterModelType.Pah2:
                    possibleSkinList.Add(Skin.Pah2Individuality);
                    possibleSkinList.Add(Skin.Pah2Camouflage);
                    possibleSkinList.Add(Skin.Pah2Chaos);
                    break;

                case HelicopterModelType.Uh1:
                    possibleSkinList.Add(Skin.Uh1Camouflage);
                    possibleSkinList.Add(Skin.Uh1Individuality);
                    possibleSkinList.Add(Skin.Uh1Chaos);
                    break;
            }

            // A model type missing from the switch falls through without an error and returns a
            // list holding only Skin.Default.
            return possibleSkinList;
        }

        /// <summary>
        /// Получить цену скина
        /// </summary>
        /// <param name="skin">
        /// Скин
        /// </param>
        /// <returns>
        /// Цена скина
        /// </returns>
        public static int GetPriceForSkin(Skin skin)
        {
            // The base price comes from the static table, not from the skin itself, so all three
            // skins of a model share the same starting cost.
            HelicopterModelTypeDataBase helicopterSkin;
            // Stays 0 when the skin is not in the table, which covers Skin.Default and any skin
            // added to the enum but not to the table.
            var price = 0;
            // GetSkinType is reached only for skins in the table, and every table key is handled
            // there, so this method never throws for an unlisted skin.
            if (HelicopterSkins.TryGetValue(skin, out helicopterSkin))
            {
                price = helicopterSkin.CostInGold;
                // Individuality has no case and keeps the full base price, and Stock cannot reach
                // this point because Skin.Default is not in the table.
                switch (GetSkinType(skin))
                {
                    case SkinType.Camouflage:
                        // Integer division rounds down: a base cost of 1000 gives 500, and 999
                        // gives 499.
                        price /= 2;
                        break;
                    case SkinType.Chaos:
                        // For example, a base cost of 1000 becomes 2000. Multiplying a very large
                        // base cost could overflow int, since the arithmetic is unchecked by
                        // default.
                        price *= 2;
                        break;
                }
            }

            // Example: a model with CostInGold 1000 yields 500 for Camouflage, 1000 for
            // Individuality and 2000 for Chaos.
            return price;
        }

        /// <summary>
        /// The get skin texture path.
        /// </summary>
        /// <param name="skin">
        /// The skin.
        /// </param>
        /// <param name="helicopterModelType">
        /// The helicopter type.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetSkinTexturePath(Skin skin, HelicopterModelType helicopterModelType)
        {
            // Only Skin.Default uses helicopterModelType; every other skin ignores it, so passing
            // a mismatched model for a named skin still returns that skin's own path.
            switch (skin)
            {
                // The stock texture depends on the model, so it comes from the separate per-model
                // lookup below.
                case Skin.Default:
                    return GetDefaultSkinTexturePath(helicopterModelType);
                // The numeric suffixes follow one pattern for every model: _1 is Camouflage, _2 is
                // Individuality and _3 is Chaos. The paths are relative and have no file
                // extension.
                case Skin.Ah1WCamouflage:
                    return "Objects/Helicopters/Skins/SkinAh1W_1";
                case Skin.Ah1WIndividuality:
                    return "Objects/Helicopters/Skins/SkinAh1W_2";
                case Skin.Ah1WChaos:
                    return "Objects/Helicopters/Skins/SkinAh1W_3";
                case Skin.As332Individuality:
                    return "Objects/Helicopters/Skins/SkinAs332_2";
                case Skin.As332Camouflage:
                    return "Objects/Helicopters/Skins/SkinAs332_1";
                case Skin.As332Chaos:
                    return "Objects/Helicopters/Skins/SkinAs332_3";
                case Skin.Ah64Camouflage:
                    return "Objects/Helicopters/Skins/SkinAh64_1";
                case Skin.Ah64Individuality:
                    return "Objects/Helicopters/Skins/SkinAh64_2";
                case Skin.Ah64Chaos:
                    return "Objects/Helicopters/Skins/SkinAh64_3";
                case Skin.Ka50Individuality:
                    return "Objects/Helicopters/Skins/SkinKa50_2";
                case Skin.Ka50Chaos:
                    return "Objects/Helicopters/Skins/SkinKa50_3";
                case Skin.Ka50Camouflage:
                    return "Objects/Helicopters/Skins/SkinKa50_1";
                case Skin.X2Individuality:
                    return "Objects/Helicopters/Skins/SkinX2_2";
                case Skin.X2Camouflage:
                    return "Objects/Helicopters/Skins/SkinX2_1";
                case Skin.X2Chaos:
                    return "Objects/Helicopters/Skins/SkinX2_3";
                case Skin.Uh60Camouflage:
                    return "Objects/Helicopters/Skins/SkinUh60_1";
                case Skin.Uh60Individuality:
                    return "Objects/Helicopters/Skins/SkinUh60_2";
                case Skin.Uh60Chaos:
                    return "Objects/Helicopters/Skins/SkinUh60_3";
                case Skin.Rah66Individuality:
                    return "Objects/Helicopters/Skins/SkinRah66_2";
                case Skin.Rah66Camouflage:
                    return "Objects/Helicopters/Skins/SkinRah66_1";
                case Skin.Rah66Chaos:
                    return "Objects/Helicopters/Skins/SkinRah66_3";
                case Skin.Ka58Camouflage:
                    return "Objects/Helicopters/Skins/SkinKa58_1";
                case Skin.Ka58Individuality:
                    return "Objects/Helicopters/Skins/SkinKa58_2";
                case Skin.Ka58Chaos:
                    return "Objects/Helicopters/Skins/SkinKa58_3";
                case Skin.At99Chaos:
                    return "Objects/Helicopters/Skins/SkinAt99_3";
                case Skin.At99Individuality:
                    return "Objects/Helicopters/Skins/SkinAt99_2";
                case Skin.At99Camouflage:
                    return "Objects/Helicopters/Skins/SkinAt99_1";
                case Skin.Ka52Individuality:
                    return "Objects/Helicopters/Skins/SkinKa52_2";
                case Skin.Ka52Camouflage:
                    return "Objects/Helicopters/Skins/SkinKa52_1";
                case Skin.Ka52Chaos:
                    return "Objects/Helicopters/Skins/SkinKa52_3";
                case Skin.Md500Individuality:
                    return "Objects/Helicopters/Skins/SkinMd500_2";
                case Skin.Md500Camouflage:
                    return "Objects/Helicopters/Skins/SkinMd500_1";
                case Skin.Md500Chaos:
                    return "Objects/Helicopters/Skins/SkinMd500_3";
                case Skin.Mi24Camouflage:
                    return "Objects/Helicopters/Skins/SkinMi24_1";
                case Skin.Mi24Individuality:
                    return "Objects/Helicopters/Skins/SkinMi24_2";
                case Skin.Mi24Chaos:
                    return "Objects/Helicopters/Skins/SkinMi24_3";
                case Skin.Mi28Camouflage:
                    return "Objects/Helicopters/Skins/SkinMi28_1";
                case Skin.Mi28Individuality:
                    return "Objects/Helicopters/Skins/SkinMi28_2";
                case Skin.Mi28Chaos:
                    return "Objects/Helicopters/Skins/SkinMi28_3";
                case Skin.Mi8Camouflage:
                    return "Objects/Helicopters/Skins/SkinMi8_1";
                case Skin.Mi8Individuality:
                    return "Objects/Helicopters/Skins/SkinMi8_2";
                case Skin.Mi8Chaos:
                    return "Objects/Helicopters/Skins/SkinMi8_3";
                case Skin.Pah2Individuality:
                    return "Objects/Helicopters/Skins/SkinPah2_2";
                case Skin.Pah2Camouflage:
                    return "Objects/Helicopters/Skins/SkinPah2_1";
                case Skin.Pah2Chaos:
                    return "Objects/Helicopters/Skins/SkinPah2_3";
                case Skin.Uh1Camouflage:
                    return "Objects/Helicopters/Skins/SkinUh1_1";
                case Skin.Uh1Individuality:
                    return "Objects/Helicopters/Skins/SkinUh1_2";
                case Skin.Uh1Chaos:
                    return "Objects/Helicopters/Skins/SkinUh1_3";
                default:
                    // Any skin without a case, such as one newly added to the enum, throws here
                    // instead of returning a path.
                    throw new ArgumentOutOfRangeException("no texture for skin " + skin);
            }
        }

        /// <summary>
        /// Получить тип скина
        /// </summary>
        /// <param name="skin">
        /// Вертолет скина
        /// </param>
        /// <returns>
        /// Скин
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        public static SkinType GetSkinType(Skin skin)
        {
            // Classification is by explicit listing only, with nothing derived from the enum name,
            // so each new skin needs its own case line here.
            switch (skin)
            {
                    // Default skins
                case Skin.Default:
                    // Stock is the only category not in the price table, which is why
                    // GetPriceForSkin never scales a Stock price.
                    return SkinType.Stock;

                    // Camouflage skins
                case Skin.Ah1WCamouflage:
                case Skin.As332Camouflage:
                case Skin.Ah64Camouflage:
                case Skin.Ka50Camouflage:
                case Skin.X2Camouflage:
                case Skin.Uh60Camouflage:
                case Skin.Rah66Camouflage:
                case Skin.Ka58Camouflage:
                case Skin.At99Camouflage:
                case Skin.Ka52Camouflage:
                case Skin.Md500Camouflage:
                case Skin.Mi24Camouflage:
                case Skin.Mi28Camouflage:
                case Skin.Mi8Camouflage:
                case Skin.Pah2Camouflage:
                case Skin.Uh1Camouflage:
                    return SkinType.Camouflage;

                    // Individuality skins
                case Skin.Ah1WIndividuality:
                case Skin.As332Individuality:
                case Skin.Ah64Individuality:
                case Skin.Ka50Individuality:
                case Skin.X2Individuality:
                case Skin.Uh60Individuality:
                case Skin.Rah66Individuality:
                case Skin.Ka58Individuality:
                case Skin.At99Individuality:
                case Skin.Ka52Individuality:
                case Skin.Md500Individuality:
                case Skin.Mi24Individuality:
                case Skin.Mi28Individuality:
                case Skin.Mi8Individuality:
                case Skin.Pah2Individuality:
                case Skin.Uh1Individuality:
                    return SkinType.Individuality;

                    // Chaos skins
                case Skin.Ah1WChaos:
                case Skin.As332Chaos:
                case Skin.Ah64Chaos:
                case Skin.Ka50Chaos:
                case Skin.X2Chaos:
                case Skin.Uh60Chaos:
                case Skin.Rah66Chaos:
                case Skin.Ka58Chaos:
                case Skin.At99Chaos:
                case Skin.Ka52Chaos:
                case Skin.Md500Chaos:
                case Skin.Mi24Chaos:
                case Skin.Mi28Chaos:
                case Skin.Mi8Chaos:
                case Skin.Pah2Chaos:
                case Skin.Uh1Chaos:
                    return SkinType.Chaos;
                default:
                    // Also reached by GetPriceForSkin if a skin is added to the static table but
                    // not to this switch. That would make the price lookup throw instead of
                    // returning 0.
                    throw new ArgumentOutOfRangeException("no SkinType for skin " + skin);
            }
        }

        /// <summary>
        /// The has pilot skin.
        /// </summary>
        /// <param name="skin">
        /// The skin.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool HasPilotSkin(Skin skin)
        {
            // Skin.Default counts as owned for every pilot without being stored. Any other skin
            // must be in the skin collection of the pilot's current helicopter, so Profile.Pilot
            // and its helicopter must be set before this is called.
            return (skin == Skin.Default) || Profile.Pilot.Helicopter.Skins.Contains(skin);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The get default skin texture path.
        /// </summary>
        /// <param name="helicopterModelType">
        /// The helicopter type.
        /// </param>
        /// <returns>
        /// The get default skin texture path
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        private static string GetDefaultSkinTexturePath(HelicopterModelType helicopterModelType)
        {
            // Each of the sixteen model types has exactly one stock texture path. The file names
            // do not follow a shared pattern, so each one has to be written out by hand.
            switch (helicopterModelType)
            {
                case HelicopterModelType.Ka52:
                    return "Objects/Helicopters/Textures/ka 52 map";
                case HelicopterModelType.Ka58:
                    return "Objects/Helicopters/Textures/ka-58 map";
                case HelicopterModelType.Mi24:
                    return "Objects/Helicopters/Textures/mi-24 map";
                case HelicopterModelType.Mi28:
                    return "Objects/Helicopters/Textures/Mi28_difus";
                case HelicopterModelType.Ah64:
                    return "Objects/Helicopters/Textures/apache map";
                case HelicopterModelType.Uh1:
                    return "Objects/Helicopters/Textures/uh-1map";
                case HelicopterModelType.Rah66:
                    return "Objects/Helicopters/Textures/comanch map";
                case HelicopterModelType.As332:
                    return "Objects/Helicopters/Textures/AS-332";
                case HelicopterModelType.Pah2:
                    return "Objects/Helicopters/Textures/PAH-2";
                case HelicopterModelType.Ah1W:
                    return "Objects/Helicopters/Textures/AH-1W ";
                case HelicopterModelType.Mi8:
                    return "Objects/Helicopters/Textures/mi8";
                case HelicopterModelType.Md500:
                    return "Objects/Helicopters/Textures/md 500 map";
                case HelicopterModelType.Ka50:
                    return "Objects/Helicopters/Textures/Ka50-grey";
                case HelicopterModelType.Uh60:
                    return "Objects/Helicopters/Textures/uh-60 map";
                case HelicopterModelType.At99:
                    return "Objects/Helicopters/Textures/AT_map";
                case HelicopterModelType.X2:
                    return "Objects/Helicopters/Textures/Rider_map";
                default:
                    // An unlisted model type throws here. GetSkinTexturePath(Skin.Default, model)
                    // therefore throws for that model as well.
                    throw new ArgumentOutOfRangeException("no default skin path for " + helicopterModelType);
            }
        }

        #endregion
    }
}
