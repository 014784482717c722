/*
 * Shows a toast message on the label tagged labeltoast and fades it out. Each startToast overload
 * resets state, writes the text and schedules delayTime after one second. delayTime sets isShow,
 * and Update then lowers the alpha each frame, optionally drifting the label upward, until reset
 * hides and empties it. isShow and isSupportMove are static, so all instances share them.
 */
using UnityEngine;

public class ToastLabel : MonoBehaviour {


	private UILabel label;
	
	private float alpha  = 1.0f;
	
	private float minAlpha = 0.2f;
	
	private const float speedAlpha = 0.009f;
	
	private const string FUN_NAME = "delayTime";
	
	private const float DELAY_TIME = 1;
	
	private static bool isShow = false;
	
	private static bool isSupportMove = false;
	
	/// <summary>
	/// Update scales this by Time.deltaTime * 10, so a moving toast rises 20 units per second.
	/// </summary>
	private static Vector3 step = new Vector3(0, 2, 0);
	
	// Use this for initialization
	void Start () {
		loadLabel();
	}
	
	void loadLabel(){
		// If no tagged object is found, label stays null and Update retries the lookup every
		// frame.
		GameObject obj = GameObject.FindGameObjectWithTag("labeltoast");
		if(null != obj){
			label = obj.GetComponent<UILabel> ();
		}
	}
	
	void reset(){
		isShow = false;
		isSupportMove = false;
		// The fade starts at 1.2 rather than the field's initial 1.0. Dropping to 0.2 at 0.009 per
		// frame takes about 112 frames.
		alpha  = 1.2f;
		minAlpha = 0.2f;
		if(null != label){
			label.gameObject.transform.localPosition = new Vector3(-360,-110,0);
			label.color = new Color(label.color.r,label.color.g,label.color.b,0);
			label.pivot = UIWidget.Pivot.Left;
			label.text = string.Empty;
		}

	}
	/**
	 * 延时执行的方法 标明可以show了 
	 * 
	 */
	void delayTime(){
		isShow = true;
	}
	/**
	 * 聊天flicker
	 */
	public void startToastChat(string str){
		startToast(str,false);
	}

	public void startToast(string str,bool isMove){
		if(null == str || str.Length <=0){
			return;
		}
		reset();
		isSupportMove = isMove;
		if(null == label){
			loadLabel();
		}
		if(null != label){
			label.text = str;
			label.color = new Color(label.color.r,label.color.g,label.color.b,1);
		}
		Invoke(FUN_NAME,DELAY_TIME);
	}
	
	/**
	 * 中心化 添加 用于替代之前的glog info tipmanager
	 * @param str
	 * @param anchor
	 */
	public void startToast(string str,int anchor){
		startToast(str,anchor,new Color(0,0,0,1f));
	}
	/**
	 * 用于替代之前的glog info tipmanager
	 */
	public void startToast(string str,int anchor,Color color){
		if(null == str || str.Length <=0){
			return;
		}

		reset();
		
		isSupportMove = false;
		
		if(null == label){
			loadLabel();
		}
		if(null != label){
			setLabePositionCenter();
			label.text = str;
			// The caller's color, including its alpha, applies until delayTime fires. After that,
			// Update overrides the alpha.
			label.color = color;
		}
		Invoke(FUN_NAME,DELAY_TIME);
	}
	
	private void setLabePositionCenter(){
		if(null != label){
			label.gameObject.transform.localPosition = new Vector3(0,0,0);
			label.pivot = UIWidget.Pivot.Center;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(null == label ){
			loadLabel();
		}
		if(isShow && null != label ){
			label.color = new Color(label.color.r,label.color.g,label.color.b,alpha);
			if(alpha > minAlpha ){
				alpha -= speedAlpha;
				//判断是否支持移动
				if(isSupportMove){
					label.gameObject.transform.localPosition += Time.deltaTime * 10 * step;//减慢一下动作
				}
			}else{
				reset();
			}
		}
	}
}
