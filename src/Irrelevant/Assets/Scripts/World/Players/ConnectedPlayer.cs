/*
 * Holds a connected player's identifier string, number and team.
 */
namespace Irrelevant.Assets.Scripts.World.Players
{
	public class ConnectedPlayer
	{
		public string Guid
		{
			get;
			set;
		}

		public int Id
		{
			get;
			set;
		}

		public Team Team
		{
			get;
			set;
		}
	}
}
