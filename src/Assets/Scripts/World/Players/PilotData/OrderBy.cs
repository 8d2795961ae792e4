/*
 * Names fifteen pilot statistics to order by: frag counts, weapon accuracies, per-hour and
 * per-game rates, win percentage and flight time.
 */
namespace Assets.Scripts.World.Players.PilotData
{
    public enum OrderBy
    {
        FragsOnBots,
        FragsOnPlayers,
        BulletsAccuracy,
        BulletHitsPerHour,
        AutoRocketsAccuracy,
        AutoRocketHitsPerHour,
        RocketsAccuracy,
        RocketHitsPerHour,
        WonPercent,
        WonPerHour,
        FragsPerGame,
        FragsPerHour,
        DeathsPerHour,
        CrashesPerHour,
        FlightTime
    }
}
