/*
 * Shows a floating "+n" or "-n" number that follows a team's first soldier, plus simple
 * interpolated movement. AlphaAnim.initData finds the team by its position field and creates a
 * label whose sign and font depend on isAddNum. It also builds a MoveLine rising 100 units.
 * drawAlpha re-applies the lead soldier's attack offset each frame. MoveTrace integrates velocity,
 * acceleration and friction into a distance, and MoveLine blends begin and end positions by that
 * distance.
 */
using System;
using UnityEngine;


public class AlphaAnim
{
	public int position;
	public int num;
	public GameObject goNum;
	public float NumOffsetX;
	public float NumOffsetY;
	public float x;
	public float y;
	
	//兵士基数坐标
	
	public float xxx;
	public float yyy;
	public PkSoldierTeam Team;


	public  MoveLine lineNumMoveDistance;
	
	void Start ()
	{
		
	}
	
	public void initData (string num, string posi, bool isAddNum, float xxx, float yyy)
	{
		// position must be set before initData; the posi argument is not read.
		Team = PkSoldierContainerControl.pscc.getPkSoldier(position);
		this.xxx = xxx;
		this.yyy = yyy;
		// The label follows the first soldier's attack offset so it moves with a lunging team.
		// With no team or no soldiers, the offset is 0.
		this.x = xxx + NumOffsetX + (Team != null && Team.soldiers != null && Team.soldiers.Count > 0 ? Team.soldiers[0].drawAttack_Offset_X : 0);
		this.y = yyy + NumOffsetY + (Team != null && Team.soldiers != null && Team.soldiers.Count > 0 ? Team.soldiers[0].drawAttack_Offset_Y : 0);
		goNum = new GameObject();
		goNum.transform.parent = PkSoldierContainerControl.pscc.gameObject.transform;
		goNum.transform.localPosition = new UnityEngine.Vector3(x, y,  - 0.1f);
		goNum.transform.localScale = new Vector3(32f, 32f, 1f);
		UILabel lbNum = goNum.AddComponent<UILabel>();
		if (isAddNum)
		{
			lbNum.text = "+" + num;
		}else
		{
			lbNum.text = "-" + num;
		}

		UIFont font = null;
		if(isAddNum)
		{
			font = Resources.Load("zzpk_atlas/font/add1",typeof(UIFont)) as UIFont;
		}
		else
		{
			font = Resources.Load("zzpk_atlas/font/red1",typeof(UIFont)) as UIFont;
		}
		lbNum.font = font;
	
		lbNum.depth = 1;
		lbNum.MakePixelPerfect();
		
	
		
		lineNumMoveDistance = new  MoveLine();
		float bx = this.x;
		float by = this.y;
		this.lineNumMoveDistance.beginPosition = new Vector3(bx, by, 0);
		// The line ends 100 units above its start with velocity 1. Nothing in this class advances
		// it.
		this.lineNumMoveDistance.endPosition = new Vector3(bx, by + 100, -0.1f);
		this.lineNumMoveDistance.velocity = 1;
	}
	
	public void delData ()
	{
		
		UnityEngine.Object.Destroy(goNum);

		lineNumMoveDistance = null;
		goNum = null;
	}
	
	
	public void drawAlpha ()
	{
		#region 判断是否有兵士
		if(goNum != null)
		{
			// Recomputed from the stored base each frame. After delData, goNum is null and nothing
			// is drawn.
			this.x =xxx + NumOffsetX + (Team != null && Team.soldiers != null && Team.soldiers.Count > 0 ? Team.soldiers[0].drawAttack_Offset_X : 0);
			this.y =yyy + NumOffsetY + (Team != null && Team.soldiers != null && Team.soldiers.Count > 0 ? Team.soldiers[0].drawAttack_Offset_Y : 0);
			if(goNum!=null)
			{
				goNum.transform.localPosition = new UnityEngine.Vector3(x, y,  - 0.1f);
			}
		}
		#endregion
	}
	
	
	
}

public class MoveCurve : MoveTrace
{
    public MoveCurve()
    {
    }

}

public class MoveLine : MoveTrace
{
    public MoveLine()
    {
    }
	
	public override Vector3 position
	{
		get
		{
			// distance 0 gives beginPosition, 1 gives endPosition and 0.5 the midpoint; values
			// past 1 extrapolate beyond the end.
			_position.x = beginPosition.x * (1 - distance) + endPosition.x * distance;
			_position.y = beginPosition.y * (1 - distance) + endPosition.y * distance;
			_position.z = beginPosition.z * (1 - distance) + endPosition.z * distance;
			return _position;
		}
	}

}

public class MoveTrace
{
	
	public MoveTrace()
	{
		beginPosition = new Vector3(0, 0, 0);
		endPosition = new Vector3(0, 0, 0);
		_position = new Vector3(0, 0, 0);
		distance = 0;
		velocity = 0;
		accel = 0;
		friction = 1;
	}
	
	public Vector3 beginPosition { get; set; }
	public Vector3 endPosition { get; set; }
	protected Vector3 _position;
	/// <summary>
	/// MoveLine overrides the getter to recompute from distance, so a value set through this
	/// property does not last there.
	/// </summary>
	public virtual Vector3 position { get { return _position; } set { _position = value; } }
	public float distance { get; set; }
	public float velocity { get; set; }
	public float accel { get; set; }
	public float friction { get; set; }

	public void move(float delta)
	{
		// Each step adds accel·delta, scales velocity by friction (1 means no loss), then advances
		// distance. For example, velocity 1 and delta 0.5 add 0.5 per call, so a MoveLine reaches
		// its end after two calls.
		velocity += accel * delta;
		velocity *= friction;
		distance += velocity * delta;
	}
}
