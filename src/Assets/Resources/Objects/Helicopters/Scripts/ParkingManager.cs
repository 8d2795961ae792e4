/*
 * Shows a reversing-distance readout while the helicopter backs up: a sphere cast looks backwards,
 * its hit distance becomes a GUI fraction, and in every other case the readout is hidden.
 */
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public static class ParkingManager
    {
        #region Methods

        public static void Update(Helicopter helicopter)
        {
            if (helicopter.IsDrivingBack)
            {
                // The sphere of radius 10 starts 20 units behind the helicopter and is cast
                // backwards for up to 200 units.
                var ray = new Ray(helicopter.Transform.position - helicopter.Transform.forward.normalized * 20.0f, -helicopter.Transform.forward);

                RaycastHit hit;
                if (Physics.SphereCast(ray, 10.0f, out hit, 200))
                {
                    // The rounded distance times 0.005, capped at 1, is subtracted from 1, so a
                    // hit at 59.6 rounds to 60 and gives 0.7, and a hit at 200 gives 0.
                    GuiManager.Instance.SetParktronicDistance(1.0f - Mathf.Min(Mathf.RoundToInt(hit.distance)*0.005f, 1.0f));
                }
                else
                {
                    GuiManager.Instance.ShowParktronic(false);
                }
            }
            else
            {
                GuiManager.Instance.ShowParktronic(false);
            }
        }

        #endregion
    }
}
