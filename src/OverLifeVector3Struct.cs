/*
 * Serializable pair of a time and a Vector3 value, which starts at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class OverLifeVector3Struct 
{
    public float time;
    public Vector3 value = Vector3.zero;
}
