/*
 * Respawn timer for a taken pickup. It stores the source prefab and position, and each Tick
 * subtracts elapsed time. Respawn is raised on every Tick while the time is at or below zero, so
 * the owner must stop ticking it, as the manager does by removing it.
 */
using System;
using UnityEngine;

public class PickedUpBonusObject
{
    public PickedUpBonusObject(GameObject bonusObject, Vector3 position, float timeToRespawn)
    {
        BonusObject = bonusObject;
        Position = position;
        TimeToRespawn = timeToRespawn;
    }

    public GameObject BonusObject { get; private set; }
    public Vector3 Position { get; private set; }
    private float TimeToRespawn { get; set; }

    public event EventHandler Respawn;

    public void InvokeRespawn(EventArgs e)
    {
        var handler = Respawn;
        if (handler != null) handler(this, e);
    }

    public void Tick(float time)
    {
        TimeToRespawn -= time;
        if (TimeToRespawn <= 0)
        {
            InvokeRespawn(new EventArgs());
        }
    }
}
