/*
 * Runs a timed ring course. Init picks a per-complexity table of time bonuses, whose length sets
 * how many rings are used, then calls LoadRing to place the first rings. Each picked-up ring calls
 * LoadRing again, which moves to the next index, adds that ring's seconds to the countdown and
 * spawns the ring two steps ahead. OnUpdate counts down and fails the mission at zero. Running
 * past the table ends the mission as won, and the seconds left set the bonus.
 */
using System;
using Assets.Scripts.Localization;
using UnityEngine;

///<summary>Бег с препятствиями, сложность</summary>
public class MissionTrainingRings : MissionStateBase
{
    /// <summary>
    /// Course points in flight order; only the first timeBonus.Length are spawned, so Easy uses 8,
    /// Normal 15 and Hard all 25.
    /// </summary>
    private readonly Vector3[] ringsPositions = {
        new Vector3(-250, 150, 700), 
        new Vector3(-450, 140, 450), 
        new Vector3(-575, 130, 300), 
        new Vector3(-550, 120, 190), 
        new Vector3(-445, 110, 150), 
        new Vector3(-175, 80, 150), 
        new Vector3(106, 110, 150),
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
        new Vector3(-45, 120, -920)
    };

    /// <summary>
    /// Yaw of each ring, matched to ringsPositions by index; it must be at least as long as the
    /// longest bonus table.
    /// </summary>
    private readonly float[] ringsRotations = {20, 45, 0, 135, 90, 90, 90, 90, 45, 0, -60, 30, 0, 45, 90, 45, 0, -45, 90, -45, 0, 45, 90, 90, 90};

    /// <summary>
    /// Easy: 8 rings, 12 + 7 * 7 = 61 seconds in total.
    /// </summary>
    private readonly float[] timeBonus1 = { 12, 7, 7, 7, 7, 7, 7, 7 };
    /// <summary>
    /// Normal: 15 rings, 6 + 6 * 3 + 8 * 2 = 40 seconds in total.
    /// </summary>
    private readonly float[] timeBonus2 = { 6, 3, 3, 3, 3, 3, 3, 2, 2, 2, 2, 2, 2, 2, 2 };
    /// <summary>
    /// Hard: 25 rings, 4 + 22 * 2 + 2 * 1 = 50 seconds in total.
    /// </summary>
    private readonly float[] timeBonus3 = { 4, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 1, 1 };


    /// <summary>
    /// Index of the ring whose bonus was last granted; Init sets it to -1 so the first LoadRing
    /// lands on 0.
    /// </summary>
    private int currentRingIndex;
    private float[] timeBonus;
    /// <summary>
    /// Countdown that grows by each ring's bonus and shrinks in OnUpdate; whatever remains at the
    /// finish sets the bonus.
    /// </summary>
    private float ringTimer;
    private bool isBegin;
    private bool isEnd;


    public override float GetMissionBonus1()
    {
        float result = 0;
        if (MissionManager != null)
        {
            switch (MissionManager.MissionDescription.ComplexityDegree)
            {
                case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                    // For example, Normal finishing with 4.5 seconds left gives 300 * 4.5 = 1350.
                    // Without a manager, or with an unmatched complexity, it returns 0.
                    result = 25f*ringTimer;
                    break;
                case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                    result = 300f*ringTimer;
                    break;
                case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                    result = 700f*ringTimer;
                    break;
            }
        }
        return result;
    }

    public override float GetMissionEarning()
    {
        // Flat payout per complexity, guarded like the bonus against a missing manager.
        float result = 0;
        if (MissionManager != null)
        {
            switch (MissionManager.MissionDescription.ComplexityDegree)
            {
                case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                    result = 5000;
                    break;
                case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                    result = 10000;
                    break;
                case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                    result = 17000;
                    break;
            }
        }
        return result;
    }

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                timeBonus = timeBonus1;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                timeBonus = timeBonus2;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                timeBonus = timeBonus3;
                break;
        }
        isBegin = true;
        isEnd = false;
        currentRingIndex = -1;
        // The first call grants ring 0's seconds without a pickup and spawns rings 0, 1 and 2.
        LoadRing();
    }

    public void OnHelicopterDied(object sender, EventArgs e)
    {
        // Stops OnUpdate from counting down after the failure.
        isEnd = true;
        OnMissionStateFailed(new EventArgs());
    }

    public override void OnUpdate()
    {
        if (!isEnd)
        {
            if (isBegin)
            {
                // Only runs once Init has set isBegin.
                ringTimer -= Time.deltaTime;
                // The cast truncates, so 3.7 seconds shows as 3.
                GuiManager.Instance.SetTimer((int)ringTimer);
                if (ringTimer <= 0)
                {
                    isEnd = true;
                    OnMissionStateFailed(new EventArgs());
                }
            }
        }
    }

    ///<summary>Загрузка нового кольца</summary>
    private void LoadRing()
    {
        currentRingIndex++;
        // The shown total is one more than the table length: Easy's first call shows "1\9".
        GuiManager.Instance.SetRingText(string.Format("{0}\\{1}", currentRingIndex + 1, timeBonus.Length + 1));
        // Once the index reaches the table length, no ring is left and the mission is complete.
        if (currentRingIndex < timeBonus.Length)
        {
            //Бонус ко времени
            ringTimer += timeBonus[currentRingIndex];
            GuiManager.Instance.AddMessage(string.Format("+{0} " + LocalizationManager.ToLocalizedString(LocalizationKey.MissionRingsSeconds), timeBonus[currentRingIndex]), 1);
            //Создание последующего колольца
            if(currentRingIndex == 0)
            {
                BonusObjectManager.Instance.CreateRingBonusObject(ringsPositions[currentRingIndex],
                    new EventHandler(OnRingPickedUp), ringsRotations[currentRingIndex]);

                BonusObjectManager.Instance.CreateRingBonusObject(ringsPositions[currentRingIndex + 1],
                    new EventHandler(OnRingPickedUp), ringsRotations[currentRingIndex + 1]);
            }
            if (currentRingIndex + 2 < timeBonus.Length)
            {
                BonusObjectManager.Instance.CreateRingBonusObject(ringsPositions[currentRingIndex + 2],
                    new EventHandler(OnRingPickedUp), ringsRotations[currentRingIndex + 2]);
            }
        }
        else
        {
            // The guard lets the ended event fire only once.
            if (!isEnd)
            {
                OnMissionStateEnded(new EventArgs());
            }
            isEnd = true;
        }
    }

    private void OnRingPickedUp(object sender, EventArgs e)
    {
        // Every ring shares this handler and just moves to the next index.
        LoadRing();
    }
}
