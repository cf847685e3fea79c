using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;
#if !HOTSCRIPT
using UnityEngine.Timeline;
#endif

namespace DDZ
{
    /// <summary>
    /// 斗地主特效名字
    /// </summary>
    public static class FxName
    {
        #region 出牌

        //正常退库
        private const string Top_Path = "dingpai/";
        public const string Normal_Top_S = Top_Path + "dingpai_Normal_S.prefab";
        public const string Normal_Top_L = Top_Path + "dingpai_Normal_L.prefab";

        //飞机
        public const string Feiji = "DDZ_Feiji/DDZ_Feiji.prefab";
        #endregion


        #region 炸弹
        private const string Bomb_Path = "ZhadanEff/";
        public const string BombBomb_Path = Bomb_Path + "BombBlast.prefab";
        public const string BombPath_Path = Bomb_Path + "BombFlyOff.prefab";
        public const string BombPath_Path_My = Bomb_Path + "BombFlyOff_B.prefab";
        public const string BombPath_Path_Left = Bomb_Path + "BombFlyOff_L.prefab";
        public const string BombPath_Path_Right = Bomb_Path + "BombFlyOff_R.prefab";
        public const string BombPath_Path_Opposite = Bomb_Path + "BombFlyOff_T.prefab";




        #endregion

        #region 火箭特效
        private const string Rocket_Path_2D = "RocketEff/";
        //新的火箭飞行特效路径
        public const string NewRocketPath_Path = "DDZ_RocketEff/DDZ_RocketEffectTakeOff.prefab";
        public const string NewRocketBomb_Path = "DDZ_RocketEff/DDZ_RocketEffectBlast.prefab";

        public const string RocketPath_Path = Rocket_Path_2D + "RocketEffectTakeOff.prefab";
        public const string RocketBomb_Path = Rocket_Path_2D + "RocketEffectBlast.prefab";
        //候机厅提测新特效
        public const string RocketStandby_Path = "DDZ_RocketEff/DDZ_RocketEffectStandby.prefab";
        //天尊升级爆炸
        public const string RocketTianzunBomb_Path = Rocket_Path_2D + "RocketTianzunEffectBlast.prefab";

        #endregion

        #region 顺子
        private const string Shunzi_Path = "ShunziEff/";

        public const string Shunzi= Shunzi_Path + "ShunZi.prefab";
        public const string TongTianShun = "tongtianshun/tongtianshun.prefab";
        #endregion

        #region//连对
        private const string Liandui_Path = "LianduiEff/";

        public const string Liandui= Liandui_Path + "Liandui.prefab";
        #endregion

        #region 红方黑方

        public const string RongJie = "DDZ_UI_HeiPai_TY/Hei";
        //chuntian
        public const string ChunTian = "chuntian/chuntian.prefab";
        public const string DzWin = "dizhushengli/dizhushengli.prefab";

        public const string DzLose = "dizhushibai/dizhushibai.prefab";

        public const string NongMinWin = "nongminshengli/nongminshengli.prefab";

        public const string NongMinLose = "nongminshibai/nongminshibai.prefab";

        #endregion

        #region 结算界面

        /// <summary>
        /// 几炸，几就是传入参数
        /// </summary>
        public const string JiZha = "jizha/BombCount_{0}.prefab";

        public const string DizhuMaoMove = "dizhumao/Dizhumao_Appear.prefab";
        public const string DizhuMaoEnd = "dizhumao/Dizhumao_Idle.prefab";

        #endregion

        #region 光

        //就要出完时的警示灯
        public const string WarningLight = "jingshideng/jingshideng.prefab";

        #endregion


        #region 全部二、全部del敌方时的特效
        public const string WildCardConfirm = "laizi/laizi_01.prefab";
        #endregion

        #region
        public const string MingPai = "laizi/mingpai_01.prefab";
        #endregion

        #region 超级加倍
        public const string SuperJiaBei = "chaojijiabei/chaojijiabei.prefab";  
        #endregion

        #region 金色划过的效果
        public const string GoldSwipeLight = "juesepaiwei/jinbixijie_01.prefab";
        #endregion


        #region 2V2 出牌特效
        ///开局
        public const string Team2v2_GameStart = "kaijujiesuan/kaiju.prefab";
        ///自己的上家的下家
        public const string Team2v2_MyOp = "chupaitixing/tixing_fang.prefab";
        ///自己对面的左右手边的两个位置
        public const string Team2v2_LeftRightOp = "chupaitixing/tixing_shu.prefab";
        ///自己对面的正对面
        public const string Team2v2_OppositeOp = "chupaitixing/tixing_heng.prefab";

        ///打完了
        public const string DaWanLe = "dawanla/dawanla.prefab";
        #endregion

        #region 玩家合牌
        public const string XLEffectHuPai = "hupai/DDZ_XL_effect_hupai.prefab";
        public const string XLEffect3DHuPai = "DDZ_3D_hupai_C/DDZ_3D_hupai.prefab";
        /// <summary>
        /// 点&号
        /// </summary>
        public const string XLEffectZhaPai = "Zha/DDZ_effpref_zha.prefab";
        public const string XLHuanPai = "XL_HuanPai/XL_HuanPai.prefab";
        public const string XLEffectZhaPaiText = "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_zha.prefab";
        public const string XLEffectZiMoText = "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo.prefab";
        public const string XLEffectHuPaiText = "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab";
        public const string XLSelfZiMoText = "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo_self.prefab";
        public const string XLSelfHuText = "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he_self.prefab";
        public const string XLEffectHuPai3D = "DDZ_3D_hupai_C/DDZ_3D_hupai.prefab";
        #endregion

        #region 玩家头像
        public const string XLHeadJinZhong = "DDZ_XL_JinZhongZhao_UI/DDZ_7_JinZhongZhao_UI.prefab";
        #endregion

        #region 玩家胡牌爆牌信息特效
        public const string BURST_PREFAB = "DDZ_jx7x_paizhuo_bao/DDZ_jx7x_paizhuo_bao.prefab";
        


        public const string BURST_FULL_SCREEN_PREFAB_1 = "DDZ_7_4xing_yiloutingfeng/DDZ_7_4xing_yiloutingfeng.prefab";

        public const string BURST_FULL_SCREEN_PREFAB_2 = "DDZ_7_6xing_moliyixu/DDZ_7_6xing_moliyixu.prefab";

        public const string BURST_FULL_SCREEN_PREFAB_3 = "DDZ_7_8xing_zhengedaidan/DDZ_7_8xing_zhengedaidan.prefab";

        public const string BURST_FULL_SCREEN_PREFAB_4 = "DDZ_7_10xing_yichujifa/DDZ_7_10xing_yichujifa.prefab";

        public const string BURST_FULL_SCREEN_PREFAB_5 = "DDZ_7_12xing_zhiqiandongfeng/DDZ_7_12xing_zhiqiandongfeng.prefab";

        public const string BURST_BIG_EFFECT_FX_WJQF_PREFAB = "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab";

        public const string BURST_BIG_EFFECT_FX_HSCB_PREFAB = "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab";

        public const string BURST_FULL_SCREEN_HUNDREDFLOWER_1 = "DDZ_HundredFlower/DDZ_QKDS_ChenYuLuoYan/DDZ_7_QKDS_chenyuluoyan.prefab";

        public const string BURST_FULL_SCREEN_HUNDREDFLOWER_2 = "DDZ_HundredFlower/DDZ_QKDS_BiYyueXiuHua/DDZ_7_QKDS_Biyuexiuhua.prefab";

        public const string BURST_FULL_SCREEN_HUNDREDFLOWER_3 = "DDZ_HundredFlower/DDZ_QKDS_JueShiJiaRen/DDZ_7_QKDS_Jueshijiaren.prefab";

        public const string BURST_BIG_EFFECT_FX_MDCG_PREFAB = "DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab";

        public const string BURST_BIG_EFFECT_FX_QKDS_PREFAB = "DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab";
        #endregion

        #region 百花缭乱头炮
        public const string HUNDRED_FLOWER_FIRST_HU = "DDZ_HundredFlower/DDZ_7Xing_qianyao/DDZ_7Xing_qianyao.prefab";
        #endregion


        #region 灵机奇闻美术标准  不同牌面的牌背
        /// <summary>
        /// 牌背名字
        /// </summary>
        public static readonly string[] lingjiCardBackName = new string[] { "天", "地", "玄", "黄", "宇", "宙", "洪", "荒", "日", "月", "盈", "昃", "辰", "宿", "列", "张" };
        #endregion

        #region 特殊效果资源名
        //server端的特殊效果资源名
        public static Dictionary<string, int> serverEffectNames = new Dictionary<string, int>(StringComparer.Ordinal)
        {
            { "XXXXXXXX",0},     //八炸
            { "ABCDEFGH",1},     //八连顺
            { "AAAABBBB",2},     //连炸
            { "AABBCCDD",3},     //连对
            { "XXXXXXYY",4},     //六星炸带对子
            { "XXXXYYYY",5},     //双炸
            { "XXXYYYZZ",6},     //双三条带对子
            { "AAABBBXX",6},     //飞机带翅膀（换牌型）
            { "XXXXYYZZ",7},     //四带二
            { "ABCDEXXX",8},     //五顺带三张
            { "XXXXXYYY",9},     //五星炸带三张
            { "22223333",10},    //消灭2得倍数翻10倍
            { "33333222",10},    //消灭2得倍数翻10倍(换牌型)
            { "22222233",10},    //消灭2得倍数翻10倍 （换牌型2）
            { "22222333",10},    //消灭2得倍数翻10倍 （换牌型3）
            { "33333322",10},    //消灭2得倍数翻10倍（换牌型4）
            { "66666677",11},    //地主三家出牌时有8连6得倍数，翻11倍
            { "77777766",11},   //地主三家出牌时有8连6得倍数，翻11倍（换牌型）
            { "66667777",11},   //地主三家出牌时有8连6得倍数，翻11倍（换牌型2）
            { "66666777",11},   //地主三家出牌时有8连6得倍数，翻11倍（换牌型3）
            { "77777666",11},   //地主三家出牌时有8连6得倍数，翻11倍 （换牌型4）
            { "44444555",12},    //地主三家出牌时有3连5得倍数，翻12倍
            { "55555444",12},   //地主三家出牌时有3连5得倍数，翻12倍 （换牌型）
            { "44444455",12},   //地主三家出牌时有3连5得倍数，翻12倍 （换牌型2）
            { "44445555",12},   //地主三家出牌时有3连5得倍数，翻12倍 （换牌型3）
            { "55555544",12},   //地主三家出牌时有3连5得倍数，翻12倍 （换牌型4）
            { "22228888",13},    //地主三家出牌时有4连2得倍数，翻13倍
            { "QQQQQQJJ",14},    //地主三家出牌时有6连J得倍数，翻14倍
            { "JJJJJJQQ",14},    //地主三家出牌时有6连J得倍数，翻14倍（换牌型）
            { "JJJJJQQQ",14},    //地主三家出牌时有6连J得倍数，翻14倍（换牌型2）
            { "QQQQQJJJ",14},    //地主三家出牌时有6连J得倍数，翻14倍（换牌型3）
            { "JJJJQQQQ",14},    //地主三家出牌时有6连J得倍数，翻14倍（换牌型4）
            { "AAAA2222",15},    //地主队友出牌时有 4连A , 翻15倍
            { "QQQQKKKK",16},    //地主队友出牌时有 4连K , 翻16倍
            { "QQQQQQQQ",17},    //地主队友出牌时有 8连Q , 翻17倍
            { "44444444",18},    //地主队友出牌时有 8连4 , 翻18倍
            { "22222222",19},    //地主队友出牌时有 8连2 , 翻19倍
            { "999910101010",20},   //地主队友出牌时有 3连10 , 翻20倍
            { "KKKKWWWW",21},    //地主队友出牌时有 炸弹加王炸 , 翻21倍
            { "678910JQK",22},   //地主队友出牌时有 十二张顺子 , 翻22倍
            { "99999999",23},    //地主队友出牌时有 8连9 , 翻23倍
            { "AAAAAAAA",24},    //地主队友出牌时有 8连A , 翻24倍
            { "88888888",25},    //地主队友出牌时有 8连8 , 翻25倍
            { "KKKKKKKK",26},    //地主队友出牌时有 8连K , 翻26倍
            { "555510101010",27},   //地主队友出牌时有 4连10 , 翻27倍
            { "77777777",28},    //地主队友出牌时有 8连7 , 翻28倍
            { "1010101010101010",29},  //地主队友出牌时有 8连10 , 翻29倍
            { "AA223344",31},       // 地主三家出牌时有三连二 , 翻31倍
            { "JJJJJJJJ",32},       //地主三家出牌时有8连J , 翻32倍
            { "55555555",33},       //地主三家出牌时有8连5 , 翻33倍
            { "66666666",34},       //地主三家出牌时有8连6 , 翻34倍
            { "33333333",35},       //地主三家出牌时有8连3 , 翻35倍
            { "3333JJJJ",36},       //地主三家出牌时有4连J , 翻36倍
            { "AAAA9999",37},       //地主三家出牌时有4连9 , 翻37倍
            { "11119999",37},       //地主三家出牌时有三连A带三个9 , 翻37倍
            { "44449999",38},       //地主三家出牌时有4连4带4个9 , 翻38倍
            { "pofeng",39},             //破风特效
            { "bajiequqi",40},          //八戒取经特效
            { "dallelorqitian",41},      //大圣齐天特效
            { "huoyanbajiao",42},       //火焰芭蕉特效
            { "lingxiaoshuangsheng",43},//凌霄双圣特效
            { "pantaoshenghui",44},     //蟠桃盛会特效
            { "sihailongwang",45},      //四海龙王特效
            { "qibaochanguang",46},     //七宝禅光特效
            { "santouliubi",47},        //三头六臂特效
            { "shenchuguimo",48},       //神出鬼没特效
            { "huoshaochibi",49},       //火烧赤壁特效
            { "shuiyanqijun",50},       //水淹七军特效
            { "wanjianqifa",51},       //万箭齐发特效
            { "8888KKKK",52},        //地主队友出牌时有 八八炸 , 翻52倍
        };
        #endregion

        #region 全扣大赏的特效
        public static string[] QKDSEffectNames = new string[0];
        #endregion

        public static string padName = "_normal";
        private static string[] _winEffectNames = null;
        private static Dictionary<int, string> _fanxingDic = null;
        private static Dictionary<int, string> _winEffectNameDic = null;
        private static Dictionary<string, string> _cardTypeCollectImg = null;
        private static Dictionary<string, string> _cardTypeCollectEffect = null;
        private static Dictionary<string, string> _cardTypeCollectName = null;
        private static Dictionary<string, float> _cardTypeCollectTime = null;
        private static Dictionary<string, string> _cardTypeCollectVoice = null;
        public static string[] WinEffectNames
        {
            get
            {
                if (_winEffectNames == null)
                {
                    padName = GameCommon.IsPadScreen() ? "_pad" : "_normal";
                    _winEffectNames = new string[]
                    {
                        "DDZ_XL_BaXingZha/DDZ_XL_BaXingZha.prefab",
                        "DDZ_XL_PaiXing_BaTiaoShun/DDZ_XL_BaTiaoShun.prefab",
                        "DDZ_XL_LianZha/DDZ_XL_LianZha.prefab",
                        "DDZ_XL_PaiXing_LianDui/DDZ_XL_PaiXing_LianDui.prefab",
                        "DDZ_XL_PaiXing_LiuXingZhaDaiYiDui/DDZ_XL_PaiXing_LiuXingZhaDaiYiDui.prefab",
                        "DDZ_XL_PaiXing_ShuangZha/DDZ_XL_ShuangZha.prefab",
                        "DDZ_XL_PaiXing_ShuangSanTiaoDaiYiDui/DDZ_XL_PaiXing_ShuangSanTiaoDaiYiDui.prefab",
                        "DDZ_XL_PaiXing_SiDaiEr/DDZ_XL_SiDaiEr.prefab",
                        "DDZ_XL_PaiXing_WuShunDaiSanZhang/DDZ_XL_PaiXing_WuShunDaiSanZhang.prefab",
                        "DDZ_XL_PaiXing_WuXingZhaDaiSanZhang/DDZ_XL_PaiXing_WuXingZhaDaiSanZhang.prefab",
                        "DDZ_ChunSeManYuan/DDZ_ChunSeManYuan_normal.prefab",
                        "DDZ_7_JiaoYangSiHuo/DDZ_7_JiaoYangSiHuo.prefab",
                        "DDZ_XL_WuHuSiHai/DDZ_XL_WuHuSiHai.prefab",
                        "DDZ_XL_ErBaJiaRen/DDZ_XL_ErBaJiaRen.prefab",
                        "DDZ_XL_LangCaiNvMao/DDZ_XL_LangCaiNvMao.prefab",
                        "DDZ_XL_YiJianShuangDiao/DDZ_XL_YiJianShuangDiao.prefab",
                        "DDZ_XL_LongFengChengXiang/DDZ_XL_LongFengChengXiang.prefab",
                        "DDZ_XL_GuoSeTianXiang/DDZ_XL_GuoSeTianXiang.prefab",
                        "DDZ_PaiXing_WeiZhenSiFang/DDZ_PaiXing_WeiZhenSiFang.prefab",
                        "DDZ_XL_QueQiaoXiangHui/DDZ_XL_QueQiaoXiangHui_normal.prefab",
                        "DDZ_XL_DouJiuShiBaiPian/DDZ_XL_DouJiuShiBaiPian.prefab",
                        "DDZ_XL_BaWangZhiLuan/DDZ_XL_BaWangZhiLuan.prefab",
                        "DDZ_PaiXing_TianShunTongHua/DDZ_PaiXing_TianShunTongHua_normal.prefab",
                        "DDZ_XL_JiuTianLanYue/DDZ_XL_JiuTianLanYue.prefab",
                        "DDZ_XL_DengFengZaoJi/DDZ_XL_DengFengZaoJi_normal.prefab",
                        "DDZ_XL_BaBaoFuLu/DDZ_XL_BaBaoFuLu.prefab",
                        "DDZ_XL_shengjunmingzhu_SkeletonData/DDZ_XL_shengjunmingzhu.prefab",
                        "DDZ_7_wuguangshise/DDZ_7_wuguangshise.prefab",
                        "DDZ_XL_QiXingGaoZhao/DDZ_XL_QiXingGaoZhao.prefab",
                        "DDZ_ShiQuanShiMei/DDZ_ShiQuanShiMei.prefab",
                        "DDZ_XL_jinzhongzhao/DDZ_7_jinzhongzhao.prefab",
                        "DDZ_XL_dishunshuanglong/DDZ_XL_dishunshuanglong.prefab",
                        "DDZ_XL_guoshiwushuang/DDZ_XL_guoshiwushuang.prefab",
                        "DDZ_XL_wufulingmen/DDZ_XL_wufulingmen.prefab",
                        "DDZ_XL_hengsaoliuhe/DDZ_XL_hengsaoliuhe.prefab",
                        "DDZ_XL_sanyangkaitai/DDZ_XL_sanyangkaitai.prefab",
                        "DDZ_XL_haolingsanjun/DDZ_XL_haolingsanjun.prefab",
                        "DDZ_XL_yiyanjiuding/DDZ_XL_yiyanjiuding.prefab",
                        "DDZ_2023_newyear_FX_yutubaoxi/DDZ_2023_newyear_FX_yutubaoxi.prefab",
                        "DDZ_xiyou_UI_PoFeng/DDZ_xiyou_UI_PoFeng.prefab",
                        "DDZ_xiyou_bajiequqi/DDZ_xiyou_bajiequqi.prefab",
                        "DDZ_xiyou_dallelorqitian/DDZ_xiyou_dallelorqitian.prefab",
                        "DDZ_xiyou_huoyanbajiao/DDZ_xiyou_huoyanbajiao.prefab",
                        "DDZ_xiyou_lingxiaoshuangsheng/DDZ_xiyou_lingxiaoshuangsheng.prefab",
                        "DDZ_xiyou_pantaoshenghui/DDZ_xiyou_pantaoshenghui.prefab",
                        "DDZ_xiyou_sihailongwang/DDZ_xiyou_sihailongwang.prefab",
                        "DDZ_xiyou_qibaochanguang/DDZ_xiyou_qibaochanguang.prefab",
                        "DDZ_xiyou_santouliubi/DDZ_xiyou_santouliubi.prefab",
                        "DDZ_xiyou_shenchuguimo/DDZ_xiyou_shenchuguimo.prefab",
                        //灵机奇闻的
                        BURST_BIG_EFFECT_FX_HSCB_PREFAB,
                        "DDZ_7_lingji_shuiyanqijun/DDZ_7_lingji_shuiyanqijun.prefab",
                        BURST_BIG_EFFECT_FX_WJQF_PREFAB,

                        //增加炸弹八攻八克的大赏
                        "DDZ_HundredFlower/DDZ_Bagongbake/DDZ_Bagongbake.prefab",
                    };
                }
                return _winEffectNames;
            }
        }
        public static Dictionary<int, string> FanxingDic
        {
            get
            {
                if (_fanxingDic == null)
                {
                    _fanxingDic = new Dictionary<int, string>();
                    _fanxingDic.Add(10, "chunsemanyuan");
                    _fanxingDic.Add(11, "jiaoyangsihuo");
                    _fanxingDic.Add(12, "wuhusihai");
                    _fanxingDic.Add(13, "erbajiaren");
                    _fanxingDic.Add(14, "langcainvmao");
                    _fanxingDic.Add(15, "yijianshuangdiao");
                    _fanxingDic.Add(16, "longfengchengxiang");
                    _fanxingDic.Add(17, "guosetianxiang");
                    _fanxingDic.Add(18, "weizhensifang");
                    _fanxingDic.Add(19, "queqiaoxianghui");
                    _fanxingDic.Add(20, "doujiushibaipian");
                    _fanxingDic.Add(22, "tianshuntonghua");
                    _fanxingDic.Add(23, "jiutianlanyue");
                    _fanxingDic.Add(24, "dengfengzaoji");
                    _fanxingDic.Add(25, "babaofulu");
                    _fanxingDic.Add(26, "shengjunmingzhu");
                    _fanxingDic.Add(27, "wuguangshise");
                    _fanxingDic.Add(28, "qixinggaozhao");
                    _fanxingDic.Add(29, "shiquanshimei");
                    _fanxingDic.Add(31, "dishunshuanglong");
                    _fanxingDic.Add(32, "guoshiwushuang");
                    _fanxingDic.Add(33, "wufulinmen");
                    _fanxingDic.Add(34, "hengsaoliuhe");
                    _fanxingDic.Add(35, "sanyangkaitai");
                    _fanxingDic.Add(36, "haolingsanjun");
                    _fanxingDic.Add(37, "yiyanjiuding");
                    _fanxingDic.Add(52, "bagongbake");
                }
                return _fanxingDic;
            }
        }
        public static Dictionary<int, string> WinEffectNameDic
        {
            get
            {
                if (_winEffectNameDic == null)
                {
                    _winEffectNameDic = new Dictionary<int, string>();
                    _winEffectNameDic.Add(0, "八星炸");
                    _winEffectNameDic.Add(1, "八条顺");
                    _winEffectNameDic.Add(2, "连炸");
                    _winEffectNameDic.Add(3, "连对");
                    _winEffectNameDic.Add(4, "六星炸带一对");
                    _winEffectNameDic.Add(5, "双炸");
                    _winEffectNameDic.Add(6, "双三条带一对");
                    _winEffectNameDic.Add(7, "四带二");
                    _winEffectNameDic.Add(8, "五顺带三张");
                    _winEffectNameDic.Add(9, "五星炸带三张");
                    _winEffectNameDic.Add(10, "春色满园");
                    _winEffectNameDic.Add(11, "骄阳似火");
                    _winEffectNameDic.Add(12, "五湖四海");
                    _winEffectNameDic.Add(13, "二八佳人");
                    _winEffectNameDic.Add(14, "郎才女貌");
                    _winEffectNameDic.Add(15, "一箭双雕");
                    _winEffectNameDic.Add(16, "龙凤呈祥");
                    _winEffectNameDic.Add(17, "国色天香");
                    _winEffectNameDic.Add(18, "威震四方");
                    _winEffectNameDic.Add(19, "鹊桥相会");
                    _winEffectNameDic.Add(20, "斗酒诗百篇");
                    _winEffectNameDic.Add(21, "八王之乱");
                    _winEffectNameDic.Add(22, "天顺同花");
                    _winEffectNameDic.Add(23, "九天揽月");
                    _winEffectNameDic.Add(24, "登峰造极");
                    _winEffectNameDic.Add(25, "八宝福禄");
                    _winEffectNameDic.Add(26, "圣君明主");
                    _winEffectNameDic.Add(27, "五光十色");
                    _winEffectNameDic.Add(28, "七星高照");
                    _winEffectNameDic.Add(29, "十全十美");
                    _winEffectNameDic.Add(30, "金钟罩");
                    _winEffectNameDic.Add(31, "地顺双龙");
                    _winEffectNameDic.Add(32, "国士无双");
                    _winEffectNameDic.Add(33, "五福临门");
                    _winEffectNameDic.Add(34, "横扫六合");
                    _winEffectNameDic.Add(35, "三阳开泰");
                    _winEffectNameDic.Add(36, "号令三军");
                    _winEffectNameDic.Add(37, "一言九鼎");
                    _winEffectNameDic.Add(38, "玉兔报喜");
                    _winEffectNameDic.Add(39, "破封");
                    _winEffectNameDic.Add(40, "八戒娶妻");
                    _winEffectNameDic.Add(41, "大圣齐天");
                    _winEffectNameDic.Add(42, "火焰芭蕉");
                    _winEffectNameDic.Add(43, "凌霄双圣");
                    _winEffectNameDic.Add(44, "蟠桃盛会");
                    _winEffectNameDic.Add(45, "四海龙王");
                    _winEffectNameDic.Add(46, "七宝禅光");
                    _winEffectNameDic.Add(47, "三头六臂");
                    _winEffectNameDic.Add(48, "神出鬼没");
                    _winEffectNameDic.Add(49, "火烧赤壁");
                    _winEffectNameDic.Add(50, "水淹七军");
                    _winEffectNameDic.Add(51, "万箭齐发");
                    _winEffectNameDic.Add(52, "八攻八克");
                }
                return _winEffectNameDic;
            }
        }
        public static void SetScreen()
        {
        }

        #region 牌型收集

        public static Dictionary<string, string> CardTypeCollectImg => _cardTypeCollectImg ?? (_cardTypeCollectImg = new Dictionary<string, string>(StringComparer.Ordinal)
    {
        { "erlianzha", "FanXingShouJi_img_lzddz_ylpx" },//野狼咆哮
        { "sanlianzha", "FanXingShouJi_img_lzddz_mhxs" },//猛虎下山
        { "silianzha", "FanXingShouJi_img_lzddz_fwjt" },//凤舞九天
        { "wulianzha", "FanXingShouJi_img_lzddz_flzt" },//金龙出世
        { "tianshuntonghua", "FanXingShouJi_img_qxp_tsth" },//天顺同花
        { "dishunshuanglong", "FanXingShouJi_img_qxp_dssl" },//地顺双龙
        { "wuguangshise", "FanXingShouJi_img_qxp_wgss" },//五光十色
        { "erbajiaren", "FanXingShouJi_img_qxp_ebjr" },//二八佳人
        { "haolingsanjun", "FanXingShouJi_img_qxp_hlsj" },//号令三军
        { "yiyanjiuding", "FanXingShouJi_img_qxp_yyjd" },//一言九鼎
        { "doujiushibaipian", "FanXingShouJi_img_qxp_djsbp" },//斗酒诗百篇
        { "longfengchengxiang", "FanXingShouJi_img_qxp_lfcx" },//龙凤呈祥
        { "yijianshuangdiao", "FanXingShouJi_img_qxp_yjsd" },//一箭双雕
        { "langcainvmao", "FanXingShouJi_img_qxp_lcnm" },//郎才女貌
        { "jiaoyangsihuo", "FanXingShouJi_img_qxp_jysh" },// 骄阳似火
        { "chunsemanyuan", "FanXingShouJi_img_qxp_csmy" },//春色满园
        { "wuhusihai", "FanXingShouJi_img_qxp_whsh" },//五湖四海
        { "bawangzhiluan", "FanXingShouJi_img_qxp_bwzl" },//八王之乱
        { "jiutianlanyue", "FanXingShouJi_img_qxp_jtly" },//九天揽月
        { "dengfengzaoji", "FanXingShouJi_img_qxp_dfzj" },//登峰造极
        { "queqiaoxianghui", "FanXingShouJi_img_qxp_qqxh" },//鹊桥相会
        { "weizhensifang", "FanXingShouJi_img_qxp_wzsf" },//威震四方
        { "guosetianxiang", "FanXingShouJi_img_qxp_gstx" },//国色天香
        { "qixinggaozhao", "FanXingShouJi_img_qxp_qxgz" },//七星高照
        { "guoshiwushuang", "FanXingShouJi_img_qxp_gsws" },//国士无双
        { "wufulinmen", "FanXingShouJi_img_qxp_wflm" },//五福临门
        { "hengsaoliuhe", "FanXingShouJi_img_qxp_hslh" },//横扫六合
        { "sanyangkaitai", "FanXingShouJi_img_qxp_sykt" },//三阳开泰
        { "shengjunmingzhu", "FanXingShouJi_img_qxp_sjmz" },//圣君明主
        { "shiquanshimei", "FanXingShouJi_img_qxp_sqsm" },//十全十美
        { "babaofulu", "FanXingShouJi_img_qxp_bbfl" },//八宝福禄
        { "yutubaoxi", "FanXingShouJi_img_qxp_ytbx" },//玉兔报喜
    });

        public static Dictionary<string, string> CardTypeCollectEffect => _cardTypeCollectEffect ?? (_cardTypeCollectEffect = new Dictionary<string, string>(StringComparer.Ordinal)
    {
        { "erlianzha", DDZBBEffectLang },//野狼咆哮
        { "sanlianzha", DDZBBEffectBaiHu },//猛虎下山
        { "silianzha", DDZBBEffectFengHuang },//凤舞九天
        { "wulianzha", DDZBBEffectLong },//金龙出世
        { "tianshuntonghua", "DDZ_PaiXing_TianShunTongHua/DDZ_PaiXing_TianShunTongHua_normal.prefab" },//天顺同花
        { "dishunshuanglong", "DDZ_XL_dishunshuanglong/DDZ_XL_dishunshuanglong.prefab" },//地顺双龙
        { "wuguangshise", "DDZ_7_wuguangshise/DDZ_7_wuguangshise.prefab" },//五光十色
        { "erbajiaren", "DDZ_XL_ErBaJiaRen/DDZ_XL_ErBaJiaRen.prefab" },//二八佳人
        { "haolingsanjun", "DDZ_XL_haolingsanjun/DDZ_XL_haolingsanjun.prefab" },//号令三军
        { "yiyanjiuding", "DDZ_XL_yiyanjiuding/DDZ_XL_yiyanjiuding.prefab" },//一言九鼎
        { "doujiushibaipian", "DDZ_XL_DouJiuShiBaiPian/DDZ_XL_DouJiuShiBaiPian.prefab" },//斗酒诗百篇
        { "longfengchengxiang", "DDZ_XL_LongFengChengXiang/DDZ_XL_LongFengChengXiang.prefab" },//龙凤呈祥
        { "yijianshuangdiao", "DDZ_XL_YiJianShuangDiao/DDZ_XL_YiJianShuangDiao.prefab" },//一箭双雕
        { "langcainvmao", "DDZ_XL_LangCaiNvMao/DDZ_XL_LangCaiNvMao.prefab" },//郎才女貌
        { "jiaoyangsihuo", "DDZ_7_JiaoYangSiHuo/DDZ_7_JiaoYangSiHuo.prefab" },//骄阳似火
        { "chunsemanyuan", "DDZ_ChunSeManYuan/DDZ_ChunSeManYuan_normal.prefab" },//春色满园
        { "wuhusihai", "DDZ_XL_WuHuSiHai/DDZ_XL_WuHuSiHai.prefab" },//五湖四海
        { "bawangzhiluan", "DDZ_XL_BaWangZhiLuan/DDZ_XL_BaWangZhiLuan.prefab" },//八王之乱
        { "jiutianlanyue", "DDZ_XL_JiuTianLanYue/DDZ_XL_JiuTianLanYue.prefab" },//九天揽月
        { "dengfengzaoji", "DDZ_XL_DengFengZaoJi/DDZ_XL_DengFengZaoJi_normal.prefab" },//登峰造极
        { "queqiaoxianghui", "DDZ_XL_QueQiaoXiangHui/DDZ_XL_QueQiaoXiangHui_normal.prefab" },//鹊桥相会
        { "weizhensifang", "DDZ_PaiXing_WeiZhenSiFang/DDZ_PaiXing_WeiZhenSiFang.prefab" },//威震四方
        { "guosetianxiang", "DDZ_XL_GuoSeTianXiang/DDZ_XL_GuoSeTianXiang.prefab" },//国色天香
        { "qixinggaozhao", "DDZ_XL_QiXingGaoZhao/DDZ_XL_QiXingGaoZhao.prefab" },//七星高照
        { "guoshiwushuang", "DDZ_XL_guoshiwushuang/DDZ_XL_guoshiwushuang.prefab" },//国士无双
        { "wufulinmen", "DDZ_XL_wufulingmen/DDZ_XL_wufulingmen.prefab" },//五福临门
        { "hengsaoliuhe", "DDZ_XL_hengsaoliuhe/DDZ_XL_hengsaoliuhe.prefab" },//横扫六合
        { "sanyangkaitai", "DDZ_XL_sanyangkaitai/DDZ_XL_sanyangkaitai.prefab" },//三阳开泰
        { "shengjunmingzhu", "DDZ_XL_shengjunmingzhu_SkeletonData/DDZ_XL_shengjunmingzhu.prefab" },//圣君明主
        { "shiquanshimei", "DDZ_ShiQuanShiMei/DDZ_ShiQuanShiMei.prefab" },//十全十美
        { "babaofulu", "DDZ_XL_BaBaoFuLu/DDZ_XL_BaBaoFuLu.prefab" },//八宝福禄
        { "yutubaoxi", "DDZ_2023_newyear_FX_yutubaoxi/DDZ_2023_newyear_FX_yutubaoxi.prefab" },//玉兔报喜
    });

        public static Dictionary<string, string> CardTypeCollectName => _cardTypeCollectName ?? (_cardTypeCollectName = new Dictionary<string, string>(StringComparer.Ordinal)
    {
        {"erlianzha", "野狼咆哮"},
        { "sanlianzha", "猛虎下山" },
        { "silianzha", "凤舞九天" },
        { "wulianzha", "金龙出世" },
        { "tianshuntonghua", "天顺同花" },
        { "dishunshuanglong", "地顺双龙" },
        { "wuguangshise", "五光十色" },
        { "erbajiaren", "二八佳人" },
        { "haolingsanjun", "号令三军" },
        { "yiyanjiuding", "一言九鼎" },
        { "doujiushibaipian", "斗酒诗百篇" },
        { "longfengchengxiang", "龙凤呈祥" },
        { "yijianshuangdiao", "一箭双雕" },
        { "langcainvmao", "郎才女貌" },
        { "jiaoyangsihuo", "骄阳似火" },
        { "chunsemanyuan", "春色满园" },
        { "wuhusihai", "五湖四海" },
        { "bawangzhiluan", "八王之乱" },
        { "jiutianlanyue", "九天揽月" },
        { "dengfengzaoji", "登峰造极" },
        { "queqiaoxianghui", "鹊桥相会" },
        { "weizhensifang", "威震四方" },
        { "guosetianxiang", "国色天香" },
        { "qixinggaozhao", "七星高照" },
        { "guoshiwushuang", "国士无双" },
        { "wufulinmen", "五福临门" },
        { "hengsaoliuhe", "横扫六合" },
        { "sanyangkaitai", "三阳开泰" },
        { "shengjunmingzhu", "圣君明主" },
        { "shiquanshimei", "十全十美" },
        { "babaofulu", "八宝福禄" },
        { "yutubaoxi", "玉兔报喜" },
    });

    public static Dictionary<string, float> CardTypeCollectTime => _cardTypeCollectTime ?? (_cardTypeCollectTime = new Dictionary<string, float>(StringComparer.Ordinal)
    {
        { "erlianzha", 3.0f},
        { "sanlianzha", 2.4f},
        { "silianzha", 2.9f},
        { "wulianzha", 2.9f},
        { "tianshuntonghua", 2.6f},
        { "dishunshuanglong", 3.0f},
        { "wuguangshise", 3.4f},
        { "erbajiaren", 2.5f},
        { "haolingsanjun", 2.5f},
        { "yiyanjiuding", 2.6f},
        { "doujiushibaipian", 2.4f},
        { "longfengchengxiang", 2.0f},
        { "yijianshuangdiao", 2.4f},
        { "langcainvmao", 2.6f},
        { "jiaoyangsihuo", 2.8f},
        { "chunsemanyuan", 3.2f},
        { "wuhusihai", 2.5f},
        { "bawangzhiluan", 2.4f},
        { "jiutianlanyue", 1.7f},
        { "dengfengzaoji", 2.5f},
        { "queqiaoxianghui", 3.0f},
        { "weizhensifang", 2.0f},
        { "guosetianxiang", 2.4f},
        { "qixinggaozhao", 3.1f},
        { "guoshiwushuang", 3.7f},
        { "wufulinmen", 2.4f},
        { "hengsaoliuhe", 3.0f},
        { "sanyangkaitai", 2.5f},
        { "shengjunmingzhu", 3.4f},
        { "shiquanshimei", 2.6f},
        { "babaofulu", 3.0f},
        { "yutubaoxi", 3.0f}
    });

    public static Dictionary<string, string> CardTypeCollectVoice => _cardTypeCollectVoice ?? (_cardTypeCollectVoice = new Dictionary<string, string>(StringComparer.Ordinal)
    {
        { "erlianzha", "ddz_bigbang_effect_lang" },//野狼咆哮
        { "sanlianzha", "ddz_bigbang_effect_baihu" },//猛虎下山
        { "silianzha", "ddz_bigbang_effect_fenghuang" },//凤舞九天
        { "wulianzha", "ddz_bigbang_effect_long" },//金龙出世
        { "tianshuntonghua", "table_voice_texiaoback_15" },//天顺同花
        { "dishunshuanglong", "table_voice_texiaoback_32" },//地顺双龙
        { "wuguangshise", "table_voice_texiaoback_15" },//五光十色
        { "erbajiaren", "table_voice_texiaoback_14" },//二八佳人
        { "haolingsanjun", "table_voice_texiaoback_37" },//号令三军
        { "yiyanjiuding", "table_voice_texiaoback_38" },//一言九鼎
        { "doujiushibaipian", "table_voice_texiaoback_15" },//斗酒诗百篇
        { "longfengchengxiang", "table_voice_texiaoback_15" },//龙凤呈祥
        { "yijianshuangdiao", "table_voice_texiaoback_15" },//一箭双雕
        { "langcainvmao", "table_voice_texiaoback_15" },//郎才女貌
        { "jiaoyangsihuo", "table_voice_texiaoback_15" },//骄阳似火
        { "chunsemanyuan", "table_voice_texiaoback_11" },//春色满园
        { "wuhusihai", "table_voice_texiaoback_13" },//五湖四海
        { "bawangzhiluan", "table_voice_texiaoback_22" },//八王之乱
        { "jiutianlanyue", "table_voice_texiaoback_24" },//九天揽月
        { "dengfengzaoji", "table_voice_texiaoback_25" },//登峰造极
        { "queqiaoxianghui", "table_voice_texiaoback_20" },//鹊桥相会
        { "weizhensifang", "table_voice_texiaoback_19" },//威震四方
        { "guosetianxiang", "table_voice_texiaoback_18" },//国色天香
        { "qixinggaozhao", "table_voice_texiaoback_15" },//七星高照
        { "guoshiwushuang", "table_voice_texiaoback_33" },//国士无双
        { "wufulinmen", "table_voice_texiaoback_34" },//五福临门
        { "hengsaoliuhe", "table_voice_texiaoback_35" },//横扫六合
        { "sanyangkaitai", "table_voice_texiaoback_36" },//三阳开泰
        { "shengjunmingzhu", "table_voice_texiaoback_27" },//圣君明主
        { "shiquanshimei", "table_voice_texiaoback_30" },//十全十美
        { "babaofulu", "table_voice_texiaoback_26" },//八宝福禄
        { "yutubaoxi", "table_voice_texiaoback_39" },//玉兔报喜
    });
        #endregion

        #region 大赏动画对应的字库类型 脚本SendLogCtrl
        public const string DDZBBEffectHuLi = "DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab";
        public const string DDZBBEffectLang = "DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab";
        public const string DDZBBEffectBaiHu = "DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab";
        public const string DDZBBEffectFengHuang = "DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab";
        public const string DDZBBEffectLong = "DDZ_bigbang_Long/DDZ_bigbang_Long.prefab";
        public const string DDZBBEffectXuanWuNew = "DDZ_2024_lianzha_fanxing_xuanwu/DDZ_2024_lianzha_xuanwu.prefab";
        public const string DDZBBEffectBaiHuNew = "DDZ_2024_lianzha_fanxing_baihu/DDZ_2024_lianzha_01_baihu.prefab";
        public const string DDZBBEffectFengHuangNew = "DDZ_2024_lianzha_fanxing_fenghuang/DDZ_2024_lianzha_01_fenghuang.prefab";
        public const string DDZBBEffectLongNew = "DDZ_2024_lianzha_fanxing_long/DDZ_2024_lianzha_01_long.prefab";
        public static Dictionary<int, string> DDZBBEffectZitiDict = new Dictionary<int, string>()
        {
            {2, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_2W.prefab"},
            {4, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_2L.prefab"},
            {5, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_6X.prefab"},
            {6, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_7X.prefab"},
            {7, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_3W.prefab"},
            {8, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_5X2L.prefab"},
            {9, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_3L.prefab"},
            {10, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_8X.prefab"},
            {11, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_4W.prefab"},
            {12, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_6X2L.prefab"},
            {13, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_7X2L.prefab"},
            {14, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_5X3L.prefab"},
            {15, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_4L.prefab"},
            {16, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_8X2L.prefab"},
            {17, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_6X3L.prefab"},
            {18, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_5L.prefab"},
            {19, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_5X4L.prefab"},
            {20, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_7X3L.prefab"},
            {21, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_3_6L.prefab"},
            {22, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_6X4L.prefab"},
            {23, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_8X3L.prefab"},
            {24, "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_5_5X5L.prefab"},
        };
        #endregion

        #region 血流城主抓小贡的左上角效果
        public static Dictionary<int, string> GDYEffectZitiDict = new Dictionary<int, string>()
        {
            {1, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_01.prefab"},
            {2, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_02.prefab"},
            {3, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_03.prefab"},
            {4, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_04.prefab"},
            {5, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_05.prefab"},
            {6, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_06.prefab"},
            {7, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_07.prefab"},
            {8, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_08.prefab"},
            {9, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_09.prefab"},
            {10, "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_lianzha_zi_Ani_010.prefab"},
        };

        /// <summary>
        /// 血流城主，foreach的时候使用
        /// </summary>
        public const string GDYBombEffect01Standby1 = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab";
        public const string GDYBombEffect01Boom1 = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_boom.prefab";
        public const string GDYBombEffect01Standby2 = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab";
        public const string GDYBombEffect01Boom2 = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_boom.prefab";
        public const string GDYBombEffect01Standby3 = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab";
        public const string GDYBombEffect01Boom3 = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_boom.prefab";
        public const string GDYBombEffect02Standby1 = "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab";
        public const string GDYBombEffect02Boom1 = "DDZ_gandengyan_zhadan_4/erlianzha_02_01_zhishengji.prefab";
        public const string GDYBombEffect02Standby2 = "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab";
        public const string GDYBombEffect02Boom2 = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_02_02_boom.prefab";
        public const string GDYBombEffect02Standby3 = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab";
        public const string GDYBombEffect02Boom3 = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidie.prefab";
        public const string GDYBombEffect03Standby1 = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab";
        public const string GDYBombEffect03Boom1 = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_boom.prefab";
        public const string GDYBombEffect03Standby2 = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab";
        public const string GDYBombEffect03Boom2 = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_boom.prefab";
        public const string GDYBombEffect03Standby3 = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab";
        public const string GDYBombEffect03Boom3 = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_boom.prefab";
        public const string GDYBombEffect04Standby1 = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
        public const string GDYBombEffect04Boom1 = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_boom.prefab";

        /// <summary>
        /// 血流城主，手动处理特效的
        /// </summary>
        public const string GDYBombStandbyEffect01Left1 = "GDYBombStandbyEffect01Left1";
        public const string GDYBombStandbyEffect01Right1 = "GDYBombStandbyEffect01Right1";
        public const string GDYBombStandbyEffect01Top1 = "GDYBombStandbyEffect01Top1";

        public const string GDYBombStandbyEffect01Left2 = "GDYBombStandbyEffect01Left2";
        public const string GDYBombStandbyEffect01Right2 = "GDYBombStandbyEffect01Right2";
        public const string GDYBombStandbyEffect01Top2 = "GDYBombStandbyEffect01Top2";

        public const string GDYBombStandbyEffect01Left3 = "GDYBombStandbyEffect01Left3";
        public const string GDYBombStandbyEffect01Right3 = "GDYBombStandbyEffect01Right3";
        public const string GDYBombStandbyEffect01Top3 = "GDYBombStandbyEffect01Top3";

        public const string GDYBombStandbyEffect01Left4 = "GDYBombStandbyEffect01Left4";
        public const string GDYBombStandbyEffect01Right4 = "GDYBombStandbyEffect01Right4";
        public const string GDYBombStandbyEffect01Top4 = "GDYBombStandbyEffect01Top4";
        #endregion


        #region 潮流天下出牌特效，虽然是跟他们的力度有点小，但还是在这里做处理了
        //出牌各自情况
        /// <summary>
        /// 潮流天下，foreach的时候使用
        /// </summary>
        public const string TALVARIOBombEffectStandby_3xingzha = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab";
        public const string TALVARIOBombEffect3xingzha = "DDZ_cltx_3xingzha/DDZ_cltx_3xingzha.prefab";

        public const string TALVARIOBombEffectStandby_4xingzha = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab";
        public const string TALVARIOBombEffect4xingzha = "DDZ_cltx_4xingzha/DDZ_cltx_4xingzha.prefab";

        public const string TALVARIOBombEffectStandby_wangzha = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab";
        public const string TALVARIOBombEffectWangzha = "DDZ_cltx_wangzha/DDZ_cltx_wangzha.prefab";

        public const string TALVARIOBombEffectStandby_xingjian = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
        public const string TALVARIOBombEffectXingjian = "DDZ_cltx_xingjian/DDZ_7wangtieitietie_Xingjian_boom_3D.prefab";
        #endregion


        #region 速通模式的炸弹特效
        public const string GoFastBombEffectStandby_5xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
        public const string GoFastBombEffect5xingzha = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab";

        public const string GoFastBombEffectStandby_6xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
        public const string GoFastBombEffect6xingzha = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab";

        public const string GoFastBombEffectStandby_7xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
        public const string GoFastBombEffect7xingzha = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab";

        public const string GoFastBombEffectStandby_8xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
        public const string GoFastBombEffect8xingzha = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab";

        public const string GoFastBombEffectStandby_3wangzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
        public const string GoFastBombEffect3Wangzha = "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab";

        public const string GoFastBombEffectStandby_4wangzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
        public const string GoFastBombEffect4Wangzha = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab";
        #endregion


        #region 暗牌模式的炸弹特效
        public const string DarkCardBombEffectStandby_5xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
        public const string DarkCardBombEffect5xingzha = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab";

        public const string DarkCardBombEffectStandby_6xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
        public const string DarkCardBombEffect6xingzha = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab";

        public const string DarkCardBombEffectStandby_7xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
        public const string DarkCardBombEffect7xingzha = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab";

        public const string DarkCardBombEffectStandby_8xingzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
        public const string DarkCardBombEffect8xingzha = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab";

        public const string DarkCardBombEffectStandby_3wangzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
        public const string DarkCardBombEffect3Wangzha = "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab";

        public const string DarkCardBombEffectStandby_4wangzha = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
        public const string DarkCardBombEffect4Wangzha = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab";
        #endregion


        #region 无字母炸的特效
        public const string DDZ_Effect_WuLianZha = "DDZ_bigbang_effectZiTi/DDZ_bigbang_effectZiTi_2023_newyear_3_Lianzha.prefab";
        #endregion


        #region 玩家合牌动态加载
        public static Dictionary<int, string> EffectHuPai = new Dictionary<int, string>
        {
            //英雄
            { 8000, "hupai/DDZ_UI_B_hupai_xingxing.prefab"},
            //仙品
            { 8001, "hupai/DDZ_UI_C_hupai_huang.prefab"},
            //神话
            { 8002, "hupai/DDZ_UI_C_hupai_greed.prefab"},
            //传说
            { 8003, "hupai/DDZ_UI_C_hupai_purple.prefab"},
            //灵机
            { 8004, XLEffectHuPai},
            { 8005, "hupai/DDZ_2D_S_hupai_longwen.prefab"},//潮龙翻身
            { 8006, "hupai/DDZ_2D_A_hupai_keji.prefab"},//爱琴海
            { 14261, "hupai/DDZ_2D_S_hupai_longwen.prefab"},// 潮龙翻身火线
            { 18016, "hupai/DDZ_paizhuo_effect_2023_newyear_hupai_2D.prefab"},//大年初一
            { 18017, "hupai/DDZ_paizhuo_effect_2023_newyear_hupai_2D.prefab"},//大年初一
            { 18025, "hupai/DDZ_2023_zhanling_2D_S_hupai_ChunNuanHuaKai.prefab"},//春暖花开侃王    
            { 18026, "hupai/DDZ_2023_zhanling_2D_S_hupai_ChunNuanHuaKai.prefab"},//春暖花开火线
            { 14265, "hupai/DDZ_2023_xiyou_S_2D_hupai_dinghaishenzhen.prefab"}, //定海神针
            { 18027, "hupai/DDZ_2023_zhanling_2D_S_hupai_jingtaohailang.prefab"},//惊涛海浪侃王
            { 18028, "hupai/DDZ_2023_zhanling_2D_S_hupai_jingtaohailang.prefab"},//惊涛海浪火线
            { 18046, "hupai/DDZ_2023_zhanling_2D_S_hupai_Yinyue.prefab"},//音乐火线
            { 18047, "hupai/DDZ_2023_zhanling_2D_S_hupai_Yinyue.prefab"},//音乐侃王
            { 14400, "hupai/DDZ_2023_qualetra_S_2D_hupai_daguandao.prefab"},//长板坡
            { 18072, "DDZ_paizhuo_effect_hupai_A/chaoyue/DDZ_2D_A_hupai_chaoyue.prefab"},//超越
            { 18066, "hupai/DDZ_2023_zhanling_2D_S_hupai_tianmiyueding.prefab"},//击败出奇制胜侃王
            { 18089, "hupai/DDZ_2023_zhanling_2D_S_hupai_wugufengdeng.prefab"},//5谷丰登 
            { 18090, "hupai/DDZ_2023_zhanling_2D_S_hupai_wugufengdeng.prefab"},//5谷丰登
        };
        public static Dictionary<int, string> EffectHuPai3D = new Dictionary<int, string>
        {
            //英雄
            {8000, "DDZ_paizhuo_effect_hupai_B/DDZ_3D_hupai_xingxing.prefab"},
            //仙品
            {8001, "hupai/DDZ_3D_C_hupai_huang.prefab"},
            //神话
            {8002, "hupai/DDZ_3D_C_hupai_greed.prefab"},
            //传说
            {8003, "hupai/DDZ_3D_C_hupai_purple.prefab"},
            //灵机
            {8004, "DDZ_3D_hupai_C/DDZ_3D_hupai.prefab"},
            //潮龙翻身
            {8005, "DDZ_paizhuo_effect_hupai_S/longwen/DDZ_3D_S_hupai_longwen.prefab"},
            //爱琴海
            {8006, "DDZ_paizhuo_effect_hupai_A/keji/DDZ_3D_A_hupai_keji.prefab"},
            //潮龙翻身火线
            { 14261, "DDZ_paizhuo_effect_hupai_S/longwen/DDZ_3D_S_hupai_longwen.prefab"},
            //2023大年初一
            { 18016, "hupai/DDZ_paizhuo_effect_2023_newyear_hupai_3D.prefab"},
            //2023大年初一
            { 18017, "hupai/DDZ_paizhuo_effect_2023_newyear_hupai_3D.prefab"},
            {18025, "hupai/DDZ_2023_zhanling_3D_S_hupai_ChunNuanHuaKai.prefab"},//春暖花开侃王    
            { 18026, "hupai/DDZ_2023_zhanling_3D_S_hupai_ChunNuanHuaKai.prefab"},//春暖花开火线
            { 14265, "hupai/DDZ_2023_xiyou_S_3D_hupai_dinghaishenzhen.prefab"}, //定海神针
            { 18027, "hupai/DDZ_2023_zhanling_3D_S_hupai_jingtaohailang.prefab"},//惊涛海浪侃王
            { 18028, "hupai/DDZ_2023_zhanling_3D_S_hupai_jingtaohailang.prefab"},//惊涛海浪火线
            { 18046, "hupai/DDZ_2023_zhanling_3D_S_hupai_Yinyue.prefab"},//音乐火线
            { 18047, "hupai/DDZ_2023_zhanling_3D_S_hupai_Yinyue.prefab"},//音乐侃王
            { 14400, "hupai/DDZ_2023_qualetra_S_3D_hupai_daguandao.prefab"},//长板坡
        };

        public static Dictionary<int, string> EffectHuPai2D_Loop = new Dictionary<int, string>
        {
            {14265, "hupai/DDZ_2023_xiyou_S_2D_hupai_dinghaishenzhen_loop.prefab"}, //定海神针
        };
        /// <summary>
        /// 这里单独处理是因为胜利界面的配置字段为14263，但是进入处理顺序是14264,这里以后为外观不要改数字，修改名字即可
        /// </summary>
        public static Dictionary<int, string> Scene3D = new Dictionary<int, string>
        {
            {14263, "Models/3D_Table/Prefab/DZ_Table01.prefab"},//--3D初始版本
            {14256, "Models/3D_Table/Prefab/DZ_Table99_long.prefab"},//--3D初始版本
            {14262, "Models/3D_Table/Prefab/DZ_Table99_long.prefab"},//--3D初始版本
            { 18013, "Models/3D_Table/Prefab/DZ_Table_04_tunian.prefab"},//吞炎的炼金蜡台3D
            { 18014, "Models/3D_Table/Prefab/DZ_Table_04_tunian.prefab"},//吞炎的炼金蜡台3D
        };
        #endregion

        #region 暗牌模式的特殊牌型的场地特效

        public const string DarkCardIceEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_bing.prefab";
        public const string DarkCardStoneEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_shikuai.prefab";
        public const string DarkCardLightningEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_shandian.prefab";
        public const string DarkCardFireEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_huo.prefab";
        //战士触发后的外框
        public const string DarkCardIceTriggerEff = "EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_bing_chufa.prefab";
        public const string DarkCardStoneTriggerEff = "EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_shikuai_chufa.prefab";
        public const string DarkCardLightningTriggerEff = "EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_shandian_chufa.prefab";
        public const string DarkCardFireTriggerEff = "EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_huo_chufa.prefab";

        //炸弹、飞机、连对、顺子 四个一直亮着的常驻特效
        public const string DarkCardZhadanEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_zhadan.prefab";
        public const string DarkCardFeijiEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_feiji.prefab";
        public const string DarkCardLianduiEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_liandui.prefab";
        public const string DarkCardShunziEff = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_shunzi.prefab";

        public const string DarkCardAttackIce1 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_bing_tuowei1.prefab";//暗牌手牌-触发回牌面特效冰
        public const string DarkCardAttackStone1 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shitou_tuowei1.prefab";//暗牌手牌-触发回牌面特效石
        public const string DarkCardAttackLightning1 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shandian_tuowei1.prefab";//暗牌手牌-触发回牌面特效闪电
        public const string DarkCardAttackFire1 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_huoqiu_tuowei1.prefab";//暗牌手牌-触发回牌面特效火
        public const string DarkCardBoomIce1 = "DDZ_2024_anpai_shouji/DDZ_anpai_bingzhui_shouji1.prefab";//暗牌手牌-触发回牌面方法特效冰
        public const string DarkCardBoomStone1 = "DDZ_2024_anpai_shouji/DDZ_anpai_shitou_shouji1.prefab";//暗牌手牌-触发回牌面方法特效石
        public const string DarkCardBoomLightning1 = "DDZ_2024_anpai_shouji/DDZ_anpai_shandian_shouji1.prefab";//暗牌手牌-触发回牌面方法特效闪电
        public const string DarkCardBoomFire1 = "DDZ_2024_anpai_shouji/DDZ_anpai_huoqiu_shouji1.prefab";//暗牌手牌-触发回牌面方法特效火

        public const string DarkCardAttackIce2 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_bing_tuowei2.prefab";//暗牌手牌-触发回牌面特效冰
        public const string DarkCardAttackStone2 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shitou_tuowei2.prefab";//暗牌手牌-触发回牌面特效石
        public const string DarkCardAttackLightning2 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shandian_tuowei2.prefab";//暗牌手牌-触发回牌面特效闪电
        public const string DarkCardAttackFire2 = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_huoqiu_tuowei2.prefab";//暗牌手牌-触发回牌面特效火
        public const string DarkCardBoomIce2 = "DDZ_2024_anpai_shouji/DDZ_anpai_bingzhui_shouji2.prefab";//暗牌手牌-触发回牌面方法特效冰
        public const string DarkCardBoomStone2 = "DDZ_2024_anpai_shouji/DDZ_anpai_shitou_shouji2.prefab";//暗牌手牌-触发回牌面方法特效石
        public const string DarkCardBoomLightning2 = "DDZ_2024_anpai_shouji/DDZ_anpai_shandian_shouji2.prefab";//暗牌手牌-触发回牌面方法特效闪电
        public const string DarkCardBoomFire2 = "DDZ_2024_anpai_shouji/DDZ_anpai_huoqiu_shouji2.prefab";//暗牌手牌-触发回牌面方法特效火


        public const string DarkCardAttackIce3 = "UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingBing.prefab";//暗牌手牌-触发回牌面特效冰---超级大招
        public const string DarkCardAttackStone3 = "UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingTu.prefab";//暗牌手牌-触发回牌面特效石---超级大招
        public const string DarkCardAttackLightning3 = "UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingDian.prefab";//暗牌手牌-触发回牌面特效闪电---超级大招
        public const string DarkCardAttackFire3 = "UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingHuo.prefab";//暗牌手牌-触发回牌面特效火---超级大招



        public const string DarkCardBaoji1 = "DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_normal_baoji_01.prefab";
        public const string DarkCardBaoji2 = "DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_normal_baoji_02.prefab";
        public const string DarkCardBaoji3 = "DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_normal_baoji_03.prefab";

        public const string DarkCardPingju = "DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_pingju.prefab";
        public const string DarkCardSanying = "DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_sanying.prefab";
        public const string DarkCardShuangying = "DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_shuangying.prefab";
        public const string DarkCardWinRate = "EffPref/DDZ_AnPai_BeiShu_Melverix/DDZ_AnPai_BeiShu_Melverix.prefab";

        public const string DarkCardStarAddBlood = "EffPref/DDZ_AnPaiMingXingSai_JiaJianXie/DDZ_AnPaiMingXingSai_JiaXie.prefab";
        public const string DarkCardStarReduceBlood = "EffPref/DDZ_AnPaiMingXingSai_JiaJianXie/DDZ_AnPaiMingXingSai_JianXie.prefab";
        #endregion

        #region 干瞪眼牌桌特效池
        // The GDY table's pooled effects as its LoadEffectFromPool tells them apart; the code shows no
        // path for them, so each stands under its own name.
        public const string BOMB_GANDENGYAN = "BOMB_GANDENGYAN";
        public const string BOMB_1AND4 = "BOMB_1AND4";
        public const string PLANE1 = "PLANE1";
        public const string PLANE2 = "PLANE2";
        public const string PLANE3 = "PLANE3";
        public const string SHANGLOU = "SHANGLOU";
        public const string QIAOZHUOZI = "QIAOZHUOZI";
        public const string SHOU_CHU = "SHOU_CHU";
        public const string GUAN_MEN = "GUAN_MEN";
        public const string SIX__PAIR = "SIX__PAIR";
        public const string LAIZI = "LAIZI";
        #endregion
    }
}
