using Newtonsoft.Json;
using DDZ.PersonalInfo;

namespace DDZ.PersonalInfo
{
    // <summary>
    // 用户自定义头像数据结构
    // </summary>
    public class CustomAvatarInfo
    {
        // <summary>
        // 验证状态：0-未验证，1-验证中，2-已通过，3-已拒绝
        // </summary>
        public int verifyState { get; set; }
        
        // <summary>
        // 用户上传的头像URL列表（最多12张）
        // </summary>
        public string[] avatarUrlList { get; set; }
        
        // <summary>
        // 开关状态：0-关闭，1-打开
        // </summary>
        public int switchOn { get; set; }
        
        // <summary>
        // 佩戴位置（1-4）
        // </summary>
        public int wearIndex { get; set; }

        // <summary>
        // 头像次数包商品信息
        // </summary>
        public AvatarProductInfo productInfo { get; set; }
    }

    // <summary>
    // 佩戴/取消佩戴自定义头像请求
    // </summary>
    public class UseCustomAvatarActionVo : BaseSendActionVo
    {
        // <summary>
        // 佩戴位置（1-4）
        // </summary>
        public int wearIndex { get; set; }
    }

    // <summary>
    // 头像次数包商品信息
    // </summary>
    public class AvatarProductInfo
    {
        // <summary>
        // 商品ID
        // </summary>
        public string productId { get; set; }
        
        // <summary>
        // 商品名称
        // </summary>
        public string displayName { get; set; }
        
        // <summary>
        // 商品价格（分）
        // </summary>
        public string price { get; set; }
        
        // <summary>
        // 购买类型
        // </summary>
        public string buyType { get; set; }
    }
}
