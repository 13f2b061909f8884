/*
 * Server reply parsed from JSON; callers treat Status above zero as success.
 */
namespace WeChatPc.Util
{
    public class MessageModel
    {
        public string Message { get; set; }

        public int Status { get; set; }
    }
}
