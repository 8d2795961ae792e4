/*
 * Plain data for one chat line: its text plus the sender's id and name.
 */
namespace Assets.Scripts.World
{
    public class ChatMessage
    {
        public string Message { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }
    }
}
