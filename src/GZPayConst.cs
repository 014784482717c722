/// <summary>
/// Holds string constants for the payment confirmation and exit dialogs: field labels, button
/// captions, a purchase prompt, an exit question, more-games text with its URL, and the Resources
/// prefab paths for each dialog. pay5 contains a {0} placeholder, so it needs a string.Format
/// argument such as the price. Some values end in a space, which stays part of the displayed text.
/// </summary>
public class GZPayConst
{
	public const string pay_sp_provider = "示例游戏工作室 ";
	public const string pay1 = "道具名称:";
	public const string pay2 = "价格:";
	public const string pay3 = "道具说明:";
	public const string pay4 = "点";
	public const string pay5 = "[即消费{0}元人民币].";
	public const string pay10 = "确定";
	public const string pay11 = "取消";
	public const string pay21 = "尊敬的用户,您即将购买的是:";
	public const string pay22 = "游  戏  名:";
	public const string pay23 = "道  具  名:";
	public const string pay24 = "服务提供商:";
	public const string pay25 = "资 费 说 明:";
	public const string pay26 = "\n点击[确定]按钮确认购买,[中国移动].";
	public const string pay27 = "更多精彩Android(安卓)/Ophone游戏\n尽在中国移动游戏频道\ng.10086.cn";
	public const string pay_more_game_url = "http://g.10086.cn/a/";
	public const string pay15 = "是否退出游戏?";
	public const string pay_path_ui_list = "SELMELIN/Prefab/payUI";
	public const string pay_path_uidetail = "SELMELIN/Prefab/payDaojuDetail";
	public const string pay_path_exitui = "SELMELIN/Prefab/payExitGameUI";
	public const string pay_path_gamemore = "SELMELIN/Prefab/payExitGameMoreLink";
	/// <summary>
	/// Same path that SelmelinUIManager.showHelpUI loads directly.
	/// </summary>
	public const string pay_path_help = "SELMELIN/Prefab/selmelinHelp";
}
