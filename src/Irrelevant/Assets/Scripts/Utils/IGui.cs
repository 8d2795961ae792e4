/*
 * Lets any implementing object be driven through one parameterless OnGUI call.
 */
namespace Irrelevant.Assets.Scripts.Utils
{
    public interface IGui
    {
        void OnGUI();
    }
}
