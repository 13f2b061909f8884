/*
 * Plain data classes with private backing fields, get/set properties, and no validation or logic.
 * MachineLogModel is filled by App.InitData and passed to NetService.SaveMachineLog.
 * UpgradeInfoModel is built by Json.NET from the upgrade check's Message in SettingMenu. Account
 * and FCodeRequestModel carry account and order data. Unset members keep CLR defaults: null for
 * strings, 0 for numbers, and DateTime.MinValue for dates.
 */
using System;

namespace WeChatPc.Util
{
    public class Account
    {
        int _id;
        /// <summary>
        /// 主键
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        string _username;
        /// <summary>
        /// 登录账号
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }

        string _pwd;
        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        string _phone;
        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        int _productid;
        /// <summary>
        /// 所属产品ID
        /// </summary>
        public int ProductId
        {
            get { return _productid; }
            set { _productid = value; }
        }

        string _platformtoken;
        /// <summary>
        /// 平台授权key
        /// </summary>
        public string PlatformToken
        {
            get { return _platformtoken; }
            set { _platformtoken = value; }
        }

        /// <summary>
        /// A plain int rather than a bool; the documented values are 0 and 1, and nothing here
        /// rejects other values.
        /// </summary>
        int _isenable;
        /// <summary>
        /// 是否可用，0-不可用,1-可用
        /// </summary>
        public int IsEnable
        {
            get { return _isenable; }
            set { _isenable = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset LastLogin reads as DateTime.MinValue, not null.
        /// </summary>
        DateTime _lastlogin;
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime LastLogin
        {
            get { return _lastlogin; }
            set { _lastlogin = value; }
        }

        DateTime _createtime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
    }

   /// <summary>
   /// 机器上传日志模型
   /// </summary>
    public class MachineLogModel
    {
        /// <summary>
        /// Receives Environment.OSVersion.Platform as text, for example "Win32NT".
        /// </summary>
        private string _model;

        public string model
        {
            get { return _model; }
            set { _model = value; }
        }
        /// <summary>
        /// Despite the name, InitData stores the PortName registry GUID here.
        /// </summary>
        private string _imei;

        public string imei
        {
            get { return _imei; }
            set { _imei = value; }
        }
        private string _ver;

        public string ver
        {
            get { return _ver; }
            set { _ver = value; }
        }
        /// <summary>
        /// Holds Environment.OSVersion.VersionString, the full operating system version text.
        /// </summary>
        private string _androidver;

        public string androidver
        {
            get { return _androidver; }
            set { _androidver = value; }
        }
        /// <summary>
        /// InitData sets this to an empty string.
        /// </summary>
        private string _uniqueid;

        public string uniqueid
        {
            get { return _uniqueid; }
            set { _uniqueid = value; }
        }
        /// <summary>
        /// MAC address of the last IP-enabled adapter from MachineCode.GetMoAddress, or a single
        /// space when none is found.
        /// </summary>
        private string _machinemac;

        public string machinemac
        {
            get { return _machinemac; }
            set { _machinemac = value; }
        }
        /// <summary>
        /// Parsed from channel.txt in the application's base directory; 0 when the file is missing
        /// or does not hold an integer.
        /// </summary>
        private int _chanleid;

        public int chanleid
        {
            get { return _chanleid; }
            set { _chanleid = value; }
        }
        /// <summary>
        /// InitData sends 0 here.
        /// </summary>
        private int _state;

        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private string _remark;

        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
    }
    /// <summary>
    /// F值申请模型
    /// </summary>
    public class FCodeRequestModel
    {
        /// <summary>
        /// Id of the requesting user; elsewhere, a UtilHelper.UserId of 0 means no one is logged
        /// in.
        /// </summary>
        private int _userid;
        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private string _imei;
        /// <summary>
        /// IMEI
        /// </summary>
        public string Imei
        {
            get { return _imei; }
            set { _imei = value; }
        }
        private int _ordercount;
        /// <summary>
        /// 订单数量
        /// </summary>
        public int OrderCount
        {
            get { return _ordercount; }
            set { _ordercount = value; }
        }
        /// <summary>
        /// Holds the payment provider's transaction number, separate from the internal order number
        /// below; the two are different keys.
        /// </summary>
        private string _ordernum;
        /// <summary>
        /// 支付宝订单流水号
        /// </summary>
        public string OrderNum
        {
            get { return _ordernum; }
            set { _ordernum = value; }
        }
        private string _innerordernum;
        /// <summary>
        /// 内部订单号
        /// </summary>
        public string InnerOrderNum
        {
            get { return _innerordernum; }
            set { _innerordernum = value; }
        }
        /// <summary>
        /// decimal keeps currency amounts exact, so 0.1 + 0.2 equals 0.3 here, which a double would
        /// not give.
        /// </summary>
        private decimal _orderprice;
        /// <summary>
        /// 订单价格
        /// </summary>
        public decimal OrderPrice
        {
            get { return _orderprice; }
            set { _orderprice = value; }
        }
        private string _fcode;
        /// <summary>
        /// 授权码--F值
        /// </summary>
        public string FCode
        {
            get { return _fcode; }
            set { _fcode = value; }
        }
    }
    /// <summary>
    /// 系统升级模型
    /// </summary>
    public class UpgradeInfoModel
    {
        /// <summary>
        /// Documented as 1 for a forced upgrade and 0 otherwise; stored as a plain int with no
        /// check.
        /// </summary>
        private int _state;
        /// <summary>
        /// 是否强制升级 1是0否
        /// </summary>
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }
        private string _ver;
        /// <summary>
        /// 版本号字符串
        /// </summary>
        public string Ver
        {
            get { return _ver; }
            set { _ver = value; }
        }
        private int _vercode;
        public int Vercode
        {
            get { return _vercode; }
            set { _vercode = value; }
        }
        private string _updatetime;
        public string Updatetime
        {
            get { return _updatetime; }
            set { _updatetime = value; }
        }
        /// <summary>
        /// Passed to UpgradeWindow.SetMessageContent for display.
        /// </summary>
        private string _updatecontent;
        /// <summary>
        /// 更新内容
        /// </summary>
        public string UpdateContent
        {
            get { return _updatecontent; }
            set { _updatecontent = value; }
        }
        /// <summary>
        /// Carried to UpgradeWindow with the rest of the model through its upgradeInfoModel field.
        /// </summary>
        private string _url;
        /// <summary>
        /// 升级客户端地址
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
