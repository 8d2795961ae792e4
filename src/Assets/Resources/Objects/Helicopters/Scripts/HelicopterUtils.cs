/*
 * Maps each helicopter model type to a prefab resource path and loads it. There are two families
 * of paths: one used when a helicopter model is built and a " sh" family used for the hangar.
 * HelicopterModel calls LoadHelicopter when no model object is already present. Types not listed
 * in a switch fall back to the Md500 prefab of the matching family.
 */
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    /// <summary>
    /// Resource paths relative to a Resources folder, in pairs: each model has a plain path and a
    /// variant ending in " sh".
    /// </summary>
    public class HelicopterPrefab
    {
        public const string Ah1W = "Objects/Helicopters/Prefabs/heli_ah1w";
        public const string Ah1WSh = "Objects/Helicopters/Prefabs/heli_ah1w sh";
        public const string Ah64 = "Objects/Helicopters/Prefabs/heli_apache";
        public const string Ah64Sh = "Objects/Helicopters/Prefabs/heli_apache sh";
        public const string As332 = "Objects/Helicopters/Prefabs/heli_as332";
        public const string As332Sh = "Objects/Helicopters/Prefabs/heli_as332 sh";
        public const string At99 = "Objects/Helicopters/Prefabs/heli_at99";
        public const string At99Sh = "Objects/Helicopters/Prefabs/heli_at99 sh";
        public const string Ka50 = "Objects/Helicopters/Prefabs/heli_ka50";
        public const string Ka50Sh = "Objects/Helicopters/Prefabs/heli_ka50 sh";
        public const string Ka52 = "Objects/Helicopters/Prefabs/heli_ka52";
        public const string Ka52Sh = "Objects/Helicopters/Prefabs/heli_ka52 sh";
        public const string Ka58 = "Objects/Helicopters/Prefabs/heli_ka58";
        public const string Ka58Sh = "Objects/Helicopters/Prefabs/heli_ka58 sh";
        public const string Md500 = "Objects/Helicopters/Prefabs/heli_md500";
        public const string Md500Sh = "Objects/Helicopters/Prefabs/heli_md500 sh";
        public const string Mi24 = "Objects/Helicopters/Prefabs/heli_mi24";
        public const string Mi24Sh = "Objects/Helicopters/Prefabs/heli_mi24 sh";
        public const string Mi28 = "Objects/Helicopters/Prefabs/heli_mi28";
        public const string Mi28Sh = "Objects/Helicopters/Prefabs/heli_mi28 sh";
        public const string Mi8 = "Objects/Helicopters/Prefabs/heli_mi8";
        public const string Mi8Sh = "Objects/Helicopters/Prefabs/heli_mi8 sh";
        public const string Pah2 = "Objects/Helicopters/Prefabs/heli_pah2";
        public const string Pah2Sh = "Objects/Helicopters/Prefabs/heli_pah2 sh";
        public const string Rah66 = "Objects/Helicopters/Prefabs/heli_comanche";
        public const string Rah66Sh = "Objects/Helicopters/Prefabs/heli_comanche sh";
        public const string Uh1 = "Objects/Helicopters/Prefabs/heli_uh1";
        public const string Uh1Sh = "Objects/Helicopters/Prefabs/heli_uh1 sh";
        public const string Uh60 = "Objects/Helicopters/Prefabs/heli_uh60";
        public const string Uh60Sh = "Objects/Helicopters/Prefabs/heli_uh60 sh";
        public const string X2 = "Objects/Helicopters/Prefabs/heli_x2";
        public const string X2Sh = "Objects/Helicopters/Prefabs/heli_x2 sh";
    }

    /// <summary>
    /// Both loaders share one switch layout and differ only in which member of each path pair they
    /// pick.
    /// </summary>
    public static class HelicopterUtils
    {
        /// <summary>
        /// Picks the plain prefab path for the type and loads it with Resources.Load.
        /// HelicopterModel instantiates the returned object and casts it to GameObject.
        /// </summary>
        public static Object LoadHelicopter(HelicopterModelType helicopterModelType)
        {
            string helicopterModelPath;
            switch (helicopterModelType)
            {
                case HelicopterModelType.Ka52:
                    helicopterModelPath = HelicopterPrefab.Ka52;
                    break;
                case HelicopterModelType.Ka58:
                    helicopterModelPath = HelicopterPrefab.Ka58;
                    break;
                case HelicopterModelType.Mi24:
                    helicopterModelPath = HelicopterPrefab.Mi24;
                    break;
                case HelicopterModelType.Mi28:
                    helicopterModelPath = HelicopterPrefab.Mi28;
                    break;
                case HelicopterModelType.Rah66:
                    helicopterModelPath = HelicopterPrefab.Rah66;
                    break;
                case HelicopterModelType.Ah64:
                    helicopterModelPath = HelicopterPrefab.Ah64;
                    break;
                case HelicopterModelType.Uh1:
                    helicopterModelPath = HelicopterPrefab.Uh1;
                    break;
                case HelicopterModelType.As332:
                    helicopterModelPath = HelicopterPrefab.As332;
                    break;
                case HelicopterModelType.Pah2:
                    helicopterModelPath = HelicopterPrefab.Pah2;
                    break;
                case HelicopterModelType.Ah1W:
                    helicopterModelPath = HelicopterPrefab.Ah1W;
                    break;
                case HelicopterModelType.Mi8:
                    helicopterModelPath = HelicopterPrefab.Mi8;
                    break;
                case HelicopterModelType.Md500:
                    helicopterModelPath = HelicopterPrefab.Md500;
                    break;
                case HelicopterModelType.Ka50:
                    helicopterModelPath = HelicopterPrefab.Ka50;
                    break;
                case HelicopterModelType.Uh60:
                    helicopterModelPath = HelicopterPrefab.Uh60;
                    break;
                case HelicopterModelType.At99:
                    helicopterModelPath = HelicopterPrefab.At99;
                    break;
                case HelicopterModelType.X2:
                    helicopterModelPath = HelicopterPrefab.X2;
                    break;
                // Any enum value not listed above, including values added later, loads the Md500
                // model instead of failing.
                default:
                    helicopterModelPath = HelicopterPrefab.Md500;
                    break;
            }
            // Resources.Load returns null when no asset exists at the path, so a wrong constant
            // shows up only when the caller instantiates the result.
            return UnityEngine.Resources.Load(helicopterModelPath);
        }
        /// <summary>
        /// Same mapping as LoadHelicopter, but it returns the " sh" path of each pair, for the
        /// hangar.
        /// </summary>
        public static Object LoadHelicopterForHangar(HelicopterModelType helicopterModelType)
        {
            string helicopterModelPath;
            switch (helicopterModelType)
            {
                case HelicopterModelType.Ka52:
                    helicopterModelPath = HelicopterPrefab.Ka52Sh;
                    break;
                case HelicopterModelType.Ka58:
                    helicopterModelPath = HelicopterPrefab.Ka58Sh;
                    break;
                case HelicopterModelType.Mi24:
                    helicopterModelPath = HelicopterPrefab.Mi24Sh;
                    break;
                case HelicopterModelType.Mi28:
                    helicopterModelPath = HelicopterPrefab.Mi28Sh;
                    break;
                case HelicopterModelType.Rah66:
                    helicopterModelPath = HelicopterPrefab.Rah66Sh;
                    break;
                case HelicopterModelType.Ah64:
                    helicopterModelPath = HelicopterPrefab.Ah64Sh;
                    break;
                case HelicopterModelType.Uh1:
                    helicopterModelPath = HelicopterPrefab.Uh1Sh;
                    break;
                case HelicopterModelType.As332:
                    helicopterModelPath = HelicopterPrefab.As332Sh;
                    break;
                case HelicopterModelType.Pah2:
                    helicopterModelPath = HelicopterPrefab.Pah2Sh;
                    break;
                case HelicopterModelType.Ah1W:
                    helicopterModelPath = HelicopterPrefab.Ah1WSh;
                    break;
                case HelicopterModelType.Mi8:
                    helicopterModelPath = HelicopterPrefab.Mi8Sh;
                    break;
                case HelicopterModelType.Md500:
                    helicopterModelPath = HelicopterPrefab.Md500Sh;
                    break;
                case HelicopterModelType.Ka50:
                    helicopterModelPath = HelicopterPrefab.Ka50Sh;
                    break;
                case HelicopterModelType.Uh60:
                    helicopterModelPath = HelicopterPrefab.Uh60Sh;
                    break;
                case HelicopterModelType.At99:
                    helicopterModelPath = HelicopterPrefab.At99Sh;
                    break;
                case HelicopterModelType.X2:
                    helicopterModelPath = HelicopterPrefab.X2Sh;
                    break;
                // The fallback matches LoadHelicopter's, so an unknown type gets the Md500 model
                // in both places.
                default:
                    helicopterModelPath = HelicopterPrefab.Md500Sh;
                    break;
            }
            return UnityEngine.Resources.Load(helicopterModelPath);
        }
    }
}
