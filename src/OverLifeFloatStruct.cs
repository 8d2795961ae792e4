/*
 * Serializable pair of a time and a float value, with no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class OverLifeFloatStruct 
{
    public float time;
    public float value;
}
