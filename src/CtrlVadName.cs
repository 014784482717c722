/*
 * Runs the nickname panel: it fills an input with a randomly built name, sends the entered name to
 * the server for validation, and waits for the answer while a spinner is shown. clickBtnConfirm
 * adds cmdCallBack to the parser handler and starts a one-second tick. cmdCallBack stores the
 * result in the static rflag, and Update polls that flag every frame. On success the sent name is
 * stored on the user, the general-selection panel opens and this panel is destroyed; on failure a
 * tip shows the reason; after six ticks the socket is closed and reconnected.
 */
using UnityEngine;

public class CtrlVadName : MonoBehaviour {
	private GameObject objProgressbar;
	/// <summary>
	/// Seconds spent waiting for the server answer, raised by doTimeCount through InvokeRepeating;
	/// Update treats 6 as a timeout and resets it to 0.
	/// </summary>
	private int timeCounter = 0;
	private UIInput mInput;
	/// <summary>
	/// Copy of the input text taken at confirm time; Update stores this, not the current input
	/// text, as the validated name.
	/// </summary>
	private string sentName = "";
	private string[] FIRST_NAME;
	private string[] SEC_NAME;
	/// <summary>
	/// Result handed from cmdCallBack to Update: -1 means nothing pending, 0 success, 1 failure
	/// with a reason. Being static, it is shared by every instance of this panel.
	/// </summary>
	private static int rflag = -1;

	/// <summary>
	/// Failure text from the server, set only when the result is 1.
	/// </summary>
	private static string reason = "";

	void Start () {
		// Clears any earlier validated name, so nothing counts as accepted until the server
		// answers for this panel.
		User.getUser().validatedName = "";
		setLabels();
	}

	void OnDestroy(){
		gc();
	}

	
	/// <summary>
	/// Detaches button targets, sprite atlases, label text and fonts in every child, then drops the
	/// name tables. On the destroyUI path it runs twice, once directly and once from OnDestroy;
	/// each step only assigns null, so the repeat only reassigns null.
	/// </summary>
	public void gc(){
		UIButtonMessage[] butMsgs = this.gameObject.GetComponentsInChildren<UIButtonMessage>();
		foreach( UIButtonMessage butMsg in butMsgs ){
			if( null != butMsg ){
				butMsg.target = null;
			}
		}
		butMsgs = null;

		UIButtonTween[] butTwenn = this.gameObject.GetComponentsInChildren<UIButtonTween>();
		foreach( UIButtonTween but in butTwenn ){
			if( null != but ){
				but.tweenTarget = null;
			}
		}
		butTwenn = null;

		UIButtonOffset[] butOff = this.gameObject.GetComponentsInChildren<UIButtonOffset>();
		foreach( UIButtonOffset but in butOff ){
			if( null != but ){
				but.tweenTarget = null;
			}
		}
		butOff = null;

		UIButtonScale[] butScale = this.gameObject.GetComponentsInChildren<UIButtonScale>();
		foreach( UIButtonScale but in butScale ){
			if( null != but ){
				but.tweenTarget = null;
			}
		}
		butScale = null;

		UISprite[] sprites = this.gameObject.GetComponentsInChildren<UISprite>();
		foreach( UISprite sp in sprites ){
			if( null != sp ){
				sp.atlas = null;
				sp.spriteName = null;
			}
		}
		sprites = null;

		UILabel[] labels  = this.gameObject.GetComponentsInChildren<UILabel>();
		foreach( UILabel lab in labels ){
			if( null != lab ){
				lab.text = null;
				lab.font = null;
			}
		}
		labels = null;


		gcName();

		Debug.LogWarning("CtrlVadName.OnDestroy");
	}

	private void destroyUI(){
		gc();
		// DestroyImmediate triggers OnDestroy, which calls gc again; UnloadUnusedAssets then runs
		// after the panel is gone.
		DestroyImmediate( this.gameObject );
		Resources.UnloadUnusedAssets();
	}

	private void showProgressbar(){
		GameObject objp = Resources.Load("login/Panel_RotateBar") as GameObject;
		objProgressbar = Instantiate(objp) as GameObject;
		objProgressbar.SetActive(true);
		// The spinner is parented under the shared cover root, not this panel, so destroying the
		// panel does not remove it; closeProgressbar has to.
		objProgressbar.transform.parent = InitCover.mParent.transform;
		objProgressbar.transform.localPosition = new Vector3(0f,0f,0f);
		objProgressbar.transform.localScale = new Vector3(1f,1f,1f);
		
		objp = null;
	}

	private void closeProgressbar(){
		objProgressbar.GetComponent<RotateProgress>().gc();
		DestroyImmediate(objProgressbar);
		objProgressbar = null;
	}
	
	private void Update () {
		// Success is handled first: cancel the tick, hide the spinner, then open the
		// general-selection panel before this one is destroyed.
		if ( rflag == 0 ){
			rflag = -1;
			CancelInvoke();
			timeCounter = 0;
			
			closeProgressbar();
			
			// Stores the name that was sent for validation, so edits made while waiting are not
			// what gets stored.
			User.getUser().validatedName = sentName;
			
			InitCover.showSelectGeneral();
			
			destroyUI();
		}
		
		// Six one-second ticks without an answer: restart the tick from zero, show a retry tip and
		// reconnect the socket. The spinner stays up and cmdCallBack stays subscribed.
		if ( timeCounter == 6 ){
			CancelInvoke();
			timeCounter = 0;
			Debug.LogWarning(" 超时了。。。。。。。。。。。。。。。。。 " );
			this.showTips("您的网络不给力,现正在偿试重新连接...");
			NIOSocket.getInstance().close();
			InvokeRepeating("doTimeCount",0f,1.0f);
			NIOSocket.getInstance().reConnectSocket();
		}
		
		// Failure: the spinner closes and the server's reason is shown; the input keeps its text
		// so the player can edit it and confirm again.
		if( rflag == 1 ){
			rflag = -1;
			CancelInvoke();
			closeProgressbar();


			this.showTips(reason + "");
			timeCounter = 0;
		}
	}

	/// <summary>
	/// Called once per second by the InvokeRepeating started in clickBtnConfirm or in the timeout
	/// branch of Update.
	/// </summary>
	private void doTimeCount(){
		timeCounter++;
	}
	
	private void showTips(string msg){
		InitCover.showTipsUI(""+msg,null);
	}

	/// <summary>
	/// Button message handler: replaces the input text with a new random name and clears any
	/// validated name.
	/// </summary>
	private void clickBtnRandomName(){
		Debug.Log("				clickBtnRandomName");
		User.getUser().validatedName = "";

		if( mInput != null ){
			mInput.text = getRandomFullName();
		}
	}
	
	/// <summary>
	/// Empty input shows a tip and sends nothing. Otherwise the spinner shows, the tick restarts
	/// from zero, the name is saved to sentName, and cmdCallBack is added to the parser handler
	/// before the command goes out.
	/// </summary>
	private void clickBtnConfirm(){
		Debug.Log("				clickBtnConfirm");
		User.getUser().validatedName = "";
		string names = "";
		if( mInput != null ){
			names = mInput.text;
		}
		if( names.Length > 0 ){
			showProgressbar();
			CancelInvoke();
			timeCounter = 0;
			
			InvokeRepeating("doTimeCount",0f,1.0f);
			
			
			sentName = names;
			DParserSys.getInstance().handler +=cmdCallBack;
			CMDMainCity.cmdVadNickName(names);
		}else{
			InitCover.showTipsUI("昵称不能为空,请重新输入",null);
		}


	}
	
	/// <summary>
	/// Removes itself from the handler on its first call, so each confirm takes one answer. It only
	/// records the result and leaves all UI work to Update. h is only logged.
	/// </summary>
	private void cmdCallBack(int h,int r,object obj){
		DParserSys.getInstance().handler -=cmdCallBack;
		Debug.Log("    cmdCallBack   " + h + "   r:" + r );
		rflag = r;
		if( r == 1 ){
			reason = (string)obj;
		}
	}

	/// <summary>
	/// Clears the label named LabelVadName and sets the random-button caption. It binds mInput to
	/// the first UIInput named InputVadName, sets its placeholder and prefills it with a random
	/// name. Without such an input, mInput stays null and confirm sees an empty name.
	/// </summary>
	private void setLabels(){

		UILabel[] labels =  gameObject.GetComponentsInChildren<UILabel>();
		foreach( UILabel ul in labels ){

			switch(ul.gameObject.name){
			case "LabelVadName":
				ul.text = "";
				break;
			case "LabelBtnRandom":
				ul.text = "随机生成" ;
				break;
			}
		}

		UIInput[] uilabels = this.gameObject.GetComponentsInChildren<UIInput>();
		foreach( UIInput uiL in uilabels ){
			if( uiL.gameObject.name == "InputVadName" ){
				mInput = uiL;
				uiL.defaultText = "输入名字";
				break;
			}
		}


		if( mInput != null ){
			mInput.text = getRandomFullName();
		}

	}

	/// <summary>
	/// Joins a random first part and a random second part, then removes any double quotes left in
	/// the result.
	/// </summary>
	private string getRandomFullName(){
		string mName;
		string first = getFirstName();
		string sName = getSName();
		mName = first + sName;
		mName = mName.Replace("\"","");
		return mName;
	}

	private string getFirstName(){
		if ( FIRST_NAME == null ){
			initFirstNameData();
		}
		// Random.Range with int bounds excludes the upper bound, so the index stays within
		// 0..Length-1.
		int ran = Random.Range(0,FIRST_NAME.Length);
		return FIRST_NAME[ran];
	}

	/// <summary>
	/// On first use, loads the text named name, removes newlines and splits it on commas into
	/// SEC_NAME.
	/// </summary>
	private string getSName(){
		if ( SEC_NAME == null ){
			string url = "name";
			System.Text.StringBuilder sbErr = CaltenoFile.readTextASStringBuilder(url);
			string sTxt = sbErr.ToString().Replace("\n","");
			SEC_NAME = sTxt.Split(',');
		}
		
		int ran = Random.Range(0,SEC_NAME.Length);
		string sName = SEC_NAME[ran];
		// An entry of three characters or fewer triggers exactly one redraw; the redrawn entry is
		// used whatever its length.
		if( sName.Length <= 3 ){
			ran = Random.Range(0,SEC_NAME.Length);
			sName = SEC_NAME[ran];
		}
		// Drops the first and last character of the entry; for example, a 5-character entry keeps
		// its characters 1 to 3 through Substring(1,3).
		sName = sName.Substring(1,sName.Length-2);

		return sName;
	}

	/// <summary>
	/// Releasing both tables makes the next getFirstName or getSName rebuild them.
	/// </summary>
	private void gcName(){
		FIRST_NAME = null;
		SEC_NAME = null;
	}

	private void initFirstNameData(){
		// Table for the first part of generated names; an entry listed twice is twice as likely to
		// be drawn.
		FIRST_NAME = new string[]{
			"一","诸葛","东方","皇甫","尉迟","淳于","单于","司徒","司空","南宫","拓跋","太叔","申屠","公孙","呼延","轩辕","令狐","贺兰"
			,"宇文","长孙","慕容","太史","独孤","南郭","东郭","左丘","王孙","司马","上官","欧阳","夏侯"
			,"赵","钱","孙","李","周","匈奴","郑","王","冯","陈","卫","蒋","沈","韩","杨","朱","秦","许","何","吕","华","金","埃及"
			,"陶","姜","戚","谢","邹","喻","柏","葛","范","彭","鲁","韦","昌","马","苗","凤","花","柳","鲍" 
			,"史","唐","费","廉","薛","雷","贺","汤","毕","郝","邬","安","常","乐","时","傅","齐","康","卜"
			,"顾","孟","平","黄","和","穆","萧","尹","姚","狄","米","贝","明","臧","计","伏","成","戴","谈","屈","项"
			,"祝","董","梁","杜","阮","蓝","闵","席","江","童","颜","郭","梅","盛","林","钟","徐","邱","田","樊","胡"
			,"凌","霍","虞","万","柯","管","卢","解","宗","丁","宣","邓","郁","单","杭","洪","包","石","崔","吉","龚"
			,"程","邢","滑","裴","陆","荣","惠","甄","曲","家","封","储","靳","糜","松","段","巫","乌","焦","牧","谷"
			,"侯","蓬","白","武","符","秋","仲","伊","宫","宁","仇","栾","甘","厉","戎","刘","景","詹","龙","叶","幸"
			,"黎","宿","逄","姬","怀","蒲","鄂","索","籍","卓","屠","蒙","池","乔","郁","胥","能","苍","闻","莘","党"
			,"翟","谭","贡","堵","冉","宰","郦","雍","却","桑","桂","寿","通","冀","浦","尚","温","庄","晏","柴","瞿"
			,"阎","慕","艾","鱼","容","向","古","易","慎","戈","廖","庾","都","耿","满","弘","匡","国","文","寇","禄"
			,"阙","蔚","越","隆","师","巩","聂","晁","敖","融","冷","那","简","饶","曾","沙","须","丰","巢","关","相"
			,"荆","游","竺","权","盖","益","桓","督","岳","佟","琴","归","海","晋","楚","闫","法","汝","鄢","涂","钦"
			,"商","牟","佘","伯","赏","墨","哈","年","爱","福","铁","迟","漆","冼","展","繁","檀","祭","密","舜","楼"
			,"疏","冒","浑","挚","胶","随","高","原","覃","阿","召","仪","风","介","木","京","狐","端","虎"
			,"枚","抗","达","杞","折","麦","庆","过","竹","秘","畅","邝","宾","辜","纵","练","弥","仓","鲜","施"
			,"张","孔","曹","严","窦","章","苏","潘","俞","任","袁","滕","罗","伍","余","元","邵","湛","汪","祁","毛"
			,"禹","宋","茅","庞","熊","纪","季","麻","强","贾","骆","高","夏","蔡","莫","经","房","裘","翁","荀","富"
			,"申","扶","燕","连","茹","习","居","衡","步","辛","敬","揭"
		
		};
	}
}
