/*
 * Builds and drives a help screen: a vertical list of fifteen topic rows and a text label that
 * shows the chosen topic's sections. setData is called right after the prefab is instantiated. It
 * fills the parallel name, title and content arrays when needed, finds the label, clones one row
 * per topic and selects the first topic. Row clicks arrive through clickUpdate with an index
 * parsed from the row name; it dims the other rows, rewrites the label and scrolls the right panel
 * back to the top. btnClose drops references through gc, destroys the panel and the screen, then
 * unloads unused assets.
 */
using System;
using System.Text;
using UnityEngine;

public class CtrlHelp : MonoBehaviour
{
	/// <summary>
	/// Same name that Start gives the GameObject and that ClickHelpItem looks up with
	/// GameObject.Find.
	/// </summary>
	public const string TAG = "UI_Help";
	/// <summary>
	/// Arrays indexed by topic: item_nameArray holds the row text, and item_title[k][i] with
	/// item_content[k][i] forms section i of topic k.
	/// </summary>
	private string[] item_nameArray;
	private string[][] item_title, item_content;
	private UILabel labelCnt;
	public GameObject helpItem;
	public GameObject mContainer;
	public UIPanel rightPanel;
	/// <summary>
	/// Index of the selected topic; -1 means none yet, which makes setAdapter select topic 0 after
	/// building the rows.
	/// </summary>
	public int clickedHelpItem = -1;
	
	private void Start()
	{
		// Instantiate gives the clone a "(Clone)" suffix, so the name is reset here; until Start
		// runs, GameObject.Find("UI_Help") in ClickHelpItem fails.
		base.name = "UI_Help";
		this.adapterLcd();
		// SelmelinUIManager calls setData before Start runs, so the arrays may already exist; this
		// call rebuilds them with the same contents.
		this.initData();
	}
	
	private void adapterLcd()
	{
		int screenWidth = UnityEngine.Screen.width;
		int screenHeight = UnityEngine.Screen.height;
		float scaleX = (float)UnityEngine.Screen.width / 800f;
		float ratio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
		// Rounding to two decimals lets exact float comparisons match screens such as 480x320
		// (1.50), 1024x768 (1.33) and 1280x800 (1.60).
		ratio = float.Parse(ratio.ToString("0.00"));
		if (ratio == 1.6f)
		{
		}
		else if (ratio == 1.5f)
		{
			// Only the 1.50 ratio changes the layout, by rescaling the back sprite and moving the
			// close button; both objects must exist, or Find returns null.
			GameObject gameObject = GameObject.Find("subui_common_back");
			gameObject.transform.localScale = new Vector3(73.50001f, 81f, 0f);
			GameObject gameObject2 = GameObject.Find("closeHelp");
			gameObject2.transform.localPosition = new Vector3(33.54648f, 36.68808f, 0f);
		}
		else
		{
			if (ratio == 1.33f)
			{
				return;
			}
			if (ratio > 1.7f)
			{
				return;
			}
		}
	}
	
	private void btnClose()
	{
		// gc runs first, so this component no longer holds the arrays, the row template or the
		// label fonts when UnloadUnusedAssets runs.
		this.gc();
		// Destroy takes effect at the end of the frame; the field is nulled now so nothing later
		// uses the panel.
		Destroy(this.rightPanel.gameObject);
		this.rightPanel = null;
		Destroy(base.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	private void OnDestroy()
	{
	}
	
	/// <summary>
	/// Nulls each data array element and then the arrays, drops the row template and container, and
	/// strips text and font from each child label. Once it has run, setData can't rebuild rows,
	/// because helpItem and mContainer are null.
	/// </summary>
	public void gc()
	{
		int count = 0;
		if (this.item_nameArray != null)
		{
			count = this.item_nameArray.Length;
			for (int i = 0; i < count; i++)
			{
				this.item_nameArray[i] = null;
			}
			this.item_nameArray = null;
		}
		if (this.item_title != null)
		{
			count = this.item_title.Length;
			for (int i = 0; i < count; i++)
			{
				this.item_title[i] = null;
			}
			this.item_title = null;
		}
		if (this.item_content != null)
		{
			count = this.item_content.Length;
			for (int i = 0; i < count; i++)
			{
				this.item_content[i] = null;
			}
			this.item_content = null;
		}
		this.labelCnt = null;
		this.helpItem = null;
		this.mContainer = null;
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>();
		UILabel[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			UILabel uILabel = array[i];
			uILabel.text = null;
			uILabel.font = null;
		}
	}
	
	private void initData()
	{
		// Row order sets the topic index used throughout: row name help<i>, item_title[i] and
		// item_content[i].
		this.item_nameArray = new string[]
	 {
	 "游戏介绍",
	 "操作指南",
	 "背景介绍",
	 "游戏三大势力",
	 "基本操作",
	 "新人引导",
	 "在线客服",
	 "任务系统",
	 "英雄",
	 "商城系统 ",
	 "布阵系统",
	 "装备系统",
	 "PK系统",
	 "军团系统",
	 "聊天与邮件系统"
	 };
		// Only the outer array is created here; each inner title array is sized below to match
		// that topic's content sections.
		this.item_title = new string[this.item_nameArray.Length][];
		this.item_content = new string[][]
	 {
	 new string[]
	 {
	 "凯撒之剑OL是一款以古罗马时代为背景的战争策略回制手机网游.全新3D渲染2D的震撼画面,无微不至的帮助与引导,让人神迷的英雄系统,千变万化的排兵布阵,乐趣无穷的PK与战役,让您进入一个前所未有的游戏体验"
	 },
	 new string[]
	 {
	 "1,下载游戏并且安装.安装后用户的手机内应该出现游戏的图标.\n\n2点击图标进入登陆注册页面\n\n3、成功注册帐号进入选服界面.\t\n\n4、选服成功后,正式进入游戏,开始创建自已的角色名。\n\n5、在游戏中,会有8个英雄供玩家选择,作为游戏中初始的英雄！\n\n6、按照新手引导和游戏提示正式进入游戏。"
	 },
	 new string[]
	 {
	 "自人类诞生以来,部落不断扩展,技术不断进步,逐渐发展出了一个个文明,他们有的醉心文化艺术、有的擅长航海贸易、有的热衷霸权战争；在历史长河中,无数文明兴起而又衰亡。最后,三支大的文明留存了下来,他们分别是罗马文明、埃及文明和匈奴文明。他们各自建立了自己独特的文化,亦拥有强大的军力，相互之间剑拔弩张，全面的战争一触即发。"
	 },
	 new string[]
	 {
	 "由于社会各个阶层矛盾的日益突出,造成罗马自三次布匿战争后的发展缓慢与不协调,自幼就受到了希腊文化的熏陶的格拉古兄弟在出任保民官时先后进行改革,提出了以下一些改革法案。但这个法案,触犯了大土地所有者的利益,他们用种种手段阻止法案的实施",
	 "相传罗马人是特洛伊遗民的后代,他们飘洋过海,终于在泰伯河畔建立起了自己的部落。罗马实行公民制度下的的共和政治,所有成年公民都享有公民的权利和义务,元老院是最高权利机构,由它们共同选举一名执政官行使管理权。罗马的人文科学、建筑技术独树一帜,哲学、法律、数学、戏剧都是他们留给后世的伟大遗产。",
	 " 世界上最古老的文明,政教合一的宗教帝国,最高首领法老王既是世俗世界的王,又被视为天神之一；尼罗河孕育了这个沙漠中的帝国,每年泛滥的洪水带来了肥沃的土壤,因此这被视为新年的开始；埃及的建筑艺术成就无比辉煌,作为法老陵墓的金字塔,被视为人类文明的奇迹、建筑技术的奇观。",
	 "英国散文学家布封先生说,人类文明史上最高贵的一次征服,乃是对马的征服。东方和西方开始往来,是因为有了马。阴山一带河套地区的匈奴民族就是世界上最早驯服马的民族之一。"
	 },
	 new string[]
	 {
	 "征收是获得银币最主要的途径。选中天赋-王的宝座,点击“征收”按钮即可获得一定数量的银币。每次征收的时间间隔为30分钟,每天可以进行12次-15次普通征收。",
	 "要想提升英雄等级,必须要坚持不懈的进行训练。选中英雄塔,点击“训练”按钮进入训练界面。从左侧的英雄列表中选择参加训练的英雄,再选择训练时间即可安排英雄进行训练。",
	 "征战是游戏的主线,每个征战场景中都分布着不同的敌对势力,只有击败他们,才可以进入高等级区域进行发展。点击界面右下角的“征战”按钮,选择敌人即可进行攻击。灰色的敌人是普通敌人；黄色的是精英敌人,击败之后会随机掉落装备；红色的敌人是主将,击败之后可以为您所用。 "
	 },
	 new string[]
	 {
	 "游戏采用分布式加载新的引导,在玩家进入游戏后,在玩家第一次接触某个游戏功能的时候,才出相应的引导。这次即让玩体验了游戏,也让玩家更自然的接触教程。改变了传统的把教程一口气推给玩家作法。教程在玩家下次进入后,也会继续"
	 },
	 new string[]
	 {
	 "玩家在游戏中发现任何问题或建议或投讨,都可以通过在游戏向GM提高,客服人员会第一时间对用户的反馈信息进行回复。"
	 },
	 new string[]
	 {
	 "引导玩家一步步熟悉游戏的各种功能和系统。任务为接续形式,必须首先完成低级任务才能出现后续任务。"
	 },
	 new string[]
	 {
	 "通过英雄塔可对英雄进行训练、招募、培养等操作。三个势力的英雄有298个,每个英雄各具特色,兵种和技术各不相同,他们之间相生相克。著名的英雄需要一定的威望才能顺利猎头."
	 },
	 new string[]
	 {
	 "玩家通过点击王道界面选择【商铺】建筑,进入到商城界面。 通过商城系统,玩家可将打怪或任务等多种途径获得的物品卖出,获得一定的金钱收益,同时玩家也可以商店中购买到行走江湖必备的物品"
	 },
	 new string[]
	 {
	 "根据敌我情况合理的排兵布阵是克敌制胜的关键。凯撒之剑OL中共为您提供给了8种阵型,每种阵型都有独特的加成。根据对手部队的组成和阵型,您需要合理调整您的部队的阵型并合理安排肉盾,攻击输出,控制,治疗等角色,以发挥团队的最大实力,以最小的损失来击溃对手获得胜利。"
	 },
	 new string[]
	 {
	 "再好的英雄,如果不能配上合适的装备,蚊子都能欺负他,不同的英雄,对装备的要求不一样,如一个攻击性的魔法将,一枚高品质戒指,将是他最理想的攻击武器。"
	 },
	 new string[]
	 {
	 "游戏设有银矿战、区战、精英战、攻坚战、军团切磋、推图战、军团战等多个战役方式,各种战役需要不同类型的玩家之类相互配合,才能取得最后胜利,单打独斗的代价将非常高。\n战役中,在不同的时间段和模式下进行！尽可能多的参与战役,将是我们获得各种奖励、装备、钱币、经验的好方式。\n\n银矿战是获得银币的战争,三方势力的战争,胜利一方将得到更多的银币收入,战役在将方不定期举行区战是同等级不同地区之间玩家的战争,输了一方的地区将被别的势力战领。\n\n精英战是获得装备和军功的战役,建立精英战的玩家将有更多的机会获得好装备。   \n\n推图战是玩家前期的主线战役,征战地图的所有战役都需依次推完才能收集到相关英雄,是进入中后期的必经之路。\n\n军团切磋得试探其它玩家实力的战役"
	 },
	 new string[]
	 {
	 "军团是作为游戏工会,是不可或缺的一部分,军团中,不仅有清晰的官职分工,大家同心协心,还能在攻防、内政进行加成。"
	 },
	 new string[]
	 {
	 "凯撒之剑OL的游戏世界中为玩家设计了多种多样的交流方式,玩家可以自由选择频道与其他玩家进行交流,也可以私密地享受不受打扰的二人世界,还可以与志同道合的朋友组成团队进行队内沟通,甚至可以随时随地向您的朋友发去邮件,不论他在线与否,都会在第一时间收到您的讯息！"
	 }
	 };
		// Each title array's length drives the loop in updateRightPanel and must not exceed the
		// matching item_content array, which is read with the same indexes; topic 3 has four
		// sections and topic 4 has three.
		item_title[0] = new string[1];
		item_title[1] = new string[1];
		item_title[2] = new string[1];
		item_title[3] = new string[4];
		item_title[4] = new string[3];
		item_title[5] = new string[1];
		item_title[6] = new string[1];
		item_title[7] = new string[1];
		item_title[8] = new string[1];
		item_title[9] = new string[1];
		item_title[10] = new string[1];
		item_title[11] = new string[1];
		item_title[12] = new string[1];
		item_title[13] = new string[1];
		item_title[14] = new string[1];
		item_title[0][0] = "游戏介绍";
		item_title[1][0] = "操作指南";
		item_title[2][0] = "背景介绍";
		item_title[3][0] = string.Empty;
		item_title[3][1] = "罗马";
		item_title[3][2] = "埃及";
		item_title[3][3] = "匈奴";
		item_title[4][0] = "征收";
		item_title[4][1] = "训练";
		item_title[4][2] = "征战";
		item_title[5][0] = "新人引导";
		item_title[6][0] = "在线客服";
		item_title[7][0] = "任务系统";
		item_title[8][0] = "英雄";
		item_title[9][0] = "商城系统 ";
		item_title[10][0] = "布阵系统";
		item_title[11][0] = "装备系统";
		item_title[12][0] = "PK系统";
		item_title[13][0] = "军团系统";
		item_title[14][0] = "聊天与邮件系统";
	}
	
	private void initWidget()
	{
		// Keeps the label named LabelCnt for topic text and sets the text of the list heading
		// label.
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>();
		UILabel[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			UILabel uILabel = array[i];
			if (uILabel.name == "LabelCnt")
			{
				this.labelCnt = uILabel;
			}
			else if (uILabel.name == "Label_listtitle")
			{
				uILabel.text = "帮助列表";
			}
		}
	}
	
	public void setData()
	{
		// When this runs right after Instantiate, Start has not run yet, so the data is built here
		// on demand.
		if (this.item_nameArray == null)
		{
			this.initData();
		}
		if (this.labelCnt == null)
		{
			this.initWidget();
		}
		// Every call instantiates a full new set of rows, so calling setData twice leaves
		// duplicate rows in the container.
		this.setAdapter();
	}
	
	private void setAdapter()
	{
		float item_posX = -0f;
		float item_posY = 170.8687f;
		float nextPosX = 0f;
		float nextPosY = 119.6081f;
		// offsetY = 119.6081 - 170.8687 = -51.2606, the step between rows; offsetX is 0, and every
		// row is placed at x = 0.
		float offsetX = nextPosX - item_posX;
		float offsetY = nextPosY - item_posY;
		for (int i = 0; i < this.item_nameArray.Length; i++)
		{
			string text = this.item_nameArray[i];
			GameObject gameObject = UnityEngine.Object.Instantiate(this.helpItem) as GameObject;
			gameObject.SetActive(true);
			gameObject.transform.parent = this.mContainer.transform;
			gameObject.transform.localScale = Vector3.one;
			// The help<i> name is the only link from a row to its topic: ClickHelpItem and
			// updateListBackground parse i back from it.
			gameObject.name = "help" + i;
			int column = 0;
			int row = i;
			// Row i sits at y = 170.8687 + i * -51.2606, for example row 2 at 68.3475, so the list
			// grows downward.
			gameObject.transform.localPosition = new Vector3(item_posX, item_posY + (float)row * offsetY, 0f);
			UILabel componentInChildren = gameObject.GetComponentInChildren<UILabel>();
			componentInChildren.text = text;
		}
		// Only the first build selects topic 0; an earlier selection is kept and is not reapplied
		// here.
		if (this.clickedHelpItem < 0)
		{
			this.clickedHelpItem = 0;
			this.clickUpdate(this.clickedHelpItem);
		}
	}
	
	private void updateListBackground(int index)
	{
		// Every UISprite under the container must be a direct child of a help<i> row, or int.Parse
		// fails on the parent's name.
		UISprite[] componentsInChildren = this.mContainer.GetComponentsInChildren<UISprite>();
		UISprite[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			UISprite uISprite = array[i];
			UISprite nav = uISprite;
			Transform parent = nav.transform.parent.transform;
			int itemIndex = int.Parse(parent.gameObject.name.Substring("help".Length));
			// The selected row's sprite is fully opaque, and the others fade to 0.4 alpha.
			if (itemIndex == index)
			{
				uISprite.alpha = 1f;
			}
			else
			{
				uISprite.alpha = 0.4f;
			}
		}
	}
	
	/// <summary>
	/// Index must lie in 0..14, or the title lookup in updateRightPanel throws.
	/// </summary>
	public void clickUpdate(int index)
	{
		this.clickedHelpItem = index;
		this.updateListBackground(this.clickedHelpItem);
		this.updateRightPanel(index);
		if (null != this.rightPanel)
		{
			// Setting the panel's local y and the clip range's y to 0 scrolls the text back to the
			// top for the new topic, while x, width and height are kept.
			Vector4 clipRange = this.rightPanel.clipRange;
			this.rightPanel.transform.localPosition = new Vector3(this.rightPanel.transform.localPosition.x, 0f, 0f);
			this.rightPanel.clipRange = new Vector4(clipRange.x, 0f, clipRange.z, clipRange.w);
		}
	}
	
	private void updateRightPanel(int index)
	{
		// Before initWidget has found LabelCnt, the selection still updates, but no text is shown.
		if (null != this.labelCnt)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("\n");
			int titleCount = this.item_title[index].Length;
			for (int i = 0; i < titleCount; i++)
			{
				// [000000] and [-] are NGUI color tags: each section title is shown in black, and
				// then the color reverts for the indented body, which is followed by a blank line.
				stringBuilder.Append("[000000]" + this.item_title[index][i] + "[-]\n");
				stringBuilder.Append("    " + this.item_content[index][i] + "\n\n");
			}
			this.labelCnt.text = stringBuilder.ToString();
		}
	}
}
