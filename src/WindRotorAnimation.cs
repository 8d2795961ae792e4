/*
 * Spins wind turbine rotors. It counts WindTowers' children, then looks up a wind_rotor under each
 * of this object's children. Each rotor gets a random starting angle of 1 to 119 degrees and then
 * turns 30 degrees per second about the down axis while WindTowers is assigned.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class WindRotorAnimation : UnityBehaviour
{
    public GameObject WindTowers;

    private List<Transform> windRotors;
    private readonly Vector3 axisToRotateAround = Vector3.down;
    private readonly System.Random random = new System.Random();
    private const int RotationSpeedInDegreesPerSeconds = 30;
 
    /// <summary>
    /// Builds the list on first use if it is still null.
    /// </summary>
    private List<Transform> WindRotors
    {
        get
        {
            if (windRotors == null)
            {
                InitializeWindRotors();
            }
            return windRotors;
        }
    }

    protected override void Awake()
    {
        InitializeWindRotors();
    }

	protected override void Update () 
	{
        if (WindTowers != null)
        {
            RotateWindRotors();
        }
	}

    private void InitializeWindRotors()
    {
        // Awake calls this without a null check, so WindTowers must already be assigned at that
        // point or this line throws.
        int childCount = WindTowers.transform.childCount;
        windRotors = new List<Transform>(childCount);

        for (int i = 0; i < childCount; i++)
        {
        windRotors.Add(transform.GetChild(i).transform.FindChild("wind_rotor"));
        SetInitialRotation(windRotors[i]);
        }
    }

    private void RotateWindRotors()
    {
        foreach (Transform windRotor in WindRotors)
        {
            // At 60 frames per second this is 30 × 1/60 = 0.5 degrees per frame.
            float rotationSpeed = RotationSpeedInDegreesPerSeconds * Time.deltaTime;
            windRotor.Rotate(axisToRotateAround, rotationSpeed);
        }
    }

    private void SetInitialRotation(Transform windRotor)
    {
        const int vectorNotEqualZero = 1;
        // Random.Next excludes the upper bound, so the angle is 1 to 119 degrees, and the lower
        // bound of 1 keeps it above zero.
        int randomInitialRotation = random.Next(vectorNotEqualZero, 120);
        windRotor.Rotate(axisToRotateAround, randomInitialRotation);
    }
}
