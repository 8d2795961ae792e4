/*
 * Learning message kinds covering controls, weapons, enemy types, health and calibration, with
 * Empty declared last.
 */
namespace Irrelevant.Assets.Scripts.GUI
{
    public enum LearningMessageType
    {
        Moving, 
        Altitude,
        Bullets, 
        Missiles, 
        FireButton, 
        FreeFlight, 
        BulletEnemy, 
        MissileEnemy, 
        AutoAimEnemy, 
        Health,
        Calibrate,
        Empty
    }
}
