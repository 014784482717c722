/// <summary>
/// Sorts numeric command heads into categories: each TYPE_ constant is an int category code, and
/// the T_ array with the matching suffix lists the heads in that category. Many codes also appear
/// in their own array (TYPE_ARMY 32121 in T_ARMY, TYPE_MAIL 45100 in T_MAIL), but not all: TYPE_SYS
/// 10100 is not in T_SYS, and TYPE_7GIFT 71101 is listed under T_BUILDING while T_7GIFT and
/// T_KUANSHANG are empty. The T_ARMY, T_BAOXIANG and T_BUILDING heads are the ones the parser
/// switches in DParserArmy, DParserBaoxiang and DParserBuilding handle. The arrays are readonly
/// references, but their elements can still be written, so every reader shares one mutable copy.
/// </summary>
public class CMDConstant
{
    public const int TYPE_SYS = 10100;//启动游戏所需的命令
    public const int TYPE_USER = 11102;//用户操作
    public const int TYPE_BUILDING = 12200;//建筑升级操作
    public const int TYPE_TASK = 44101;//任务类型
    public const int TYPE_GENERAL = 41200;//武将类型
    public const int TYPE_7GIFT = 71101;//每日礼包类型
    public const int TYPE_ZHENZHANG = 32200;//阵型类型
	public const int TYPE_WORLD = 31103;//世界消息
    public const int TYPE_KUANSHANG = 31101 ;//聊天消息
    public const int TYPE_SYSTEM_UI_OPER = 100 ;
    public const int TYPE_ITEM = 39100;
    public const int TYPE_ARMY = 32121;
    public const int TYPE_RANK = 46304;
    public const int TYPE_RANKARMY = 46302;
    public const int TYPE_MAIL = 45100;
    public const int TYPE_FANGZHI = 45200;
    public const int TYPE_BAOXIANG = 46311;
    public const int TYPE_VIP = 11305;
    

    //*****游戏启动使用的命令**********
    public static readonly int[] T_SYS = new int[] { 10103, 30407, 11100, 11101, 11103 };

    public static readonly int[] T_USER = new int[] { 11300, 11301, 11303, 11304, 11306, 11102, 14105, 12400, 14103, 14104, 12300, 13100,11203,11202};

    public static readonly int[] T_BUILDING = new int[] { 12200,12100,71101,71102};
    public static readonly int[] T_TASK = new int[] { 44202, 44201, 44401, 44402,44102,44101,44301,44302,44104,90101,90102,44103,71104,71105,61108,61107,61104,61106,61105,61103,91101,91102,91103,91104,91105,91106};
    public static readonly int[] T_GENERAL = new int[] { 41100, 41107, 41108, 41101, 41102, 41105, 41106, 41200, 41201, 
        14100, 14101, 14102, 39205, 39206, 39200, 39201, 39202, 39203, 42201, 42200, 42102, 42103, 42103, 42106, 41300, 41302, 
        41301, 41303, 41304, 42105, 42107, 42104 ,41109};
	public static readonly int[] T_7GIFT = new int[]{};
    public static readonly int[] T_ZHENZHANG = new int[] { 33200, 33100, 33101, 33102,
        34100, 34105, 34102, 34105, 34106, 34107, 34108, 34101, 33104, 33105, 37102, 37101, 37104,
        37103, 37105, 37110, 37111, 36103 ,37107, 37106 ,72101, 72102, 72103 , 72106, 72107 ,72105 ,72104 , 72108 };
    public static readonly int[] T_WORLD = new int[] { 31101, 31102, 31106, 31107, 31113, 31114, 31112, 31108, 31110, 31111 ,
                                         31103,31104,31109,31105 , 30100 ,30202 ,30201 ,30203 ,30204 , 30205,31115, 43102 };
	public static readonly int[] T_KUANSHANG = new int[]{};
	
	public static readonly int[] T_SYSTEM_UI_OPER = new int[]{12401, 12406,12302,12303,13101,43101,43106,43103,43105,43100};
    public static readonly int[] T_Item = new int[] { 39100,39101,39102,15100,15101,15102,39301,39306,39307,39308 ,39302 ,39103,40101,40102 , 40105};
	
	  public static readonly int[] T_ARMY = new int[] { 32121, 32117, 32101, 32100 ,
        32125 , 32123, 32127, 32126 , 32112, 32108 , 32113 ,
        32107, 32119, 32120, 32118 ,		
        32103,  32105,  32104, 32109, 32110 , 32102 , 32122 ,
        31116 ,32116 };
      public static readonly int[] T_RANK = new int[] { 46304, 46305 } ;
      public static readonly int[] T_RANKARMY = new int[] { 46302 };
      public static readonly int[] T_MAIL = new int[] { 45100, 45102, 45103, 45106, 32106 };
      public static readonly int[] T_FANGZHI = new int[] { 45200, 45201, 45202, 45205, 45208, 45207, 45209, 45210, 43200, 43201, 43202, 45212, 45200, 45300, 45211 ,45206};

	  public static readonly int[]T_BAOXIANG = new int[] { 46311 ,46310};
      public static readonly int[]T_VIP = new int[]{11305};
}
