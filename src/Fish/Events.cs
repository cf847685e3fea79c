/*
 * Names the string keys for in-game events: screen and canvas changes, popups and tips, sockets,
 * fish and bullets, bosses, verification and audio. The constants are compared by value, so two
 * names holding the same string denote one event. EVT_SCREEN_CHANGE and DEVICE_ORIENTATION share a
 * value, and INNER_FISH_EXIT_DIE holds "INNER_FISH_DIE", not its own name. As C# const fields,
 * their values are copied into each compiled use, so changing a string also requires rebuilding
 * every assembly that references it. The doc comments give the argument layout some events carry.
 */
namespace Fish
{
    public class Events
    {
        /// <summary>
        /// Its value equals that of DEVICE_ORIENTATION below, so code matching on the string cannot
        /// tell the two names apart.
        /// </summary>
        public const string EVT_SCREEN_CHANGE = "DEVICE_ORIENTATION";

        public const string EVT_CANVAS_CHANGE = "CANVAS_CHANGE";
        /// <summary>
        /// Unlike its neighbours, the value is lowercase and differs from the name, so any code
        /// that spells out the string must use exactly "evt_choice_language_finish".
        /// </summary>
        public const string CHOICE_LANGUAGE_FINISH = "evt_choice_language_finish";
        public const string EVT_TOUCH_UP = "EVT_TOUCH_UP";
        
        public const string ROLE_LIST_UPDATE = "ROLE_LIST_UPDATE";

        public const string DEBUG_SHOW_GM_WINDOW = "DEBUG_SHOW_GM_WINDOW";

        public const string ACTIVITY_TIPS_SHOW = "ACTIVITY_TIPS_SHOW";
        public const string ACTIVITY_TIPS_HIDE = "ACTIVITY_TIPS_HIDE";

        public const string COMMON_TIPS_SHOW = "COMMON_TIPS_SHOW";
        public const string COMMON_TIPS_HIDE = "COMMON_TIPS_HIDE";

        public const string UI_POPUP_CLOSE = "UI_POPUP_CLOSE";
        public const string UI_POPUP_CLEAR = "UI_POPUP_CLEAR";
        public const string UI_POPUP_WINDOW = "UI_POPUP_WINDOW";

        /// <summary>
        /// Same string as EVT_SCREEN_CHANGE above.
        /// </summary>
        public const string DEVICE_ORIENTATION = "DEVICE_ORIENTATION";

        /// <summary>
        /// 设置画质，参数 [eQualityQuality]对象
        /// </summary>
        public const string SET_GRAPHIC_QUALITY = "SET_GRAPHIC_QUALITY";
        
        public const string EVT_PERSPECTIVE_CAMERA_INIT = "EVT_PERSPECTIVE_CAMERA_INIT";

        /// <summary>
        /// 进入开启关卡待机背景音乐
        /// </summary>
        public const string SPECIAL_GAME_MUSIC_BGN = "SPECIAL_GAME_MUSIC_BGN";

        /// <summary>
        /// 开奖播放完待机背景音乐
        /// </summary>
        public const string SPECIAL_GAME_MUSIC_END = "SPECIAL_GAME_MUSIC_END";
        
        /// <summary>
        /// 子弹击中鱼
        /// </summary>
        public const string INNER_BULLET_HIT_FISH = "INNER_BULLET_HIT_FISH";
    
        /// <summary>
        /// 鱼进入屏幕
        /// </summary>
        public const string INNER_FISH_IN_SCREEN = "INNER_FISH_IN_SCREEN";
    
        /// <summary>
        /// 鱼出屏幕
        /// </summary>
        public const string INNER_FISH_OUT_SCREEN = "INNER_FISH_OUT_SCREEN";
    
        /// <summary>
        /// 鱼消亡
        /// </summary>
        public const string INNER_FISH_EXIT_DIE = "INNER_FISH_DIE";
        
        /// <summary>
        /// 鱼节点消息
        /// </summary>
        public const string EVT_FISH_NODE_DESTROY = "EVT_FISH_NODE_DESTROY";
        /// <summary>
        /// Holds a different string from INNER_BULLET_HIT_FISH, so the two are separate events
        /// despite the similar names.
        /// </summary>
        public const string EVT_FISH_NODE_BULLET_HIT = "EVT_FISH_NODE_BULLET_HIT";

        /// <summary>
        /// Socket connection states; each value is distinct and equal to its own name.
        /// </summary>
        public const string SOCKET_CONNECT_SUCCESS = "SOCKET_CONNECT_SUCCESS";
        public const string SOCKET_CONNECT_FAILED = "SOCKET_CONNECT_FAILED";
        public const string SOCKET_CONNECT_ERROR = "SOCKET_CONNECT_ERROR";
        public const string SOCKET_NOT_CONNECTED = "SOCKET_NOT_CONNECTED";
        public const string SOCKET_CONNECT_FINISH = "SOCKET_CONNECT_FINISH";
        public const string SOCKET_RECV_HEARTBEAT = "SOCKET_RECV_HEARTBEAT";
        public const string SOCKET_RECONNECTING = "SOCKET_RECONNECTING";

        /// <summary>
        /// Values equal their names, so the string and the constant identifier are interchangeable
        /// for these entries.
        /// </summary>
        public const string APPLICATION_PAUSE = "APPLICATION_PAUSE";
        public const string CHECK_APP_CDN_UPDATE = "CHECK_APP_CDN_UPDATE";
        
        public const string EVT_BOSS_BULLET_TIME = "EVT_BOSS_BULLET_TIME";

        public const string EVT_BOSS_EVENT = "EVT_BOSS_EVENT";

        public const string EVT_SHAKE_SCREEN = "EVT_SHAKE_SCREEN";

        /// <summary>
        /// Boss处理子游戏订单
        /// </summary>
        public const string EVT_DO_ORDER = "EVT_DO_ORDER";
        /// <summary>
        /// 自动旋转炮台指向当前鱼
        /// </summary>
        public const string ROTATE_BATTERY = "ROTATE_BATTERY";
        /// <summary>
        /// 发射当前旋转指向炮台 :[0] uint 当前自己角色的userId;
        /// </summary>
        public const string FIRE_BATTERY = "FIRE_BATTERY";
        /// <summary>
        /// 设置子弹发射炮弹：[0] Bullet 当前子弹对象
        /// </summary>
        public const string PLAYER_FIRE = "PLAYER_FIRE";
        /// <summary>
        /// 末尾炮台开炮：[0] Bullet 当前子弹对象；[1] BulletValue 当前子弹对象
        /// </summary>
        public const string TURRET_FIRE = "TURRET_FIRE";
        /// <summary>
        /// 设置锁定目标：[0] uint 要锁定的鱼ID; [1] uint 角色ID[可传0]
        /// </summary>
        public const string SET_LOCK_MARK = "SET_LOCK_MARK";
        /// <summary>
        /// 冰冻开始 | [0] 冰冻持续毫秒
        /// </summary>
        public const string EVT_FREEZE = "EVT_FREEZE";
        /// <summary>
        /// 冰冻结束
        /// </summary>
        public const string EVT_UNFREEZE = "EVT_UNFREEZE";
        /// <summary>
        ///  Boss处理新鱼 |  [0] BinaryNetComponent
        /// </summary>
        public const string FISH_NEW = "FISH_NEW";
        /// <summary>
        /// Boss处理死鱼 | [0] Fish_Die
        /// </summary>
        public const string FISH_DIE = "FISH_DIE";
        /// <summary>
        /// BOSS播放音效 | [0] {(string)音效,(float)间隔songPlayTime,(int)类型：0不需要间隔判断，1 需要间隔判断}
        /// </summary>
        public const string TRACK_COMING = "TRACK_COMING";
        /// <summary>
        /// 通知年兽移动
        /// </summary>
        public const string EVT_BOSS_YEAR_CATTLE_ROTATE = "EVT_BOSS_YEAR_CATTLE_ROTATE";
        /// <summary>
        /// 开始旋转
        /// </summary>
        public const string EVT_BOSS_YEAR_CATTLE_RUN = "EVT_BOSS_YEAR_CATTLE_RUN";
        public const string EVT_UPGRADE_ON_CLICK_GUIDE = "EVT_UPGRADE_ON_CLICK_GUIDE";

        /// <summary>
        /// 易盾二次验证-情籍校验通过
        /// </summary>
        public const string EVT_YIDUN_CAPTCHA_RETURN = "EVT_YIDUN_CAPTCHA_RETURN";
        /// <summary>
        /// 易盾二次验证-情籍校验有错误
        /// </summary>
        public const string EVT_YIDUN_CAPTCHA_FAILED = "EVT_YIDUN_CAPTCHA_FAILED";
        /// <summary>
        /// 易盾二次验证-活体检测通过
        /// </summary>
        public const string EVT_YIDUN_LIVE_DETECT_RETURN = "EVT_YIDUN_LIVE_DETECT_RETURN";
        /// <summary>
        /// 易盾二次验证-活体检测有错误
        /// </summary>
        public const string EVT_YIDUN_LIVE_DETECT_FAILED = "EVT_YIDUN_LIVE_DETECT_FAILED";

        public const string EVT_CHANGE_PORTRAIT = "EVT_CHANGE_PORTRAIT";

        /// <summary>
        /// 音频重置
        /// </summary>
        public const string AUDIO_RESET = "AUDIO_RESET";
        /// <summary>
        /// 音频播放
        /// </summary>
        public const string AUDIO_PLAY_EFFECT = "AUDIO_PLAY_EFFECT";
        /// <summary>
        /// AudioManager回收3d音效数据
        /// </summary>
        public const string AUDIO_RECYCLE_SOUND_3D = "AUDIO_RECYCLE_SOUND_3D";
    }
}
