/*
 * Starts a free-flight round: it changes the map, sets an 18000 stake and deathmatch game type,
 * starts the round, then starts three bots.
 */
using UnityEngine;
using Irrelevant.Assets.Scripts.Menu;

///<summary>Свободный полет</summary>
public class MissionTrainingFreeFly : MissionStateBase
{
    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        MissionDescriptionTrainingFreeFly.ChangeMap();
        Options.RoundStake = 18000;
        Options.GameType = GameType.DeathMatch;
        GameContent.Instance.StartRound();
        GameContent.Instance.StartBot();
        GameContent.Instance.StartBot();
        GameContent.Instance.StartBot();
    }
}
