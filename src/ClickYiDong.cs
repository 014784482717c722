/*
 * Moves the hero on the main map: a tap is raycast from the chosen camera, a target marker is
 * placed, and a TweenPosition glides the hero there. Update makes the camera follow the hero
 * within fixed x bounds and turns the hero toward the marker. When the tween finishes,
 * heroMoveFinished hides the marker and can advance the guide into the campaign map.
 */
using UnityEngine;
/// <summary>
/// Layer Hero
/// </summary>
public class ClickYiDong : MonoBehaviour
{
	
	public Vector3 end;
	static Camera camera;
	private int b = 1;
	private int b1 = 1;
	public GameObject MuBiao;//武将移动的目的地
	public UISpriteAnimation Hero;//武将
	/// <summary>
	/// Static, so it is shared by every instance, and it is replaced by the tween returned from
	/// each TweenPosition.Begin.
	/// </summary>
	static TweenPosition heroTP;
	private Vector3 v;
	private Vector3 v1;
	private float i;
	public static bool K;
	private GameObject spriteMapFar;
	
	public static bool isHeroMoveFinished;
	
	/// <summary>
	/// Sprite set index, 1 to 4 after initImageid, used to build "hero{imgid}m" and "hero{imgid}w"
	/// animation prefixes.
	/// </summary>
	public static int imgid=-1;
	
	// Use this for initialization
	void Start ()
	{
		init();
		initImageid();
		// The loop has no break, so the last camera with depth 0 or named "loadMainMap" wins.
		if(null==camera){
			Camera[] mcs=Camera.allCameras;
			foreach(Camera c in mcs){
				if(c.camera.depth==0 ||c.name=="loadMainMap"){
					camera=c;
				}
			}
		}
		end = MuBiao.transform.position;
		isHeroMoveFinished = false;
		setHeroWaitSprite();
		Debug.Log("武将imdid:"+imgid);
	}
	
	/// <summary>
	/// 初始化武将实例
	/// </summary>
	private void init()
	{
		// The tween lives on the hero's parent, so the parent moves while the child sprite
		// animates.
		heroTP = Hero.transform.parent.gameObject.GetComponent<TweenPosition>();
	}
	private void initImageid(){
		// Without player data the index falls back to 1.
		if(null==PlayerGameData.getInstance() || PlayerGameData.getInstance().m==null ||PlayerGameData.getInstance().m.player==null){
			imgid=1;
			return;
		}
		// Only recomputed when unset or 1, so an index above 1 is kept for later instances.
		if(imgid<0 ||imgid==1){
			string url=PlayerGameData.getInstance().m.player.generalpic;
			Debug.Log("武将:"+url);
			string[] tmp=new string[]{"zhouyue", "wangxin", "suncheng", "qiantao", "zhaolin", "lili", "zhengbing","wuna" 		};
			int t=-1;
			for(int tt=0;tt<tmp.Length;tt++){
				if(url==tmp[tt]){
					t=tt+1;
					break;
				}
			}
			// Folds the 1-based position in tmp onto four sprite sets: 5→2, 6→3, 7→1, 8→4, and an
			// unmatched name →1. For example "lili" is position 6 and gives 3.
			if(t==7){
				t=1;
			}else if(t==8){
				t=4;
			}else if(t<0){
				t=1;
			}else if(t==5){
				t=2;
			}else if(t==6){
				t=3;
			}
			imgid= t;
		}
		
	}
	
	
	public void setHeroMoveSprite(){
		Hero.namePrefix="hero"+imgid+"m";
	}
	
	private void setHeroWaitSprite(){
		Hero.namePrefix="hero"+imgid+"w";
	}
	/// <summary>
	/// 点击方法响应
	/// </summary>
	/// 
	void OnClick () {
		MouseRay();
	}
	//当鼠标点击后，得到鼠标所点击的坐标，并且给出提示。
	public void MouseRay()
	{
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit r = new RaycastHit();
		if (Physics.Raycast(ray, out r))
		{
			end = r.point;
			Debug.Log("鼠标点击的坐标---------------   " + end+ "   ---------------"+camera.name);
			b = 1;
			b1 = 1;
			setHeroMoveSprite();
			// Below -0.2 the marker sits 0.1 above the hit point (a hit at -0.5 gives -0.4). Any
			// higher hit is pinned to y = -0.2.
			if (end.y < -0.2f)
			{
				MuBiao.transform.position = new Vector3(end.x, end.y + 0.1f, end.z);
			}
			else
			{
				MuBiao.transform.position = new Vector3(end.x, -0.2f, end.z);
			}
			MuBiao.SetActive(true);
			// Local position is passed because the tween runs in the parent's local space.
			setHeroNewPosition(MuBiao.transform.localPosition);
		}
	}
	public void setHeroPosition(Vector3 p){
			setHeroMoveSprite();
			 
			MuBiao.transform.position = new Vector3(p.x, p.y + 0.1f, p.z);
			setHeroNewPosition(MuBiao.transform.localPosition);
	}
	/// <summary>
	/// 设置动画运动  起止位置Vector3
	/// </summary>
	/// <param name="positionNew">End position.</param>
	/// 
	private void setHeroNewPosition(Vector3 positionNew)
	{
		if(null!=heroTP){
			Debug.Log(positionNew.ToString()+"   "+heroTP.transform.localPosition.ToString()+"   距离："+(heroTP.transform.localPosition-positionNew));
			float j=Mathf.Abs(( heroTP.transform.localPosition-positionNew).x);
			float s=Mathf.Abs(( heroTP.transform.localPosition-positionNew).y);
			// Duration uses the larger of |dx| and |dy| at 80 local units per second: dx=160,
			// dy=40 gives 2 seconds.
			float cut=j>s?j:s;
			heroTP = TweenPosition.Begin(heroTP.gameObject, (float)cut / (80), positionNew);
			// eventReceiver and callWhenFinished name heroMoveFinished as the method to call on
			// this object when the tween ends.
			heroTP.eventReceiver = gameObject;
			heroTP.callWhenFinished = "heroMoveFinished";//移动结束后的代理方法
			isHeroMoveFinished = false;
		}
	}

    /// <summary>
	/// 当武将播放移动动画时，相关联的层，也会面临一定的修改，我们这里是摄像机的坐标更改，然后联动相关层，比如，世界地图。
	/// </summary>
	///  
	private void Update(){

		v = Hero.transform.position;
		// The camera follows the hero's x, clamped to [-1.3, 2.1] with y and z held at 0.
		if (Hero.transform.position.x < -1.3f) {//地图的左边边界限制
			camera.transform.position=new Vector3(-1.3f,0,0);
		}else if(Hero.transform.position.x > 2.1f) {//地图的右边边界限制
			camera.transform.position=new Vector3(2.1f,0,0);
		}else if(null!=camera && null!=Hero){
			camera.transform.position=new Vector3(Hero.transform.position.x,0,0);
		}
		// When the marker lies left of the hero, a 180° turn about Y mirrors the sprite; otherwise
		// the other rotation is assigned.
		if(v.x > MuBiao.transform.position.x) //if条件，人物运动的方向改变，则物体的方向也会发生改变。
		{
			Hero.transform.rotation = new Quaternion(0, 1, 0, 0);
		}
		else
		{
			Hero.transform.rotation = new Quaternion(0, 0, 0, 0);
		}
	}
	
	void heroMoveFinished()
	{
		Debug.Log("武将移动完毕");
		setHeroWaitSprite();
        
		isHeroMoveFinished = true;
		XiaoShi();
		
		// Guide step 2, count 2: finishing the move starts the campaign map load directly.
		if(GuideDat.guideStep==2 && GuideDat.guideCount==2){
			ClickMainBtn.mMainCityControl.showProgressBar();
			ClickMainBtn.loadZhenZhan();
		}
	}
	
	private void XiaoShi()
	{
		MuBiao.SetActive(false);
		// Clears the static K along with hiding the marker.
		K = false;
	}
}
