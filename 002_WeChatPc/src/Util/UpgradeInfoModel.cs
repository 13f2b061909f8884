/*
 * Upgrade details parsed from a successful UpgradeCheck reply and passed to UpgradeWindow.
 */
namespace WeChatPc.Util
{
    public class UpgradeInfoModel
    {
        public string File { get; set; }

        public bool ForceUpdate { get; set; }

        public int ID { get; set; }

        public string UpdateContent { get; set; }

        public int VersionCode { get; set; }

        public string VersionName { get; set; }
    }
}
