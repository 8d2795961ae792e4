/*
 * Auto-aiming rocket type that adds nothing to ProjectileBase.
 */
using UnityEngine;

public class RocketWithAutoAiming : ProjectileBase {}
