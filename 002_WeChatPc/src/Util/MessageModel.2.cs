/*
 * Status and text pair returned by NetService; the upgrade check treats Status above 0 as success,
 * with JSON in Message.
 */
namespace WeChatPc.Util
{
    public class MessageModel
    {
        private int _status;
        private string _message;
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
