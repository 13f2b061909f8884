using System;

namespace WeChatPc.Util
{
   
    /// <summary>
    /// Ajax操作调用
    /// </summary>
    public class MessageModel
    {
        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 提示消息
        /// </summary>
        public string Message { get; set; }

    }

    /// <summary>
    /// 用户
    /// </summary>
    public class Account
    {
        /// <summary>
        /// The DateTime fields below are non-nullable, so a missing value reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 产品Id
        /// </summary>
        public int ProductId { get; set; }
        /// <summary>
        /// 平台token
        /// </summary>
        public string PlatformToken { get; set; }

        /// <summary>
        /// 是否开启
        /// </summary>
        public int IsEnable { get; set; }

        /// <summary>
        /// 登陆时间
        /// </summary>
        public DateTime LastLogin { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }

    /// <summary>
    /// With Newtonsoft.Json's default settings these lower-case names become the JSON keys as
    /// written, so renaming one changes the message.
    /// </summary>
    public class MachineLogModel
    {
        public string model { get; set; }

        public string imei { get; set; }

        public string ver { get; set; }

        public string androidver { get; set; }

        public string uniqueid { get; set; }

        public string machinemac { get; set; }

        /// <summary>
        /// Both ints read 0 when their key is absent from the JSON.
        /// </summary>
        public int chanleid { get; set; }

        public int state { get; set; }
        public string remark { get; set; }
    }

    /// <summary>
    /// 记住的账号，存于 user.txt；两项都经 EcanSecurity 编码
    /// </summary>
    public class LocalAccount
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class FCodeRequestModel
    {
        public int UserId { get; set; }
        public string Imei { get; set; }
        public int OrderCount { get; set; }

        public string OrderNum { get; set; }
        public string InnerOrderNum { get; set; }
        /// <summary>
        /// Decimal keeps amounts such as 0.10 exact, with no binary rounding.
        /// </summary>
        public decimal OrderPrice { get; set; }
        public string FCode { get; set; }


    }

    /// <summary>
    /// Ver is text and Vercode an int; only Vercode orders numerically, since as text "1.10" sorts
    /// before "1.9".
    /// </summary>
    public class UpgradeInfoModel
    {
        /// <summary>
        /// 更新状态 0，刷新，1更新
        /// </summary>
        public int State { get; set; }


        /// <summary>
        /// 版本
        /// </summary>
        public string Ver { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public int Vercode { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string Updatetime { get; set; }
        /// <summary>
        /// 更新内容
        /// </summary>
        public string UpdateContent { get; set; }


        /// <summary>
        /// 更新地址
        /// </summary>
       public string Url { get; set; }


    }
}
