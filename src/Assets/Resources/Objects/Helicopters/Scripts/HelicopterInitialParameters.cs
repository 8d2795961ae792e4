/*
 * Plain data bundle of a helicopter's skin, model type, rank, team, user id and user name.
 */
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public class HelicopterInitialParameters
    {
        public Skin ModelSkin;

        public HelicopterModelType ModelType;

        public Rank Rank;

        public Team Team;

        public int UserId;

        public string UserName;
    }
}
