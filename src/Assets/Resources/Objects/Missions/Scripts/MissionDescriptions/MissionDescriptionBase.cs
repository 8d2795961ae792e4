/*
 * Abstract description of a mission that subclasses fill with names, textures, level, rewards and
 * the mission states built for a MissionManager. They report the outcome through OnMissionWin and
 * OnMissionLose. Each outcome event keeps a single subscription, so a new listener replaces
 * whatever listened before. Subclasses set the bonus values, and anyone can read them. The respawn
 * point defaults to the origin, with the custom point switched off.
 */
using UnityEngine;

namespace Assets.Resources.Objects.Missions.Scripts.MissionDescriptions
{
    public abstract class MissionDescriptionBase
    {
        #region Constants and Fields

        /// <summary>
        /// Defaults to Normal. Subclasses can switch on it to scale rewards, as the attack
        /// mission's experience switch does.
        /// </summary>
        public Irrelevant.Assets.Scripts.Menu.ComplexityDegree ComplexityDegree = Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal;
        /// <summary>
        /// Starts as an empty delegate, so the raise methods have something to call before anyone
        /// subscribes.
        /// </summary>
        private System.EventHandler missionLose = delegate { };
        private System.EventHandler missionWin = delegate { };

        #endregion

        #region Public Events

        public event System.EventHandler MissionLose
        {
            // Subscribing first strips every handler already in the list, the initial empty
            // delegate included, so only the newest subscription stays.
            add
            {
                foreach (var handlerInMulticast in missionLose.GetInvocationList())
                {
                    missionLose -= (System.EventHandler) handlerInMulticast;
                }
                missionLose += value;
            }
            remove
            {
                missionLose -= value;
            }
        }

        public event System.EventHandler MissionWin
        {
            add
            {
                foreach (var handlerInMulticast in missionWin.GetInvocationList())
                {
                    missionWin -= (System.EventHandler) handlerInMulticast;
                }
                missionWin += value;
            }
            remove
            {
                missionWin -= value;
            }
        }

        #endregion

        #region Public Properties

        public abstract string Description { get; }

        public abstract string FullName { get; }

        public abstract Texture Icon { get; }

        public abstract string Key { get; }

        public abstract Level Level { get; }

        public abstract Texture Picture { get; }

        public abstract string ShortName { get; }

        public virtual string Bonus1Label { get { return null; } }

        /// <summary>
        /// Set by subclasses, for example while they compute earnings, and shown alongside
        /// Bonus1Label.
        /// </summary>
        public int Bonus1Value { get; protected set; }

        public virtual string Bonus2Label { get { return null; } }

        public int Bonus2Value { get; protected set; }

        public virtual bool OneTimeExperience
        {
            get { return true; }
        }

        public virtual bool UseCastomRespawnPoint
        {
            get { return false; }
        }

        #endregion

        #region Public Methods and Operators

        public abstract float GetMissionEarning();

        public abstract float GetMissionExperience();

        public virtual Vector3 GetRespawnPoint()
        {
            return Vector3.zero;
        }

        public abstract MissionStateBase[] GetMissionStates(MissionManager manager);

        public void OnMissionLose(System.EventArgs e)
        {
            // Copying to a local means the null check and the call use the same delegate, even if
            // a handler is removed in between.
            System.EventHandler handler = missionLose;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void OnMissionWin(System.EventArgs e)
        {
            System.EventHandler handler = missionWin;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public virtual void OnGUI()
        {
        }

        public abstract void OnUpdate();

        #endregion
    }
}
