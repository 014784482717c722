/// <summary>
/// Holds the fixed UI strings for the game's screens: login, the steward office, levies, caravans,
/// promotion, training, recruiting, equipment, formations, tech, storage, shop, mail, tasks, the
/// egg event, scrolls, legions, rankings, chests and world regions. It also holds a platform tag, a
/// switch and an about text. Every member except getAbout is a compile-time constant, so any
/// assembly that reads one embeds the value when it is compiled and must be rebuilt to see a
/// change. Several names share the same text, and numbered suffixes skip values, so a name's number
/// says nothing about screen order.
/// </summary>
public class ConstUIText
{
    //app 名字
    public const string   str_appname = "古罗传奇";

    //Swf中的文本
    public const string str_confirm = "确定";
    /// <summary>
    /// Confirm and cancel captions. The confirm text appears again as str_WeiPaiButton2 and
    /// str_JunTuanlabel106, and the app name above is repeated as a literal inside getAbout, so a
    /// rename needs both edits.
    /// </summary>
    public const string str_cancel = "取消";

    //发布平台---adr
    public const string   str_pt = "adr";
    /// <summary>
    /// A const bool is folded at compile time, so code that branches on SELMELIN_ENABLE treats the
    /// true path as unreachable while it stays false.
    /// </summary>
    public const bool SELMELIN_ENABLE = false;

    /// <summary>
    /// Login and registration field captions: account, password and the repeat-password prompt.
    /// </summary>
    public const string str_login_1 = "账号";
    public const string str_login_2 = "密码";
    public const string str_login_3 = "请再次输入密码";
    /// <summary>
    /// Prompts after registration. str_login_5 is a format string whose {0} slot takes the account
    /// already bound to the device, as in string.Format(str_login_5, name).
    /// </summary>
    public const string str_login_4 = "注册成功 现在进入游戏?";
    public const string str_login_5 = "您的设备已注册账号:{0},现在进入游戏?";

    /// <summary>
    /// Registration checks: empty user name, empty password, password shorter than six characters,
    /// and a repeat entry that does not match.
    /// </summary>
    public const string str_login_10 = "注册用户名不能为空,请输入用户名";
    public const string str_login_11 = "注册密码不能为空,请输入密码";
    public const string str_login_12 = "您输入的密码长度必须为6个或6个以上字符";

    public const string str_login_13 = "您二次输入的密码不一致,请检查您的密码输入是否有误";
    /// <summary>
    /// Name entry offers a random or a typed name. str_login_playeridNULL reports a failed player
    /// sync, and str_login_20 rejects an empty nickname.
    /// </summary>
    public const string str_login_14 = "随机生成";
    public const string str_login_15 = "输入名字";
	public const string str_login_playeridNULL = "玩家信息同步失败!";
	public const string str_login_20 = "昵称不能为空,请重新输入";
	
	//大管家
    public const string str_homeoffice1 = "改名";
    /// <summary>
    /// Steward office actions after rename: truce, login password change and signature edit.
    /// str_homeoffice7 is declared before str_homeoffice6, so declaration order is not suffix
    /// order.
    /// </summary>
    public const string str_homeoffice2 = "免战";
    public const string str_homeoffice3 = "修改登陆密码";
    public const string str_homeoffice4 = "修改签名";
    public const string str_homeoffice5 = "请输入个性签名:";
    public const string str_homeoffice7 = "个性签名:";
    public const string str_homeoffice6 = "签名修改成功!";

    /// <summary>
    /// Field captions ending in a colon, placed before a value: name, lord, vassals, rank,
    /// diamonds, merit, prestige, silver and grain.
    /// </summary>
    public const string str_homeofficelabel1 = "名称:";
    public const string str_homeofficelabel2 = "主公:";
    public const string str_homeofficelabel3 = "臣属:";
    public const string str_homeofficelabel4 = "排名:";
    public const string str_homeofficelabel5 = "钻石:";
    public const string str_homeofficelabel6 = "军功:";
    public const string str_homeofficelabel7 = "威望:";
    public const string str_homeofficelabel8 = "银币:";
    public const string str_homeofficelabel9 = "粮草:";

    /// <summary>
    /// The office captions continue with the spelling labe and suffixes 20 to 30, covering life,
    /// level, VIP level, nationality, region, banner, post and three legion fields.
    /// </summary>
    public const string str_homeofficelabe20 = "生命:";
    public const string str_homeofficelabe21 = "等级:";
    public const string str_homeofficelabe22 = "vip等级:";
    public const string str_homeofficelabe23 = "国籍:";
    public const string str_homeofficelabe24 = "地区:";
    public const string str_homeofficelabe25 = "旗号:";
    public const string str_homeofficelabe26 = "官职:";
    public const string str_homeofficelabe27 = "军团:";
    public const string str_homeofficelabe28 = "军团贡献:";
    public const string str_homeofficelabe29 = "军团排名:";
    public const string str_homeofficelabe30 = "军团职位:";
    
	//粮草
	public const string str_homeoffice_food1 = "购买粮草";
    /// <summary>
    /// Sell and black-market grain buttons follow the buy button; str_max and str_min are generic
    /// maximum and minimum captions.
    /// </summary>
    public const string str_homeoffice_food2 = "卖出粮草";
    public const string str_homeoffice_food3 = "黑市买粮";
    public const string str_max="最大";
    public const string str_min ="最小";
    //征收
    public const string str_levybutton1 = "征收";
    /// <summary>
    /// Forced levy button after the normal levy, followed by captions for the factors listed with a
    /// levy: resident level, loyalty, prosperity, building levels and legion tech.
    /// </summary>
    public const string str_levybutton2 = "强征";
    public const string str_levylabel1 = "居民总等级:";
    public const string str_levylabel2 = "民众忠诚度:";
    public const string str_levylabel3 = "地区繁荣程度:";
    public const string str_levylabel4 = "主城帐房等级:";
    public const string str_levylabel5 = "主城建筑等级:";
    public const string str_levylabel6 = "铸币厂等级:";
    public const string str_levylabel7 = "军团征收科技:";
    public const string str_levylabel8 = "征收获银币:";
    public const string str_levylabel9 = "征收次数:";
    /// <summary>
    /// Diamond cost caption for a forced levy and the message shown once the day's levies are used
    /// up.
    /// </summary>
    public const string str_levylabel10 = "强征需要钻石:";
    public const string str_levylabel11 = "今日征收次数已用尽";
    public const string str_levylabelCD="征收冷时间:";
    public const string str_levylabel20 = "征收可获得银币:";
    public const string str_levylabel21 = "今日征收剩余次数:";
    /// <summary>
    /// Notice that levy counts are restored daily at 24:00; the text is shown exactly as written.
    /// </summary>
    public const string str_levylabel22 = "征收次数每日24 :00恢复";
    //商队
    public const string str_shangdui1 = "自家商队";
    /// <summary>
    /// Caravan screen: apply for a caravan, the empty state when trading with nobody, and automatic
    /// acceptance of applications.
    /// </summary>
    public const string str_shangdui2 = "申请商队";
    public const string str_shangdui3 = "你目前没有向任何人通商";
    public const string str_shangdui4 = "自动通过申请";
    //晋升变更
    public const string str_APromotionbutton1 = "领取俸禄";
    /// <summary>
    /// Promotion screen: donate-merit button, then current and next post, salary, required
    /// prestige, prestige rank and hero reward.
    /// </summary>
    public const string str_APromotionbutton2 = "捐献军功";
    public const string str_APromotionlabel1 = "当前官职:";
    public const string str_APromotionlabel2 = "当前俸禄:";
    public const string str_APromotionlabel3 = "当前威望:";
    public const string str_APromotionlabel4 = "晋升官职:";
    public const string str_APromotionlabel5 = "所需威望:";
    public const string str_APromotionlabel6 = "威望排名:";
    public const string str_APromotionlabel7 = "官职俸禄:";
    public const string str_APromotionlabel8 = "获得英雄:";

	
	//据点-训练
	public const string str_Trainbutton1 = "武魂训练师";
	/// <summary>
	/// Training buttons after the trainer: start, add slot, change mode, end, and two speed-up
	/// variants, the second one paid in diamonds.
	/// </summary>
	public const string str_Trainbutton2 = "开始训练";
	public const string str_Trainbutton3 = "增加训练位";
	public const string str_Trainbutton4 = "变更模式";
	public const string str_Trainbutton5 = "结束训练";
	public const string str_Trainbutton6 = "突飞猛进";
	public const string str_Trainbutton7 = "钻石突飞";
	
	/// <summary>
	/// Training detail captions for the hero list and each hero's stats, mode and cooldown.
	/// </summary>
	public const string str_Trainlabel1 = "英雄列表";
	public const string str_Trainlabel2 = "训练时间";
	public const string str_Trainlabel3 = "英雄:";
	public const string str_Trainlabel4 = "等级:";
	public const string str_Trainlabel5 = "兵种:";
	public const string str_Trainlabel6 = "属性:";
	public const string str_Trainlabel7 = "生命:";
	public const string str_Trainlabel8 = "部队:";
	public const string str_Trainlabel9 = "战力:";
	public const string str_Trainlabel10 = "训练模式:";
	public const string str_Trainlabel11 = "训练冷却时间:";

	/// <summary>
	/// Captions for the speed-up action: hero experience, merit cost, experience gained, speed-up
	/// tokens and cooldown.
	/// </summary>
	public const string str_Trainlabel12 = "英雄经验:";
	public const string str_Trainlabel13 = "消耗军功:";
	public const string str_Trainlabel14 = "突飞获得经验:";
	public const string str_Trainlabel15 = "突飞令:";
	public const string str_Trainlabel16 = "突飞冷却时间:";
    //招募
    public const string str_Recruitbutton1 = "招募";
    /// <summary>
    /// Dismiss button beside recruit, then hero, troop, attribute, unit type and power captions;
    /// two of them add explanatory text.
    /// </summary>
    public const string str_Recruitbutton2 = "下野";
    public const string str_Recruitlabel1 = "英雄:";
    public const string str_Recruitlabel2 = "部队:";
    public const string str_Recruitlabel3 = "属性:";
    public const string str_Recruitlabel4 = "兵种:";
    public const string str_Recruitlabel5 = "兵种说明:";
    public const string str_Recruitlabel6 = "战力:";
    public const string str_Recruitlabel7 = "战力说明:";

    //征兵
    public const string str_ZhengBinglabe1 = "征兵数量:";
    /// <summary>
    /// Conscription captions continue with grain cost, maximum, recruit count, and the militia
    /// cooldown and button.
    /// </summary>
    public const string str_ZhengBinglabe2 = "消耗粮食:";
    public const string str_ZhengBinglabe3 = "征兵最大数量:";
    public const string str_ZhengBinglabe4 = "招募数量:";
    public const string str_ZhengBinglabe5 = "征召义兵冷却时间:";
    public const string str_ZhengBinglabe6 = "征召义兵";
    //装备
    public const string str_Equipbutton1 = "装备";
    /// <summary>
    /// Unequip and unequip-all buttons, followed by item captions for name, level, hero, and main
    /// and secondary stats.
    /// </summary>
    public const string str_Equipbutton2 = "卸载";
    public const string str_Equipbutton3 = "全卸";

    public const string str_Equiplabe1 = "名称:";
    public const string str_Equiplabe2 = "等级:";
    public const string str_Equiplabe3 = "英雄:";
    public const string str_Equiplabe4 = "主属:";
    public const string str_Equiplabe5 = "副属:";
    //阵法
    public const string str_ZhenFabutton1 = "全部下阵";
    /// <summary>
    /// Use-this-formation button, then captions for the formation's name, level and notes, and for
    /// swapping the current hero with a new one.
    /// </summary>
    public const string str_ZhenFabutton2 = "使用此阵";

    public const string str_ZhenFalabe1 = "阵法名称:";
    public const string str_ZhenFalabe2 = "阵法等级:";
    public const string str_ZhenFalabe3 = "阵法说明:";
    public const string str_ZhenFalabe4 = "下阵";
    public const string str_ZhenFalabe5 = "上阵";
    public const string str_ZhenFalabe6 = "目前英雄";
    public const string str_ZhenFalabe7 = "新英雄";
    //科技
    public const string str_KeJibutton1 = "升级";
    /// <summary>
    /// Limit and description captions for tech; the upgrade word on the tech button appears again
    /// as str_tianfu_1.
    /// </summary>
    public const string str_KeJilabe1 = "限制:";
    public const string str_KeJilabe2 = "说明:";
    //培养
    public const string str_PeiYangbutton1 = "洗属性";
    /// <summary>
    /// Cultivation buttons keep, replace and rebirth, with old and new values for leadership, might
    /// and intellect.
    /// </summary>
    public const string str_PeiYangbutton2 = "保持";
    public const string str_PeiYangbutton3 = "替换";
    public const string str_PeiYangbutton4 = "转生";

    public const string str_PeiYanglabe1 = "原属性:";
    public const string str_PeiYanglabe2 = "新属性:";
    public const string str_PeiYanglabe3 = "统帅:";
    public const string str_PeiYanglabe4 = "武力:";
    public const string str_PeiYanglabe5 = "智力:";
    //仓库
    public const string str_CangKubutton1 = "上一页";
    /// <summary>
    /// Storage paging and expand buttons, plus view, buy and reinforce item actions.
    /// </summary>
    public const string str_CangKubutton2 = "下一页";
    public const string str_CangKubutton3 = "扩充仓库";
    public const string str_good_finder = "查看";
    public const string str_good_buy = "购买";
    public const string str_good_reforce = "强化";

    /// <summary>
    /// Shop tabs by slot: weapon, armor, horse, boots, ring, helmet, pendant and rare items.
    /// </summary>
    public const string str_ShangDianlabel1 = "兵器";
    public const string str_ShangDianlabel2 = "防具";
    public const string str_ShangDianlabel3 = "战马";
    public const string str_ShangDianlabel4 = "战靴";
    public const string str_ShangDianlabel5 = "戒指";
    public const string str_ShangDianlabel6 = "头盔";
	public const string str_ShangDianlabel7 = "挂件";
    public const string str_ShangDianlabel8 = "稀有物品";
    //强化
    public const string str_QiangHualabel1 = "全部";
    //委派
    public const string str_WeiPaiButton1 = "委派";
    /// <summary>
    /// Dispatch confirm and sell buttons, then captions for price, description, cooldown, silver
    /// from a sale and grade.
    /// </summary>
    public const string str_WeiPaiButton2 = "确定";
    public const string str_WeiPaiButton3 = "卖出";

    public const string str_WeiPailabel1 = "价格:";
    public const string str_WeiPailabel2 = "描述:";
    public const string str_WeiPailabel3 = "委派冷却时间:";
    public const string str_WeiPailabel4 = "卖出银币:";
    public const string str_WeiPailabel5 = "级别:";
    
    //写信
    public const string str_XieXinButton1 = "发送";

	/// <summary>
	/// Letter field captions and input hints for recipient and subject; the letter body has only a
	/// hint, with no caption.
	/// </summary>
	public const string str_XieXinlabel1 = "收信人:";
	public const string str_XieXinlabel2 = "主题:";
	public const string str_XieXinlabel3 = "请输入收信人名称:";
	public const string str_XieXinlabel4 = "请输入主题:";
	public const string str_XieXinlabel5 = "请输入信件内容:";
	//新建联系人
	public const string str_XinJianButton1 = "删除";
    /// <summary>
    /// Mailbox actions (delete, select all, reply) and column headers for selected, subject, time,
    /// type and sender.
    /// </summary>
    public const string str_XinJianButton2 = "全选";
    public const string str_XinJianButton3 = "回复";

	public const string str_XinJianlabel1 = "选中";
    public const string str_XinJianlabel2 = "主题";
    public const string str_XinJianlabel3 = "时间";
    public const string str_XinJianlabel4 = "类型";
    public const string str_XinJianlabel5 = "发信人";
    //主线
    public const string str_ZhuXianlabel1 = "任务列表:";
    /// <summary>
    /// Task detail captions and task buttons; str_task_btn4 to str_task_btn6 hold captions rather
    /// than button text, despite their names.
    /// </summary>
    public const string str_ZhuXianlabel2 = "名称:";
    public const string str_ZhuXianlabel3 = "难度:";
    public const string str_ZhuXianlabel4 = "描述:";
	public const string str_ZhuXianlabel5 = "攻略:";
    public const string str_ZhuXianlabel6 = "奖励:";
    public const string str_task_btn0="接受任务";
    public const string str_task_btn1="取消任务";
    public const string str_task_btn2="领取奖励";
    public const string str_task_btn3="刷新任务";
    public const string str_task_btn4="本周完成最高星级数:";
    public const string str_task_btn5="今日完成任务数量:";
    /// <summary>
    /// NGUI color markup: [ff0000] turns the bracketed note red and [-] restores the previous
    /// color.
    /// </summary>
    public const string str_task_btn6="  [ff0000](星级越高获得戒指品质越高)[-]";
    public const string str_task_btn7 = "立刻完成";
    //每日一关 一个蛋
    public const string str_ZaJinDanButton1 = "砸一个蛋";
    /// <summary>
    /// Golden egg event: break one, ten or all eggs, with counts of remaining eggs and hammers.
    /// </summary>
    public const string str_ZaJinDanButton2 = "砸十个蛋";
    public const string str_ZaJinDanButton3 = "全部砸开";
    public const string str_ZaJinDanlabel1 = "你今天剩余金蛋的个数:";
    public const string str_ZaJinDanlabel2 = "你当前的锤子数:";
    /// <summary>
    /// The two \n escapes make this hint render as three lines; it states that three eggs cost one
    /// diamond.
    /// </summary>
    public const string str_ZaJinDanlabel3 = "金蛋里可能有极品装备!\n 更多锤子可以在征战和征收中获得!\n 使用钻石可以全部砸开,三个金蛋花费一钻石";
    //天书
    public const string str_TianShulabel1 = "天书残卷列表:";
    /// <summary>
    /// Cost hint quoting 15 diamonds per diamond appraisal and 15000 silver per silver appraisal,
    /// rising with level. These numbers are display text only and are not read by any code here.
    /// </summary>
    public const string str_TianShulabel2 = "提示:钻石鉴定和重新鉴定每次需要15钻石,银币鉴定每次需要15000银币(银币随等级上涨):";
    public const string str_TianShulabel3 = "残页品质:";
    public const string str_TianShulabel4 = "残页星级:";
    public const string str_TianShulabel5 = "残页状态:";
    public const string str_TianShulabel6 = "人物描述:";
    public const string str_TianShulabel7 = "任务奖励:";
    public const string str_TianShulabel8 = "任务进度:";
    //军团任务
    public const string str_JunTuanButton1 = "上一页";
    /// <summary>
    /// Legion list paging, a GO button and column captions; str_JunTuanlabel7 labels the page-jump
    /// field.
    /// </summary>
    public const string str_JunTuanButton2 = "下一页";
    public const string str_JunTuanButton3 = "GO";
    public const string str_JunTuanlabel1 = "排名:";
    public const string str_JunTuanlabel2 = "名称:";
    public const string str_JunTuanlabel3 = "等级:";
    public const string str_JunTuanlabel4 = "国家:";
    public const string str_JunTuanlabel5 = "成员:";
    public const string str_JunTuanlabel6 = "军长:";
    public const string str_JunTuanlabel7 = "跳转到:";
    //加入军团
    public const string str_JunTuanlabel100 = "军团名称:";
    /// <summary>
    /// Join-legion dialog texts, numbered from 100 so they stay apart from the list captions above.
    /// </summary>
    public const string str_JunTuanlabel101 = "盟主:";
    public const string str_JunTuanlabel102 = "军团成员数:";
    public const string str_JunTuanlabel103 = "军团签名:";
    public const string str_JunTuanlabel104 = "申请加入";
    public const string str_JunTuanlabel105 = "取消申请";
    public const string str_JunTuanlabel106 = "确定";
    public const string str_JunTuanlabel107 = "申请加入军团";
    public const string str_JunTuanlabel108 = "请输入验证信息";
    //创建军团
    public const string str_JunTuanButton4 = "建立军团";
    /// <summary>
    /// Create-legion form: a name of up to four characters, a one-character banner and a signature.
    /// </summary>
    public const string str_JunTuanlabel8 = "军团名称:";
    public const string str_JunTuanlabel9 = "请输入军团名称";
    public const string str_JunTuanlabel10 = "可以输入四个字:";
    public const string str_JunTuanlabel11 = "军旗设计:";
    public const string str_JunTuanlabel12 = "只能输入一个字:";
    public const string str_JunTuanlabel13 = "请输入军旗:";
    public const string str_JunTuanlabel14 = "军团签名:";
    public const string str_JunTuanlabel16 = "(好的签名可以吸引跟多的玩家加入):";
    public const string str_JunTuanlabel17 = "请输入军团签名:";
    //军团-信息
    public const string str_JTXinXilabel1 = "修改名称";
    /// <summary>
    /// Legion info actions. str_JTXinXilabel40 and 41 stop a pending disband and show its time, and
    /// str_JTXinXilabel105 is the leave action.
    /// </summary>
    public const string str_JTXinXilabel2 = "修改军旗";
    public const string str_JTXinXilabel3 = "群发邮件";
    public const string str_JTXinXilabel4 = "解散军团";
    public const string str_JTXinXilabel40 = "终止解散";
    public const string str_JTXinXilabel41 = "解散时间";
    public const string str_JTXinXilabel5 = "修改军团签名";
    public const string str_JTXinXilabel105 = "退出军团";
    /// <summary>
    /// Legion info field captions, from name and creation date down to the five rank titles.
    /// </summary>
    public const string str_JTXinXilabel6 = "军团名称:";
    public const string str_JTXinXilabel7 = "创建日期:";
    public const string str_JTXinXilabel8 = "军团等级:";
    public const string str_JTXinXilabel9 = "军团创始人:";
    public const string str_JTXinXilabel10 = "所属国家:";
    public const string str_JTXinXilabel11 = "军团人数:";
    public const string str_JTXinXilabel12 = "军团长:";
    public const string str_JTXinXilabel13 = "副团长:";
    public const string str_JTXinXilabel14 = "千夫长:";
    public const string str_JTXinXilabel15 = "百夫长:";
    public const string str_JTXinXilabel16 = "伍长:";

    public const string str_JTXinXilabel17 = "修改军团名称";
    /// <summary>
    /// Rename cost note with NGUI markup: [00ff00] colors the 50-diamond cost green and [-] ends
    /// the color.
    /// </summary>
    public const string str_JTXinXilabel18 = "说明:花费[00ff00]50钻石[-] (四个字以内)";
    public const string str_JTXinXilabel19 = "修改军旗";
    public const string str_JTXinXilabel20 = "说明:只能输入一个字";
    public const string str_JTXinXilabel21 = "请在这输入军团名称";
    public const string str_JTXinXilabel22 = "请在这输入军旗";
    public const string str_JTXinXilabel23 = "修改军团签名信息";
    public const string str_JTXinXilabel24 = "好的签名可以吸引跟多的玩家加入";

	//军团-成员
	public const string str_JTChengYuanlabel1 = "踢出军团";
	/// <summary>
	/// Legion member captions: post, location, last login, contribution and signature, following
	/// the kick action.
	/// </summary>
	public const string str_JTChengYuanlabel2 = "官职:";
	public const string str_JTChengYuanlabel3 = "位置:";
	public const string str_JTChengYuanlabel4 = "最后登录时间:";
	public const string str_JTChengYuanlabel5 = "贡献:";
	public const string str_JTChengYuanlabel6 = "个性签名:";
	//军团-科技 军旗
	public const string str_JTKeJilabel1 = "默认捐赠科技:";
	/// <summary>
	/// Legion tech and banner donation captions. Labels 4 and 14 hold the same text, and 5 and 15
	/// are two wordings of donating silver.
	/// </summary>
	public const string str_JTKeJilabel2 = "已捐赠:";
	public const string str_JTKeJilabel3 = "限制:";
	public const string str_JTKeJilabel4 = "今日捐赠:";
	public const string str_JTKeJilabel5 = "捐赠银币";
	public const string str_JTKeJilabel6 = "升级军旗";
	public const string str_JTKeJilabel7 = "军团等级:";
	public const string str_JTKeJilabel8 = "默认捐赠";
	public const string str_JTKeJilabel10 = "增加";
	public const string str_JTKeJilabel11 = "减少";
	public const string str_JTKeJilabel12 = "最大";
	public const string str_JTKeJilabel13 = "开始捐赠";
	public const string str_JTKeJilabel14 = "今日捐赠:";
	public const string str_JTKeJilabel15 = "捐献银币";
	//军团-申请
	public const string str_JTShenQinglabel1 = "通过申请";
	/// <summary>
	/// Reject button paired with approve for legion applications.
	/// </summary>
	public const string str_JTShenQinglabel2 = "拒绝申请";
	//排行
	public const string str_PaiHangButton1 = "全部";
	/// <summary>
	/// Ranking filter tabs for three factions, after the all tab.
	/// </summary>
	public const string str_PaiHangButton2 = "埃及";
	public const string str_PaiHangButton3 = "罗马";
	public const string str_PaiHangButton4 = "希腊";
	
	/// <summary>
	/// Ranking column headers for the player and legion tables.
	/// </summary>
	public const string str_PaiHanglabel1 = "排名";
	public const string str_PaiHanglabel2 = "玩家名";
	public const string str_PaiHanglabel3 = "所属势力";
	public const string str_PaiHanglabel4 = "所属军团";
	public const string str_PaiHanglabel5 = "等级";
	public const string str_PaiHanglabel6 = "威望数值";
	public const string str_PaiHanglabel7 = "军团名";
	public const string str_PaiHanglabel8 = "军团等级";
	public const string str_PaiHanglabel9 = "军牌";
	public const string str_PaiHanglabel10 = "人数";
	public const string str_PaiHangButton0 = "查看更多";
	/// <summary>
	/// Rank entry actions (private chat, enter, copy, mail) and captions for a player's or a
	/// legion's detail popup.
	/// </summary>
	public const string str_rank_btn1="私聊";
	public const string str_rank_btn2="进入";
	public const string str_rank_btn3="复制";
	public const string str_rank_btn4="邮件";
	public const string str_rank_10="名称:";
	public const string str_rank_11="等级:";
	public const string str_rank_12="官职:";
	public const string str_rank_13="位置:";
	public const string str_rank_14="个性签名:";
	public const string str_rank_20="盟主:";	
	public const string str_rank_21="成员:";	

	//开箱子
	public const string str_XiangZilabel1 = "铁箱";
	/// <summary>
	/// Chest tiers iron, bronze, silver and gold; suffixes 5 to 8 are longer forms of 1 to 4, and 0
	/// and 13 share the open-chest text.
	/// </summary>
	public const string str_XiangZilabel2 = "铜箱";
	public const string str_XiangZilabel3 = "银箱";
	public const string str_XiangZilabel4 = "金箱";
	public const string str_XiangZilabel0 = "开箱子";
	public const string str_XiangZilabel5 = "铁箱子";
	public const string str_XiangZilabel6 = "铜箱子";
	public const string str_XiangZilabel7 = "银箱子";
	public const string str_XiangZilabel8 = "金箱子";
	/// <summary>
	/// How each chest tier is obtained: online-time thresholds for iron, bronze and silver, and
	/// purchase for gold.
	/// </summary>
	public const string str_XiangZilabel9 = "每天在线累计5分总或30分钟均可获得铁箱子";
	public const string str_XiangZilabel10 = "每天在线累计1小时或2小时均可获得铜箱子";
	public const string str_XiangZilabel11 = "每天在线累计4小时或8小时均可获得银箱子";
	public const string str_XiangZilabel12 = "可通过购买等途经获得金箱子";
	public const string str_XiangZilabel13 = "开箱子";
	public const string str_XiangZilabel14 = "恭喜获得:";
	
	//世界地区
	public const string str_world_1 ="繁荣:";
	/// <summary>
	/// World region captions: prosperity, own-nation share, specialty, prices, level cap and notes.
	/// </summary>
	public const string str_world_2 ="本国占有:";
	public const string str_world_3 ="特色:";
	public const string str_world_4 ="物价:";
	public const string str_world_5 ="等级上限:";
	public const string str_world_6 ="说明:";
	public const string str_tianfu_1="升级";
	
    //游戏声明
    public static string getAbout()
    {
        // getAbout is a method, not a const, so this text is built on each call and read at run
        // time. It starts and ends with a newline, so a caller that appends it gets its own line.
        string name = "\n游戏名称:古罗传奇    版本:V1.0\n";
        return name;
    }
}
