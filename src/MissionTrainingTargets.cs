/*
 * Runs a timed shooting drill. Init picks by complexity the target positions, the countdown and
 * the health given to each target. It then spawns one target at every position, shows the
 * destroyed/total counter and puts the player at the start pose. OnUpdate counts down and fails
 * the mission at zero, and the player's death fails it too. Each destroy event raises the counter,
 * and the mission ends once it reaches the list length. The bonus pays for the seconds left on the
 * timer.
 */
using System;
using Assets.Scripts.Localization;
using UnityEngine;

public class MissionTrainingTargets : MissionStateBase
{
    /// <summary>
    /// Easy has 9 points. Normal (16) and Hard (25) share the same first eight points and the same
    /// last one.
    /// </summary>
    private readonly Vector3[] targetsPositionsEasy = {
        new Vector3(-250, 150, 700), 
        new Vector3(-450, 140, 450), 
        new Vector3(-575, 130, 300), 
        new Vector3(-550, 120, 190), 
        new Vector3(-445, 210, 150), 
        new Vector3(-175, 80, 150), 
        new Vector3(106, 210, 150), 
        new Vector3(550, 120, 150), 
        new Vector3(-45, 220, -920)
    };

    private readonly Vector3[] targetsPositionsNormal = {
        new Vector3(-250, 150, 700), 
        new Vector3(-450, 140, 450), 
        new Vector3(-575, 130, 300), 
        new Vector3(-550, 120, 190), 
        new Vector3(-445, 210, 150), 
        new Vector3(-175, 80, 150), 
        new Vector3(106, 210, 150), 
        new Vector3(550, 120, 150), 
        new Vector3(850, 130, 260), 
        new Vector3(880, 140, 400), 
        new Vector3(760, 150, 565), 
        new Vector3(570, 150, 525), 
        new Vector3(560, 150, 150), 
        new Vector3(560, 150, -150),
        new Vector3(405, 150, -255), 
        new Vector3(-45, 220, -920)
    };

    private readonly Vector3[] targetsPositionsHard = {
        new Vector3(-250, 150, 700), 
        new Vector3(-450, 140, 450), 
        new Vector3(-575, 130, 300), 
        new Vector3(-550, 120, 190), 
        new Vector3(-445, 210, 150), 
        new Vector3(-175, 80, 150), 
        new Vector3(106, 210, 150), 
        new Vector3(550, 120, 150), 
        new Vector3(850, 130, 260), 
        new Vector3(880, 140, 400), 
        new Vector3(760, 150, 565), 
        new Vector3(570, 150, 525), 
        new Vector3(560, 150, 150), 
        new Vector3(560, 150, -150),
        new Vector3(405, 150, -255), 
        new Vector3(260, 120, -300), 
        new Vector3(240, 90, -445), 
        new Vector3(290, 50, -550),
        new Vector3(500, 50, -570), 
        new Vector3(730, 50, -550), 
        new Vector3(790, 70, -715), 
        new Vector3(730, 50, -805), 
        new Vector3(500, 50, -850), 
        new Vector3(180, 80, -900), 
        new Vector3(-45, 220, -920)
    };

    /// <summary>
    /// Set in Init to one of the three lists; its length is both the target count and the win
    /// threshold.
    /// </summary>
    private Vector3[] targetsPositions;

    private int countDestroyed;
    /// <summary>
    /// Countdown in seconds; what remains when the last target falls sets the bonus.
    /// </summary>
    private float timer;
    private bool isEnd;
    /// <summary>
    /// Health given to every target spawned in LoadTargets.
    /// </summary>
    private float health;

    public override float GetMissionBonus1()
    {
        float result = 0;
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                // For example, Hard finishing with 20 seconds left gives 450 * 20 = 9000; an
                // unmatched complexity returns 0.
                result = 25f * timer;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                result = 100f * timer;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                result = 450f * timer;
                break;
        }
        return result;
    }

    public override float GetMissionEarning()
    {
        // Flat payout per complexity; stays 0 for any other value.
        float result = 0;
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                result = 5000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                result = 10000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                result = 15000;
                break;
        }
        return result;
    }

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                targetsPositions = targetsPositionsEasy;
                // Easy gives 120 seconds, while Normal and Hard both give 90 but use more targets
                // with more health.
                timer = 120;
                health = 1f;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                targetsPositions = targetsPositionsNormal;
                timer = 90;
                health = 45f;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                targetsPositions = targetsPositionsHard;
                timer = 90;
                health = 120f;
                break;
        }
        // Reset before LoadTargets so the counter starts from zero.
        countDestroyed = 0;
        isEnd = false;
        LoadTargets();
        // Shows the starting counter, for example "0\9" on Easy.
        GuiManager.Instance.SetSharText(string.Format("{0}\\{1}", countDestroyed, targetsPositions.Length));
        InitMineHelicopterPosition();
    }

    public override void OnUpdate()
    {
        if (!isEnd)
        {
            timer -= Time.deltaTime;
            // The cast truncates the shown seconds.
            GuiManager.Instance.SetTimer((int)timer);
            if (timer <= 0)
            {
                // Set before the failure so later frames stop counting down.
                isEnd = true;
                OnMissionStateFailed(new EventArgs());
            }
        }
    }

    private void InitMineHelicopterPosition()
    {
        Helicopter helicopter = PlayerFactory.GetMineHelicopter();
        // Same start pose as the ring course lead-in: a fixed point, turned 160 degrees about the
        // up axis.
        helicopter.Transform.position = new Vector3(-340, 150, 1250);
        helicopter.Transform.rotation = Quaternion.identity;
        helicopter.Transform.Rotate(Vector3.up, 160);
        helicopter.HelicopterDied += new EventHandler(OnHelicopterDied);
    }

    private void LoadTargets()
    {
        // One target per position. The integer Random.Range excludes its upper bound, so 0, 1 or 2
        // picks one of three prefabs with equal chance. Each target goes on Team2 with the chosen
        // health.
        foreach (var position in targetsPositions)
        {
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0:
                    {
                        MissionObject target = LoadMissionObject("Objects/Missions/Prefabs/target 1", position, Team.Team2, health, true);
                        target.MissionObjectDestroyed += new EventHandler(OnTargetDestroyed);
                        break;
                    }
                case 1:
                    {
                        MissionObject target = LoadMissionObject("Objects/Missions/Prefabs/target 2", position, Team.Team2, health, true);
                        target.MissionObjectDestroyed += new EventHandler(OnTargetDestroyed);
                        break;
                    }
                case 2:
                    {
                        MissionObject target = LoadMissionObject("Objects/Missions/Prefabs/target 3", position, Team.Team2, health, true);
                        target.MissionObjectDestroyed += new EventHandler(OnTargetDestroyed);
                        break;
                    }
            }
        }
    }

    private void OnHelicopterDied(object sender, EventArgs e)
    {
        // Also stops the countdown in OnUpdate.
        isEnd = true;
        OnMissionStateFailed(new EventArgs());
    }

    /// <summary>
    /// The mission ends once every target on the list is destroyed, and the end flag stops the
    /// timer; extra destroy events go past the total and could raise the end again.
    /// </summary>
    private void OnTargetDestroyed(object sender, EventArgs e)
    {
        countDestroyed++;
        // Updated before the end check so the final count, such as "9\9", is shown.
        GuiManager.Instance.SetSharText(string.Format("{0}\\{1}", countDestroyed, targetsPositions.Length));
        if (countDestroyed >= targetsPositions.Length)
        {
            isEnd = true;
            OnMissionStateEnded(new EventArgs());
        }
    }
}
