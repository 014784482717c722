/*
 * Holds the reply data for the egg-smashing and main-task screens. Each top-level class keeps one
 * shared instance: getInstance creates it empty on first use, and setInstance replaces it
 * outright. u, r and h are printed by tocmd under the labels uid, r and head, and m holds the
 * payload. Screens read these instances after a reply arrives and query them through helper
 * methods; Task_main also writes a button status back into its cached list. The tolog methods
 * build debug text and expect m and its lists to be set.
 */
using System.Text;
using System.Collections.Generic;

public class EggInfo {

//花指请求格式：
//EggInfo{uid=长整型,r=响应编号}
//花指响应格式：
//EggInfo{h=44801,r=0,m:
//{goldegg=总金蛋数,hammer=剩余锤子数}}
//EggInfo{h=44801,r=1,m:
//{msg=失败原因}}

    private static EggInfo instance;

    public int u;
    public int r;
    public int h;

    public EggInfoM m;
    
    public EggInfo()
    {
        
    }
    /// <summary>
    /// Lazily creates an empty EggInfo on the first call. Every later call returns that same object
    /// until setInstance replaces it, so all callers share one cached reply.
    /// </summary>
    public static EggInfo getInstance()
    {
        if (instance == null)
        {
            instance = new EggInfo();
        }
        return instance;
    }
    /// <summary>
    /// Replaces the shared instance outright, null included; after a null, the next getInstance
    /// builds a fresh empty one.
    /// </summary>
    public static void setInstance(EggInfo src)
    {
        instance = src;
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// Needs m to be set, since it calls m.tolog() without a check.
    /// </summary>
    public string tolog() {
        return this.tocmd() + "    " + m.tolog();
    }

    /// <summary>
    /// Returns the number of three-egg groups that covers goldegg, or -1 when no payload is held.
    /// The remainder is topped up by 3 minus goldegg % 3: 7 gives 7 % 3 = 1 and (7 + 2) / 3 = 3; 6
    /// gives 6 % 3 = 0 and (6 + 3) / 3 = 3; 0 gives (0 + 3) / 3 = 1.
    /// </summary>
    public int getHitAllCost() {
        if (m != null) {
                return (m.goldegg + (3 - (m.goldegg % 3))) / 3;
        }
        return -1;
    }
};

public class EggInfoM
{
    public int goldegg; //总金蛋数,
    public int hammer;  //剩余锤子数
    public EggInfoM()
    {
     
    }
    public string tolog()
    {
        return "   goldegg:"+goldegg+"     \thammer:"+hammer ;
    }
};




public class EggRewardInfo
{

    //花指请求格式：
    //EggRewardInfo{uid=长整型,r=响应编号}
    //花指响应格式：
    //EggRewardInfo{h=44802,r=0,m:{
    //award=[{buy=32,item=12,num=1}....]}}
    //List<award>{buy:价格,item:物品id ,num:物品数,type等级}
    //EggRewardInfo{h=44802,r=1,m:
    //{msg=失败原因}}

    private static EggRewardInfo instance;

    public int u;
    public int r;
    public int h;

    public EggRewardInfoM m;

    public EggRewardInfo()
    {
    }

    /// <summary>
    /// Uses the same lazy shared-instance pattern as EggInfo: it is created empty on first use and
    /// swapped by setInstance.
    /// </summary>
    public static EggRewardInfo getInstance()
    {
        if (instance == null)
        {
            instance = new EggRewardInfo();
        }
        return instance;
    }
    public static void setInstance(EggRewardInfo src)
    {
        instance = src;
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// Requires m and m.award to be non-null, because EggRewardInfoM.tolog loops over award without
    /// a check.
    /// </summary>
    public string tolog()
    {
        return this.tocmd() + "    " + m.tolog();
    }

    /// <summary>
    /// 返回本次砸蛋获得的物品列表的文本串
    /// </summary>
    /// <returns></returns>
    public string getReward()
    {
        // Returns null rather than an empty string when there is no payload, no award array or an
        // empty one, so callers must test for null. Otherwise each entry is followed by a newline,
        // e.g. two entries a and b give a, newline, b, newline.
        if (m != null)
        {
            if (m.award != null)
            {
                if (m.award.Length > 0)
                {
                    string str = string.Empty;
                    foreach (string awardItem in m.award)
                    {
                        str += awardItem + "\n";
                    }
                    return str;
                }
            }
        }
        return null;
    }
};

public class EggRewardInfoM
{
   /// <summary>
   /// Entries are kept as plain strings and joined as they are; nothing here splits them into
   /// price, item or count.
   /// </summary>
   public string[] award;
    
    public EggRewardInfoM()
    {
     
    }
    /// <summary>
    /// Throws on a null award; getReward is the guarded way to read the same text.
    /// </summary>
    public string tolog()
    {
        string str = string.Empty;
        foreach (string awardItem in award)
        {
            str += awardItem + "\n";
        }
        return str;
    }
};

public class Task_main
{
    private static Task_main instance;

    public int u;
    public int r;
    public int h;

    public Task_mainM m;
    
    public Task_main()
    {
        
    }

    /// <summary>
    /// Lazily creates the shared reply on first use; setInstance swaps it for another object.
    /// </summary>
    public static Task_main getInstance()
    {
        if (instance == null)
        {
            instance = new Task_main();
        }
        return instance;
    }
    public static void setInstance(Task_main src)
    {
        instance = src;
    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// Returns the id of the first non-null entry in taskbasedto. It returns -1 when there is no
    /// payload, no list, or only null entries. CtrlZhuXian uses it to choose which task to select
    /// after a reward claim.
    /// </summary>
    public int getDefaultTaskID() {
        if (m != null)
        {
            if (m.taskbasedto != null)
            {
                foreach (TaskEntity entity in m.taskbasedto)
                {
                    if (entity != null)
                    {
                        return entity.id;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 缓存记录当前的滞留数据
    /// </summary>
    public void updateTaskEnity(int taskid,int buttonStatus) {
        // Writes a new status into the cached entry with the given id, with no request sent. A
        // matching entry that already has this status is skipped and the search goes on, so a
        // later entry with the same id may be changed instead. The loop stops after the first
        // change.
        if (m != null)
        {
            if (m.taskbasedto != null)
            {
                foreach (TaskEntity entity in m.taskbasedto)
                {
                    if(entity!=null){
                        if (entity.id == taskid)
                        {
                            if (entity.status != buttonStatus)
                            {
                                entity.status = buttonStatus;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 过滤器，挑选当前列表当中任务id为指定任务id的实体，找到则包含该有实体的任务信息。
    /// </summary>
    public TaskEntity getTaskEntityByID(int id) {
        // Linear search that returns the first non-null entry whose id matches, or null; with
        // duplicate ids only the earliest is found.
        if (m != null)
        {
            if (m.taskbasedto != null)
            {
                foreach (TaskEntity entity in m.taskbasedto)
                {
                    if(entity!=null){
                        if(entity.id == id){
                            return entity;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns an int, not a bool: the status of the entry whose id is 1, or -1 when no such entry
    /// is in the cached list.
    /// </summary>
    public int isTaskID1AcceptAble() {
        TaskEntity entity = this.getTaskEntityByID(1);
        if (entity != null) {
            return entity.status;
        }
        return -1;

    }

   /// <summary>
   /// Requires m to be set and, through Task_mainM.tolog, its taskbasedto list as well.
   /// </summary>
   public string tolog()
   {
       return this.tocmd() + "\n" +m.tolog();
   }
};

  /// <summary>
  /// Payload of the main-task list reply. button drives the text and the action of the single task
  /// button on the task screen. taskdto, when present, fills the detail panel.
  /// </summary>
  public class Task_mainM
    {
      /*
       {"h":44501,"r":0,"m":{
"button":0,"taskbasedto":[
{"id":1,"name":"天命1-1","status":0},
{"id":2,"name":"天命","status":0},
{"id":3,"name":"灭吴","status":0},
{"id":4,"name":"谁用狼牙","status":0},
{"id":5,"name":"天命","status":0}],
"canrecive":true,"imdonegold":60,"donenum":0,"maxdonenum":7,"flashgold":10,"maxquality":10,
"taskdto":null,
"player":{"shengwang":67483,"title":1,"mulititle":2,"vipt":10,"copper":415319333,
"vip":0,"typelevel":0,"level":24,"jiutan":15,"exp":16724306,"name":"02-02-3","usinglittle":0,
"flashstone":0,"curinstance":900103,"courage":100,"prestige":0,"wiseman":10,"flower":0,"mouth":2,
"yuanbao":5515}}}
        
        
        */

      public int button; //任务按钮的状态,0:表示未接,1:表示已接未完成,2表示已接已完成
     
      //任务列表
      public List<TaskEntity> taskbasedto;

      //一堆继承属性偿还给setting
      public bool canrecive;
      public int imdonegold;
      public int donenum;
      public int maxdonenum;
      public int flashgold;
      public int maxquality;

      public Taskdto taskdto;

      public PlayerupdateInfo playerupdateinfo;    
      public Task_mainM()
      {
         
      }

      /// <summary>
      /// Prints the numeric counters without labels, in field order, separated by spaces.
      /// </summary>
      private string tolog1()
      {
          return "      "+imdonegold + "    " +
                     donenum + "   " +
                     maxdonenum + "    " +
                     flashgold + "    " +
                     maxquality;
      }

      /// <summary>
      /// taskdto is optional and skipped when null. taskbasedto is iterated without a check, and a
      /// null entry in it would throw at entity.tolog().
      /// </summary>
      public string tolog() {
         

          StringBuilder sb = new StringBuilder();
          sb.Append(tolog1()+"\n");
          if (taskdto != null) {
              sb.Append("taskdto:" + taskdto.tolog()+"\n");
          }

          sb.Append("task表：\n");
          foreach (TaskEntity entity in this.taskbasedto) {
              sb.Append(entity.tolog()+"\n");
          }
          return sb.ToString();
      }

 };
/// <summary>
/// 状态类型的TaskEntity 定义消息泛型
/// </summary>
 public class TaskEntity
 {
     public int id;
     public string name;
     /// <summary>
     /// Also used as the index into CtrlZhuXian.getStatusName, where only 0 to 2 map to an icon.
     /// Task_main.updateTaskEnity can overwrite the cached value locally.
     /// </summary>
     public int status;
     
     public TaskEntity() {
        
     }

     public string tolog()
     {
         return "\t\tid:" + id + "     name:" + name + "      status:" + status;
     }
}
;

/*
 0,"action":"3.1.5",
 * "dto"://具体内容，当status=3是为现在的任务内容
 * {"type":3, 任务类型,3 西园任务
 * "name":"击杀十路讨伐军","status":3, 任务状态 3，未完成
 * "intro":"领取任务",
 * "copper":3267,"quality":0,任务星级
 * "requestintro":"击杀十路讨伐军",
 * "jungong":0,

 "itemname":null,

 * "itemquality":-1,

"num":0,*/

 public class Taskdto
 {
     public int type;    //任务类型：
     public string intro;  //按钮描述
     public string itemname; //任务道具名字
     public int itemquality; //任务道具品质
     public int jungong;    //任务的军功奖励
     public string name; //任务名
     public int num;     //任务完成进度
     public int quality; //任务难度
     public string request;   //参数串
     public string requestintro; //任务内容描述
     /// <summary>
     /// The task screen shows copper, like jungong, only when it is greater than zero.
     /// </summary>
     public int copper;          //银币奖励
    
     public Taskdto()
     {

     }

     /// <summary>
     /// Logs only the three text fields; rewards, quality and progress are left out.
     /// </summary>
     public string tolog() {
         return "    name:"+name +"   intro:"+intro+"   requestintro:"+requestintro;
     }
 }




/*
ETask{h=44401,r=0,m:
{button=1,taskbasedto=[
{id=1,name=天命1-1,status=1}, 1未接，2已接未完成,-1 已接已完成
],canrecive=true,imdonegold=60,donenum=0,maxdonenum=7,flashgold=10,maxquality=10,exitResPara=null}}
ETask{h=44401,r=1,m:
{msg=failed}}
 */
