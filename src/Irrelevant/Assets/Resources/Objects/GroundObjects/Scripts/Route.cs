/*
 * One waypoint: a world position and the Order used to sort waypoints.
 */
using UnityEngine;

namespace Irrelevant.Assets.Resources.Objects.GroundObjects.Scripts
{
    public class Route
    {
        public int Order { get; set; }
        public Vector3 Position { get; set; }
    }
}
