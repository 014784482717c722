/*
 * Holds shared constants in three classes: CSStateConst has integer state and sub-state
 * identifiers, ConstLevel has the notices for reaching levels 3, 5, 9, 11 and 15, and
 * ConstTextCommon has the Chinese interface texts. Every member is a const, so its value is
 * compiled into each place that uses it, and other assemblies see a change only after they are
 * rebuilt. Many texts are composite format templates with numbered placeholders, and many wrap
 * parts in bracketed six-digit hex colour tags that end with [-]. Callers must supply an argument
 * for every placeholder index a template uses.
 */
using UnityEngine;

// status define
public class CSStateConst
{
    /// <summary>
    /// Lies far below the negative login states and every other value here, so it can't be mistaken
    /// for a real state.
    /// </summary>
    public const int STATE_NONE = -10240;                   //no state

    //login state
    public const int STATE_LOGO = -1;
    /// <summary>
    /// The login-phase states count down from STATE_LOGO at -1 to -4, which keeps them apart from
    /// the positive in-game states.
    /// </summary>
    public const int STATE_LOGO_MENU = -2;
    public const int STATE_LOGO_LOADING = -3;
    public const int STATE_LOGO_SELECT_GENERAL = -4;

    /// <summary>
    /// The main page, battle and PK states use the small values 1 to 5 and 50.
    /// </summary>
    public const int STATE_MAIN_PAGE = 1;                   //main page
    public const int STATE_BATTLE_SCENSE = 2;               //battle scen
    public const int STATE_BATTLE_SELECT = 3;               //battle conform
    public const int STATE_PK = 5;                          //pk state
    public const int STATE_PK_GROUP = 50;                   //pk state
    public const int STATE_KUANG_SHANG = 4;                 //about kuangshang

    /// <summary>
    /// From here most states double: 8, 16, 32 and so on up to 8192. STATE_PK_GROUP is 50, which is
    /// 32 + 16 + 2, so these values work only as distinct identifiers and not as a bit set that can
    /// be tested by masking.
    /// </summary>
    public const int STATE_FARM = 8;                        //country
    public const int STATE_AREA = 16;                       //area
    public const int STATE_WORLD = 32;                      //world

    /// <summary>
    /// The two war states are 80000 and 80001, above every other state value, so they can't collide
    /// with the doubling series.
    /// </summary>
    public const int STATE_SILVER_WAR = 80000;              //银矿战状态
    public const int STATE_ELITE_PK = 80001;                //诸侯战状态
    public const int STATE_HOMEOFFICE = 64;                 //内政
    public const int STATE_GENERAL = 128;                   //将领
    /// <summary>
    /// The ST_GENERAL_ sub-states are numbered 0 to 3 under STATE_GENERAL. They reuse the same
    /// numbers as the ST_GOODS_ sub-states, so a sub-state only has meaning alongside its parent
    /// state.
    /// </summary>
    public const int ST_GENERAL_TRAIN = 0x00;                 //训练
    public const int ST_GENERAL_ZHAOMU = 0x01;                //招募
    public const int ST_GENERAL_EQUMENT = 0x02;               //装备
    public const int ST_GENERAL_ZHENGFA = 0x03;               //阵法
    public const int STATE_GOODS = 256;                     //物品(商城)
    /// <summary>
    /// These are sub-states of STATE_GOODS, also numbered 0 to 3. For example, 1 is ST_GOODS_SHOP
    /// here but ST_GENERAL_ZHAOMU under STATE_GENERAL.
    /// </summary>
    public const int ST_GOODS_STORE = 0x00;                    //仓库
    public const int ST_GOODS_SHOP = 0x01;                     //道具商店
    public const int ST_GOODS_REFORCE = 0x02;                  //装备强化
    public const int ST_GOODS_WEIPAI = 0x03;                   //威牌兑换
    public const int STATE_ARMYGROUP = 512;                 //军团
    public const int STATE_TASK = 1024;                     //任务
    public const int STATE_MAIL = 2048;                     //邮件
    public const int STATE_RANKLIST = 4096;                 //排名
    public const int STATE_FANGZHI = 8192;                  //防止
    /// <summary>
    /// STATE_HELP, STATE_VIP and STATE_BOX are 10000, 20000 and 40000. They double among themselves
    /// but are not powers of two, and each differs from every other state value.
    /// </summary>
    public const int STATE_HELP = 10000;                     //帮助
    public const int STATE_VIP = 20000;                     //VIP
    public const int STATE_BOX = 40000;
};

// 将消息文字和状态文件等统一定义(copy验收表中的文字)
public class ConstLevel
{
    // 哲王谕级别3提示信息
    public const string str_sys_level3 = "恭喜陛下,你的天赋-王的宝座已经升级到3级!\n城外场景已经开放，可以通过右边“城外”按钮切换到城外场景。";

    // 哲王谕级别5提示信息
    public const string str_sys_level5 = "恭喜陛下,你的天赋-王的宝座已经升级到5级! \n世界场景已经开放，可以通过右边“世界”按钮切换到世界场景。";

    // 哲王谕级别9提示信息
    public const string str_sys_level9 = "恭喜陛下,你的天赋-王的宝座已经升级到9级!\n您必须迁移到迦太基才能继续提升城堡等级。";

    // 哲王谕级别11提示信息
    public const string str_sys_level11 = "恭喜陛下,你的天赋-王的宝座已经升级到11级! \n您拥有科技塔了，可以进行一些军事科技，进一步增强军事实力。";

    // 哲王谕级别15提示信息
    public const string str_sys_level15 = "恭喜陛下,你的天赋-王的宝座已经升级到15级! \n从现在开始你战斗损失的生命需要通过军营补充，请储备足够的生命";
}



/// <summary>
/// Texts that contain {n} placeholders are templates. With string.Format, an index that has no
/// matching argument throws FormatException, while extra arguments are ignored.
/// </summary>
public class ConstTextCommon
{
    public const string str_sys_tips = "系统提示";
    public const string str_exitgame = "亲,您确定要退出游戏么?";
    public const string str_discard = "亲,您确定要注销本次登录么?";
    /// <summary>
    /// The \n splits the message into a statement and a reconnect question on two lines.
    /// </summary>
    public const string str_net_lost = "与服务器断开连接!\n是否重新连接?";
    public const string str_level = "级";
    public const string str_copper = "银币";
    public const string str_gold = "钻石";
    public const string str_jyungong = "军功";
    public const string str_food = "粮食";
    public const string str_presitge = "威望";
    public const string str_force = "生命";
    public const string str_level_d = "等级:";
    public const string str_general = "英雄:";
    public const string str_gold_not_enough = "钻石不足!";
    public const string str_copper_not_enough = "银币不足!";
    public const string str_cd_time = "冷却时间:";
    public const string str_reward_ok = "领取奖励成功";
    public const string str_reward_ok_1 = "已成功完成任务";
    public const string str_setting_sound_effice = "音效";
    public const string str_setting_sound_background = "背景音乐";
    public const string str_setting_btn_about = "关于";
    public const string str_setting_btn_discard = "注销";
    public const string str_setting_btn_help = "帮助";
    /// <summary>
    /// Takes two arguments. Each one is shown on its own line inside a red [ff0000]…[-] span, after
    /// its label.
    /// </summary>
    public const string str_autoreg_tips = "亲,已为您自动生成账号:\n[ff0000]用户名:{0}[-] \n[ff0000]密码:{1}[-]\n现在进入游戏";
    /// <summary>
    /// {0} is the feature name and {1} the level. For example, "X" and 10 give "X 10级以上开启".
    /// </summary>
    public const string str_funciton_limit = "{0} {1}级以上开启";
    public const string str_main_1 = "内政";
    public const string str_main_2 = "征兵";
    public const string str_main_3 = "训练";
    public const string str_main_4 = "粮食买卖";
    public const string str_main_5 = "科技";
    public const string str_main_61 = "购买";
    public const string str_main_62 = "强化";
    public const string str_main_60 = "仓库";

    /// <summary>
    /// The suffixes in use are 0, 1, 2, 3 and 9, so a mapping from a number to these names has no
    /// entry for 4 to 8.
    /// </summary>
    public const string NATION_0 = "无";
    public const string NATION_9 = "群雄";
    public const string NATION_1 = "埃及";
    public const string NATION_2 = "罗马";
    public const string NATION_3 = "希腊";

    /// <summary>
    /// Two characters plus four spaces fill the same eight columns as the four-character names
    /// below when each CJK character takes two columns. Trimming the spaces changes that alignment.
    /// </summary>
    public const string CITY_TYPE_0 = " 普  通 ";
    public const string CITY_TYPE_1 = "政治中心";
    public const string CITY_TYPE_2 = "经济中心";
    public const string CITY_TYPE_3 = "贸易中心";
    public const string CITY_TYPE_4 = "军事中心";
    public const string CITY_TYPE_5 = "文化中心";
    public const string str_token_cd_tips = "军令冷却时间:";
    public const string str_nolimit = "无限制";

    //ArmyType
    public const string ARMY_TYPE_NORMAL = "普通部队";
    public const string ARMY_TYPE_ELITE = "精英部队";
    public const string ARMY_TYPE_MAINGENERAL = "主将部队";
    public const string ARMY_TYPE_4 = "类型4";
    public const string ARMY_TYPE_LEGION = "军团部队";

    // 家庭
    public const string str_homeoffice_cannot_load = "内政无法加载";

    public const string str_no_paiming = "无排名";

    //内政家臣
    public const string str_vassel_none = "您暂时没有属臣";
    /// <summary>
    /// The prestige thresholds 4000, 38000, 470000 and 500000 are literal text, not computed, so
    /// changing the limits means editing these strings as well.
    /// </summary>
    public const string str_vassel_2 = "威望到达4000可拥有2个属臣";
    public const string str_vassel_3 = "威望到达38000可拥有3个属臣";
    public const string str_vassel_4 = "威望到达470000可拥有4个属臣";
    public const string str_vassel_5 = "威望到达500000可拥有5个属臣";

    //内政商旅
    public const string str_trade_1 = "通商队数:";
    public const string str_trade_2 = "剩余商队数量:";

    //内政官厅
    public const string str_shengguan1 = "捐献{0}军功,提升{1}威望";
    public const string str_shengguan2 = "威望排名:";
    public const string str_shengguan3 = "当前可以领取俸禄";
    public const string str_shengguan4 = "不能领取俸禄";

    // 内政--买卖粮食
    public const string str_food1 = "当前粮食价格:[00ff00]{0}[-] [7070ff]{1}[-] (每半小时变化一次)";
    /// <summary>
    /// {0} / {1} reads as traded over allowed. For example, 300 and 1000 give "300 / 1000" in
    /// green.
    /// </summary>
    public const string str_food2 = "今日交易数量:[00ff00]{0} / {1}[-] (每天凌晨或升级市场刷新交易量)";
    public const string str_food3 = "花费[00ff00]{0}[-]银币 购买[00ff00]{1}[-]粮草";
    public const string str_food4 = "卖掉[00ff00]{0}[-]粮草 获得[00ff00]{1}[-]银币";
    /// <summary>
    /// The minimum of 100 is only text; nothing in this file enforces it.
    /// </summary>
    public const string str_food5 = "每次交易的粮草数必须在100以上";
    public const string str_food_price_up = "上涨";
    public const string str_food_price_down = "下跌";
    public const string str_food_buy_ok = "购买成功";
    public const string str_food_sell_ok = "出售成功";
    public const string str_food_cannot_buy = "无法购买";
    public const string str_food_no_need_tobuy = "无需购买";

    //InnerMainview  将领
    public const string str_general_ui2 = "征兵";
    public const string str_general_ui5 = "科技";
    public const string str_general_ui6 = "培养";
    public const string str_general_atri_color = "[ffffff]";
    /// <summary>
    /// {1:p} multiplies a fraction by 100 and adds a culture-dependent percent sign, so 0.25 prints
    /// as about "25.00 %". {0} and {2} are inserted as they are.
    /// </summary>
    public const string str_format_trainmodel = "{0}({1:p}   {2})";
    /// <summary>
    /// Shows three numbers in blue, green and grey spans, each after a one-character label. For
    /// example, 80, 90 and 70 give 统80, 武90 and 智70.
    /// </summary>
    public const string str_general_3wei = "[7090ff]统{0}[-][00ff00]武{1}[-][707070]智{2}[-]";
    //Equipmentview  装备
    public const string str_equip_1 = "{0}级以上可装备";
    public const string str_equip_2 = "已装备";
    //military 军事科技
    public const string str_equip_type1 = "攻击力";
    public const string str_equip_type2 = "防御力";
    public const string str_equip_type3 = "战力攻击力";
    public const string str_equip_type4 = "魔法攻击力";
    public const string str_equip_type5 = "战力防御力";
    public const string str_equip_type6 = "带兵数";
    public const string str_equip_type7 = "魔法防御力";
    //Tranlist 训练
    public const string str_tufeitokeninfo = "[突飞时优先使用]";
    public const string str_star = "星";
    public const string str_good1 = "未装备";
    //将领突飞确定消息
    public const string str_general_end_train_confirm = "您确定花费[7070ff]1 钻石[-]结束训练么?";
    public const string str_general_tufei_jyungong_notenough = "军功不足,无法突飞猛进";
    /// <summary>
    /// {0} is the diamond cost of one more training position, shown after the line break.
    /// </summary>
    public const string str_general_add_train_position = "增加训练位置能让多个英雄同时训练\n你确认花费[00ff00]{0}钻石[-]增加一个训练位置么？";
    /// <summary>
    /// {0} is the total number of training positions and {1} the number in use.
    /// </summary>
    public const string str_general_add_train_position_ok = "增加训练位置成功\n您当前共有[00ff00]{0}[-]训练位,已使用[00ff00]{1}[-]个.";
    //zhaomu 招募
    public const string str_zhaomu_1 = "请先选择要招募的英雄";
    public const string str_zhaomu_2 = "英雄招募位不足";
    public const string str_zhaomu_3 = "你确定要解聘英雄[00ff00] [{0} [-]么";
    //teach 出入洞府（招募技能）
    public const string str_keji_1 = "学士阁{0}级";
    /// <summary>
    /// {0} is the cost consumed and {1} the cooldown minutes added.
    /// </summary>
    public const string str_keji_cost_addcd = "升级消耗军功{0},增加{1}分钟冷却时间";
    //tacticalformation  战术阵型
    public const string str_zf_setdef_ok = "设置默认阵型成功!";
    //Train 培养、
    public const string str_peiyang_1 = "当前不能洗属性";
    public const string str_peiyang_2 = "转生使英雄等级变为1 提升英雄部队成长";
    public const string str_peiyang_3 = "需要英雄等级{0}级";
    /// <summary>
    /// {0} is the required level and {1} the current one, each on its own line.
    /// </summary>
    public const string str_peiyang_4 = "英雄等级达到[00ff00]{0}[-]才能转生!\n当前等级[00ff00]{1}[-]";

    //idel  空置英雄
    public const string str_idel_general = "空闲英雄:";
    /// <summary>
    /// The 90-minute interval is fixed text.
    /// </summary>
    public const string str_free_solider = "(义兵每90分钟一次)";
    public const string str_solder_max = "您的生命数量已经最大,不用征兵";
    public const string str_solder_succed = "征兵成功,本次已征集{0}生命";

    //物品相关
    //goodswarehouse  队列
    public const string str_good_tips_1 = "扩充仓库能存放更多物品.\n您确定花费[7070ff]{0}钻石[-]增加一个仓库位置么?";
    public const string str_good_positions = "仓库位:";
    public const string str_good_buy = "确认购买";
    //goodsdetailsview 物品详细信息
    public const string str_good_name = "名称:";
    public const string str_good_level = "装备等级:";
    public const string str_good_generallevel = "英雄等级:";
    public const string str_good_attri = "属性:";
    public const string str_good_attriMain = "主属:";
    public const string str_good_attriFu = "副属:";
    public const string str_good_force = "生命:";
    public const string str_good_price = "价格:";
    public const string str_good_intro = "说明:";
    public const string str_good_generallevelLimit = "英雄{0}级以上可装备";
    /// <summary>
    /// {0}/{1} is the amount bought over the daily limit. The two refresh hours are fixed text.
    /// </summary>
    public const string str_good_buyLimit = "每日限售{0}/{1}(每日10点和22点刷新)";
    public const string str_good_buy_ok = "购买成功";
    public const string str_good_sell = "卖出";
    public const string str_good_reinforce = "升级";
    public const string str_good_downlevel = "降级";
    public const string str_good_getgoodbtn = "领取";
    public const string str_good_sellprice = "卖出价格:";
    public const string str_good_downlevel_gain = "降级获得:";
    public const string str_good_remaintime = "剩余时间";
    public const string str_good_cdtime = "冷却时间";
    public const string str_good_reforceNeed = "升级所需:";
    public const string str_good_reforce_100percent = "花费[00ff00]{0}钻石[-]100%成功";
    /// <summary>
    /// The percent sign after {2} is literal, so {2} must already be a whole percentage: 35 gives
    /// "35%". This differs from {1:p} above, which scales a fraction.
    /// </summary>
    public const string str_good_reforce_magic = "魔力值[00ff00]{0}[-] [00ff00]{1}[-]中,当前升级成功率[7070ff]{2}%[-]";
    public const string str_good_ck_sell_copper = "成功卖出物品,获得{0}银币";
    /// <summary>
    /// {0} is a leading message and {1} the silver returned, shown in green.
    /// </summary>
    public const string str_good_reforce_failed = "{0},返还[00ff00]{1}银币[-]";
    public const string str_good_reforce_1 = "升级成功 物品等级得到提升";
    public const string str_good_reforce_2 = "降级成功";
    public const string str_good_reforce_3 = "升级失败";
    /// <summary>
    /// {0} sits inside brackets, so a hex value such as ff0000 becomes a colour tag that [-]
    /// closes. {1} appears between literal brackets.
    /// </summary>
    public const string str_good_ck_1 = "您确定要将物品[{0}][{1}][-]卖出么?";

    //军团相关
    public const string str_legion_001 = "我是[00ff00]{0}[-],请通过验证";
    public const string str_legion_002 = "号区域";
    public const string str_legion_010 = "PK";
    public const string str_legion_011 = "升级为伍长";
    public const string str_legion_012 = "升级为官员";
    public const string str_legion_013 = "升级为长老";
    public const string str_legion_014 = "升级为祭司";
    public const string str_legion_015 = "升级为副盟主";
    public const string str_legion_016 = "升级为军长";
    public const string str_legion_017 = "转让盟主";
    public const string str_legion_018 = "发邮件";
    /// <summary>
    /// The price of 5 diamonds and the free first use each day are fixed text. {0} is the
    /// opponent's name.
    /// </summary>
    public const string str_legion_019 = "您确定花费[7070ff]5钻石[-],与[7070ff]{0}[-]进行友情切磋,战个痛快么?[每天第一次免费]";
    public const string str_legion_020 = "您确定将盟主转让给{0}吗?";
    public const string str_legion_021 = "您确定要将{0}踢出军团吗吗?";
    public const string str_legion_030 = " 军团贡献不足";
    public const string str_legion_031 = " 排名未达到";
    /// <summary>
    /// This one fixes 1000 in the text, while str_legion_033 takes the required rank as {0}.
    /// </summary>
    public const string str_legion_032 = "需要军团贡献:1000";
    public const string str_legion_033 = "需要军团排名:{0}";
    /// <summary>
    /// str_legion_040 takes a cost and a second value {1}; str_legion_041 below takes only the
    /// cost.
    /// </summary>
    public const string str_legion_040 = "您确定花费[7070ff]{0}钻石[-]升级军旗,[7070ff]{1}[-]吗?";
    public const string str_legion_041 = "您确定花费[7070ff]{0}钻石[-]升级军旗吗?";
    public const string str_legion_042 = "您没有权限,请联系盟主!";

    //MailView
    public const string str_mailtype_1 = "系统";
    public const string str_mailtype_2 = "玩家";
    public const string str_mailtype_3 = "战报";

    //Task
    public const string str_task_1 = "您确定要花[7070ff]10钻石[-]刷新任务?";
    public const string str_task_2 = "获得奖励:";
    public const string str_task_20 = "什么也没砸到,重新再来吧,亲!";
    /// <summary>
    /// {0} is the total diamond cost of opening every remaining egg.
    /// </summary>
    public const string str_task_3 = "您确定花费[7070ff]{0}钻石[-]砸开全部金蛋";
    public const string str_task_4 = "今天的金蛋已全部砸开,请明天再来!";
    public const string str_task_5 = "您确定要花[7070ff]10钻石[-]完成任务?";

    // TopRighrUI
    public const string str_cd_1 = "征收冷却";
    public const string str_cd_2 = "可征收";
    public const string str_cd_3 = "科技冷却";
    public const string str_cd_4 = "可升级科技";
    public const string str_cd_5 = "军令冷却";
    public const string str_cd_6 = "可攻击";
    public const string str_cd_7 = "建筑队列";
    public const string str_cd_8 = "空闲";
    public const string str_cd_9 = "增加建筑队列";
    /// <summary>
    /// {0} is the diamond cost in both this prompt and the next.
    /// </summary>
    public const string str_cd_clear_tips1 = "您确定花费[7070ff]{0}钻石[-]将等待时间清零么?";
    public const string str_cd_clear_tips2 = "您确定花费[7070ff]{0}钻石[-]增加一个建筑队列么?";
    //Chat
    public const string str_chat_100 = "玩家私聊";
    public const string str_chat_101 = "玩家名称:";
    public const string str_chat_102 = "确定";
    public const string str_chat_103 = "您输入的玩家名无效";
    public const string str_chat_104 = "不能和自已私聊";
    /// <summary>
    /// The price appears in a [0000ff] span, and the amount 1 is literal.
    /// </summary>
    public const string str_chat_105 = "在全服务频道发言一次需要[0000ff][1钻石][-]";
    public const string str_chat_106 = "抱歉,您钻石不足";
    public const string str_chat_107 = "先打败征战敌人,加入国家";
    /// <summary>
    /// The rank 100 and prestige 50000 thresholds are fixed text.
    /// </summary>
    public const string str_chat_108 = "威望排名前100或者威望达到50000才能在国家频道发言";
    public const string str_chat_109 = "加入军团才能在军团频道发言";
    public const string str_chat_110 = "加入战役才能在战役频道发言";
    public const string str_chat_111 = "发送内容不能为空!";
    public const string str_chat_0 = "请在这里输入要发送的信息!";
    public const string str_chat_1 = "您"; //系统返回的名字为空时系统显示自动用这个来取代

    //Zone
    public const string str_area_0 = "已成功增加8小时免战时间(免战会在你攻击玩家时自动失效)";
    /// <summary>
    /// Three tiers at 2, 5 and 15 diamonds describe a rising chance in words only; no probability
    /// is stored here.
    /// </summary>
    public const string str_area_1 = "2钻石 小概率获得2倍攻打威望";
    public const string str_area_2 = "5钻石 有概率获得2倍攻打威望";
    public const string str_area_3 = "15钻石 大概率获得2倍攻打威望";

    //大地图--设置迁移
    public const string str_world_0 = "\n[7070ff][听天由命][-]是由系统随机帮您选择一个国家,并可获得20万银币(国家一旦选择便无法变更)";
    public const string str_world_1 = "您确定要迁移到[7070ff]{0}[-]吗?";
    public const string str_world_2 = "迁移成功";
    /// <summary>
    /// {0} is the destination and {1} the nation joined.
    /// </summary>
    public const string str_world_3 = "您确定要迁移到[7070ff]{0}[-],并加入国家[7070ff]{1}[-],国家一旦选择就无法变更,请谨慎!";
    public const string str_world_4 = "您确定要由系统帮您选择一个国家?国家一旦选择就无法变更,请谨慎!\n选定后可获得20万银币";

    //大地图--投资
    public const string str_world_10 = "投资";
    public const string str_world_11 = "付出越多,回报越多";
    public const string str_world_12 = "提示:投资能提升威望!";
    /// <summary>
    /// {0} is the prosperity value and {1} the silver amount.
    /// </summary>
    public const string str_world_13 = "{0}繁荣度  {1}银币";
    public const string str_world_14 = "{0}  投资收益加倍";
    /// <summary>
    /// {0} is the prestige gained; the 3-hour cooldown is fixed text.
    /// </summary>
    public const string str_world_15 = "投资成功!\n获得[7070ff]{0}威望[-],投资冷却时间为[7070ff]3小时[-]";
    //LoginReward
    public const string str_cs_login_reward_day1 = "您已连续登陆{0}天,获得[ff0000]等级X {1}银币,{2}军令[-]的奖励";
    public const string str_cs_login_reward_day2 = "您已连续登陆{0}天,获得[ff0000]等级X {1}军功,{2}军令[-]的奖励";
    public const string str_cs_login_reward_day34 = "您已连续登陆{0}天,获得[ff0000]等级X {1}军功[-]的奖励";
    /// <summary>
    /// Has no placeholders; the day count and the reward are both fixed.
    /// </summary>
    public const string str_cs_login_reward_day5 = "您已连续登陆5天,获得价值[ff0000]400RMB的军令20个[-]";
    public const string str_cs_login_reward_day5_tips = "连续五天,您可以获得最高价值400RMB的军令20个哦";

    //建筑升级失败提示
    public const string str_building_reason_1 = "[ffffff]小提示:[-]升级CD不可用";
    public const string str_building_reason_2 = "[ffffff]小提示:[-]等级不能大于所在地区最高等级";
    public const string str_building_reason_3 = "[ffffff]小提示:[-]等级不能高于天赋-王的宝座等级";
    public const string str_building_reason_4 = "[ffffff]小提示:[-]银币不够";
}
