/*
 * Identifies remote procedure calls by explicit numbers from 0 to 16.
 */
namespace Assets.Scripts.Utils
{
    /// <summary>
    /// The numbering has no gaps, and RpcSendPing and RpcSendPong sit next to each other at 5 and
    /// 6.
    /// </summary>
    public enum RpcFunction
    {
        RpcAddScore = 0,
        RpcSetGameInfo = 1,
        RpcHit = 2,
        RpcSpawn = 3,
        RpcLoadLevel = 4,
        RpcSendPing = 5,
        RpcSendPong = 6,
        RpcSynkRating = 7,
        RpcShowHelicopterExplosion = 8,
        RpcShowHelicopterWaterExplosion = 9,
        RpcShowAutoAimingRockerExplosion = 10,
        RpcRoundFinished = 11,
        RpcStartRound = 12,
        RpcSetHelicopterOptions = 13,
        RpcAddChatMessage = 14,
        RpcSendMenuChatMessage = 15,
        RPCInstantiateIRCM = 16
    }
}
