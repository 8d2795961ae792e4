/*
 * Maps each model type to a freshly constructed data object. Nothing is cached, so every call
 * allocates, and HelicopterInfo and the stat helpers call it repeatedly, sometimes twice for one
 * result.
 */
using Assets.Resources.Objects.Helicopters.Scripts.Info.Data;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
    public static class HelicopterModelTypeDataFactory
    {
        /// <summary>
        /// Callers can't share state through the result, since each call returns a distinct
        /// instance.
        /// </summary>
        public static HelicopterModelTypeDataBase GetHelicopterModelTypeData(HelicopterModelType helicopterModelType)
        {
            switch (helicopterModelType)
            {
                case HelicopterModelType.Ka52:
                    return new Ka52Data();
                case HelicopterModelType.Ka58:
                    return new Ka58Data();
                case HelicopterModelType.Mi24:
                    return new Mi24Data();
                case HelicopterModelType.Mi28:
                    return new Mi28Data();
                case HelicopterModelType.Ah64:
                    return new Ah64Data();
                case HelicopterModelType.Uh1:
                    return new Uh1Data();
                case HelicopterModelType.Rah66:
                    return new Rah66Data();
                case HelicopterModelType.As332:
                    return new As332Data();
                case HelicopterModelType.Pah2:
                    return new Pah2Data();
                case HelicopterModelType.Ah1W:
                    return new Ah1WData();
                case HelicopterModelType.Mi8:
                    return new Mi8Data();
                case HelicopterModelType.Md500:
                    return new Md500Data();
                case HelicopterModelType.Ka50:
                    return new Ka50Data();
                case HelicopterModelType.Uh60:
                    return new Uh60Data();
                case HelicopterModelType.At99:
                    return new At99Data();
                case HelicopterModelType.X2:
                    return new X2Data();
                // An unmatched type falls back to Md500 data without an error. This includes any
                // enum value the MaxValue scans reach that has no case here.
                default:
                    return new Md500Data();
            }
        }
    }
}
