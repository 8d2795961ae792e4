/*
 * A ServerInformation subtype that adds no members. Both constructors, one taking another instance
 * and one taking a string, pass straight to the base class.
 */
namespace Irrelevant.Assets.Scripts.Utils.Network
{
    public class LocalServerInformation : ServerInformation
    {
        #region Constructors (2)

        public LocalServerInformation(ServerInformation serverInformation)
            : base(serverInformation)
        {
        }

        public LocalServerInformation(string serverInformation)
            : base(serverInformation)
        {
        }

        #endregion Constructors
    }
}
