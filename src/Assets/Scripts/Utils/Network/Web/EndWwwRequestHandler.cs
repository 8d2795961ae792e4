/*
 * Callback signature that receives the finishing WwwRequest and its result as a string.
 */
namespace Assets.Scripts.Utils.Network.Web
{
    public delegate void EndWwwRequestHandler(WwwRequest sender, string result);    
}
