/*
 * Represents one soldier sprite on the battlefield. initData creates its GameObject under the
 * shared container, with a tk2d sprite and animator. drawRoleOffset runs each frame: it eases the
 * sprite toward an attack offset and keeps its animation clip valid. The movement flags are set
 * outside this class and steer drawRoleOffset. AttackOverMove holds the pose for 40 frames before
 * defaultData clears the offsets. setParabolaABC fits a quadratic through three points.
 */
using System;
using UnityEngine;

public class GeneralFZ
{
	
	public int position;
	public string pic;
	public string maxForce;
	public int nowForce;
	public string level;
	public int belongsTo;
	public string name;
	public int shiqi;
	public bool isShiQiFull;
	public float x;
	public float y;
	public float startX;
	public float startY;
	
	
	
	public GameObject goRole;
	public tk2dSpriteAnimator animRole;
	
	private void Start ()
	{
		
	}
	
	/// <summary>
	/// Static and mutable: a change affects every soldier's bounds set afterward and any
	/// FightFormation built afterward.
	/// </summary>
	public static int FZ_W = 100;
	public static int FZ_H = 100;
	#region  兵士数量属性
	/// <summary>
	/// 兵士总数量
	/// </summary>
	public int Count;
	public int defenderPosi;
	/// <summary>
	/// 兵士偏移 X
	/// </summary>
	public int count_Offset_X;
	/// <summary>
	/// 兵士偏移  Y
	/// </summary>
	public int count_Offset_Y;
	#endregion
	#region   兵士战斗属性
	/// <summary>
	/// 攻击偏移 X
	/// </summary>
	public int Attack_Offset_X; 
	/// <summary>
	/// 攻击偏移 Y
	/// </summary>
	public int Attack_Offset_Y;
	
	/// <summary>
	/// 兵士方向
	/// </summary>
	public float Save_Attack_Offset_X;
	public float Save_Attack_Offset_Y;
	
	#endregion
	#region 兵队边缘判定属性

	/// <summary>
	/// 兵士边缘 左
	/// </summary>
	public int left;
	/// <summary>
	/// 兵士边缘 右
	/// </summary>
	public int right;
	/// <summary>
	/// 兵士边缘 上
	/// </summary>
	public int top;
	/// <summary>
	/// 兵士边缘 下
	/// </summary>
	public int bottom;
	#endregion
	#region 兵士攻击属性

	/// <summary>
	/// 兵士攻击时是否移动
	/// </summary>
	public bool attackCurrentFrameMove;
	
	#endregion
	#region 统一方向属性
	public int TemPosition;
	/// <summary>
	/// 兵士攻击完毕移动停留的帧数
	/// </summary>
	public int WaitAttackOverMoveTime;
	/// <summary>
	/// 兵士当前x轴偏移量
	/// </summary>
	public int drawAttack_Offset_X;
	/// <summary>
	/// 兵士当前y轴偏移量
	/// </summary>
	public int drawAttack_Offset_Y;
	/// <summary>
	/// 兵士是否在移动
	/// </summary>
	public bool isAttackMove;
	/// <summary>
	/// 兵士是否防守移动
	/// </summary>
	public bool isDefenseMove;
	/// <summary>
	/// 兵士防守移动标记记录
	/// </summary>
	public int defensePosition;
	/// <summary>
	/// 兵士攻击当前帧攻击偏移量 X
	/// </summary>
	public int drawAttackOverMoveOffsetX;
	/// <summary>
	/// 兵士攻击当前帧攻击偏移量Y
	/// </summary>
	public int drawAttackOverMoveOffsetY;
	/// <summary>
	/// 兵士攻击完毕是否移动
	/// </summary>
	public bool isAttackOverMove;
	/// <summary>
	/// 兵士伤害到达临界值是才开始移动
	/// </summary>
	public bool isAttackOverStratMove;
	/// <summary>
	/// 兵士攻击完毕移动累计移动帧数
	/// </summary>
	public int AttackOverMoveCount;
	public float TargetX;
	public float TargetY;
	#endregion
	
	#region  兵士动画属性
	public float roleOffsetX;
	public float roleOffsetY;
	
	public int isDeath;
	#endregion
	#region 抛物线动画属性

	/// <summary>
	/// 外层切角交点 a
	/// </summary>
	public float ParabolaA;
	/// <summary>
	/// 外层切角交点 b
	/// </summary>
	public float ParabolaB;
	/// <summary>
	/// 外层切角交点c
	/// </summary>
	public float ParabolaC;
	
	#endregion
	public void initData (float x, float y, float roleOffsetX, float roleOffsetY, float w, float h, bool hflip, bool vflip, int position, int roleID)
	{
		
		this.position = position;
		
		
		// position is a slot code such as 15 or 25. Above 20 means side 2; TemPosition strips the
		// side, so 25 gives belongsTo 2 and TemPosition 5.
		this.belongsTo = position > 20 ? 2 : 1;
		this.TemPosition = belongsTo == 1 ? position - 10 : position - 20;
		
		this.x = x;
		this.y = y;
		// Bounds cover one cell from (x, y): x = 120 gives left 120 and right 220.
		left = (int)x;
		right = (int)x + FZ_W;
		top = (int)y;
		bottom = (int)y + FZ_H;
		// These start values are overwritten below with absolute positions that include x and y.
		startX = roleOffsetX;
		startY = roleOffsetY;
		/////执行动作
		this.roleOffsetX = roleOffsetX;
		this.roleOffsetY = roleOffsetY;
		goRole = new GameObject();
		// PkSoldierContainerControl.pscc must exist before initData; the sprite takes its
		// transform as parent and its layer.
		goRole.transform.parent = PkSoldierContainerControl.pscc.gameObject.transform;
		startX = roleOffsetX + x;
		startY = roleOffsetY + y;
		goRole.transform.localPosition = new UnityEngine.Vector3(startX, startY, 0);
		MeshRenderer roleRenderer = goRole.AddComponent<MeshRenderer>();
		MeshFilter roleFilter = goRole.AddComponent<MeshFilter>();
		goRole.layer = PkSoldierContainerControl.pscc.gameObject.layer;
		// Size is doubled, and an axis is negated to mirror the sprite when its flip flag is set.
		goRole.transform.localScale = new Vector3(hflip ? - w * 2 : w * 2, vflip ? - h * 2 : h * 2, 1);

		
		tk2dSprite owen = goRole.AddComponent<tk2dSprite>();
		owen.Collection = Resources.Load("zzpk_atlas/soilder/collection/zzpksoilder Data/zzpksoilder",typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData; 
		owen.spriteId = owen.GetSpriteIdByName("0");
		
		animRole = goRole.AddComponent<tk2dSpriteAnimator>();
		
		string url = "zzpk_atlas/soilder/animation/zzpksoilder";
		
		if(animRole == null)
		{
			Debug.Log("加载角色   ="+"animRole is null = ");
		}
		// The animation library path ends with roleID, so roleID 3 loads
		// "zzpk_atlas/soilder/animation/zzpksoilder3".
		animRole.Library = Resources.Load(url + roleID,typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation; 
		
		
		
		// Starts in "wait", the clip that drawRoleOffset falls back to when no listed clip is
		// playing.
		animRole.Play("wait");
	}
	
	public void delData ()
	{
		UnityEngine.Object.Destroy(goRole);
	}
	
	public string getAnimRoleName(){
		string animationName = string.Empty;
		// Any exception while reading the current clip yields an empty name.
		try{
			animationName = animRole.CurrentClip.name;
		}catch(Exception){
			
		}
		return animationName;
	}
	
	public void payRoleAim (string str)
	{
		animRole.Play(str);
	}
	
	public  void defaultData ()
	{
		// The reset is skipped while either after-attack flag is set; AttackOverMove clears both
		// flags first so its call here goes through.
		if (!isAttackOverMove && !isAttackOverStratMove)
		{
			count_Offset_X = 0;
			count_Offset_Y = 0;
			
			drawAttack_Offset_X = 0;
			drawAttack_Offset_Y = 0;
			isAttackMove = false;
			isDefenseMove = false;
			Count = 0;
			drawAttackOverMoveOffsetX = 0;
			drawAttackOverMoveOffsetY = 0;
			AttackOverMoveCount = 0;
			isAttackOverMove = false;
			isAttackOverStratMove = false;
			WaitAttackOverMoveTime = 0;
		}
	}
	
	public void AttackOverMove ()
	{
		// Runs only when both flags are set. It counts WaitAttackOverMoveTime up to 40, and on the
		// next call it clears the flags and resets the offsets.
		if (isAttackOverMove && isAttackOverStratMove)
		{
			if (WaitAttackOverMoveTime < 40)
			{
				WaitAttackOverMoveTime++;
			}else
			{
				isAttackOverMove = false;
				isAttackOverStratMove = false;
				defaultData();
			}
		}
	}
	
	public void drawRoleOffset ()
	{
		#region 统一方向 每兵攻击+10后方人员退后一步
		float roleDrawOffX = 0;
		float roleDrawOffY = 0;
		
		// The hold countdown advances only while the soldier is idle: not moving, not defending
		// and not playing "attack".
		if(!isAttackMove && !animRole.IsPlaying("attack")  && !isAttackMove && !isDefenseMove)
		{
			AttackOverMove();
		}
	
		if (isAttackMove)
		{
			// The step grows each frame: with count_Offset_X = 2, the offset reaches 2, 6, 12, 20
			// after frames 1 to 4. Once it passes Attack_Offset_X it is clamped; a zero step snaps
			// to the target at once.
			Count++;
			drawAttack_Offset_X += count_Offset_X * Count;
			drawAttack_Offset_Y += count_Offset_Y * Count;
			
			if (count_Offset_X > 0)
			{
				if (drawAttack_Offset_X >= Attack_Offset_X)
				{
					drawAttack_Offset_X = Attack_Offset_X;
				}
			}else if (count_Offset_X < 0)
			{
				if (drawAttack_Offset_X <= Attack_Offset_X)
				{
					drawAttack_Offset_X = Attack_Offset_X;
				}
			}else
			{
				drawAttack_Offset_X = Attack_Offset_X;
			}
			
			if (count_Offset_Y > 0)
			{
				if (drawAttack_Offset_Y >= Attack_Offset_Y)
				{
					drawAttack_Offset_Y = Attack_Offset_Y;
				}
			}else if (count_Offset_Y < 0)
			{
				if (drawAttack_Offset_Y <= Attack_Offset_Y)
				{
					drawAttack_Offset_Y = Attack_Offset_Y;
				}
			}else
			{
				drawAttack_Offset_Y = Attack_Offset_Y;
			}
			
			// When X arrives, Y snaps to its target too, so both axes finish together.
			if (drawAttack_Offset_X == Attack_Offset_X)
			{
				drawAttack_Offset_Y = Attack_Offset_Y;
			}
		}
		
		#endregion
		// Drawn position = base offset + cell position + current attack offset.
		roleDrawOffX = roleOffsetX + this.x + drawAttack_Offset_X;
		roleDrawOffY = roleOffsetY + this.y + drawAttack_Offset_Y;
		
		Vector3 conScope = new Vector3(roleDrawOffX, roleDrawOffY, 0);
		
		goRole.transform.localPosition = conScope;
		
		// While alive (isDeath 0), any clip other than those listed is replaced with "wait".
		if (!animRole.IsPlaying("wait") && !animRole.IsPlaying("attack") && !animRole.IsPlaying("attMove") && !animRole.IsPlaying("death") && !animRole.IsPlaying("defense") && isDeath == 0)
		{
			payRoleAim("wait");
		}

		// isDeath 1 requests death. It is set to 2 so the clip starts only once.
		if (!animRole.IsPlaying("death") && isDeath == 1)
		{
			payRoleAim("death");
			isDeath = 2;
		}
		
	}
	
	/// <summary>
	/// 抛物线反向推倒方程
	/// </summary>
	/// <param name="x1">
	/// 抛物线转折点开始坐标 X
	/// 起始点
	/// <param name="y1">
	/// 抛物线转折点开始坐标 Y
	/// <param name="x2">
	/// 抛物线转折点的中点坐标 X
	/// 起伏点
	/// <param name="y2">
	/// 抛物线转折点的中点坐标 Y
	/// <param name="x3">
	/// 中点射线与外层交点坐标 X
	/// 终结点
	/// <param name="y3">
	/// 中点射线与外层交点坐标 Y
	public void setParabolaABC(float x1, float y1, float x2, float y2, float x3, float y3)
	{
		// Solves y = A·x² + B·x + C through the three points: B first, then A from the first two
		// points, then C. For (0,0), (1,1), (2,4): B = (4-4)/(2-4) = 0, A = -1/-1 = 1, C = 0.
		// Points sharing an x give a zero denominator, so the results become infinity or NaN.
		ParabolaB = ((y1 - y3)*(x1*x1-x2*x2)-(y1-y2)*(x1*x1-x3*x3))/((x1-x3)*(x1*x1-x2*x2)-(x1-x2)*(x1*x1-x3*x3));
		ParabolaA = (y1 - y2 - ParabolaB*(x1 - x2))/(x1*x1-x2*x2);
		ParabolaC = y1 - ParabolaA*x1*x1 - ParabolaB*x1;
	}
	
	
}
