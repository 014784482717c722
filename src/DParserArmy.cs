/*
 * Turns server responses to legion commands into state and callbacks. doDataParser switches on the
 * head h and routes each head to a method. When r is 0, several methods deserialise msg with
 * CaltenoJson and replace a shared singleton (LegionDtoJoinInInfo, Army_Data, LegionMemberInfo,
 * FightModel, Army_Tech, Army_Apply). When r is not 0, msg is read as a CommonError and its text
 * becomes the error. Each method then raises the single handler event with (h, r, error), where
 * error is null on success. If no one is subscribed, the method only writes a log line.
 */
using UnityEngine;




/// <summary>
/// Singleton parser: the constructor is private, so the only instance comes from getInstance.
/// Subscribers attach to the handler event on that instance.
/// </summary>
public class DParserArmy : DataParser {
    private static DParserArmy instance;

    private DParserArmy() { }

    /// <summary>
    /// The third argument is declared object, but every method here passes a string: null when r is
    /// 0, the server's error text otherwise.
    /// </summary>
    public delegate void DParserHandler(int h,int r,object obj);
    public event DParserHandler handler;

    /// <summary>
    /// Created on the first call without locking; later calls return the same object, so handlers
    /// subscribed earlier keep receiving events.
    /// </summary>
    public static DParserArmy getInstance()
    {
        if (instance == null)
            return instance = new DParserArmy();
        return instance;
    }
    public override void doDataParser(int cmdType , int h , int r , string msg)
    {
        Debug.Log("           解析       DParserArmy     ");          
        // Only h picks the method. Heads that share a method either store nothing or store the
        // same kind of data.
        switch (h)
        {
            case 32100:
               parserJoinInLegion(h, r, msg);
            break;
            // 32109, 32110 and 32102 are separate labels, but all three call joinLegionValidate,
            // the same as stacked labels would.
            case 32109:
               joinLegionValidate(h, r, msg);
                break;
            case 32110:
                joinLegionValidate(h, r, msg);
                break;
            case 32102:
                joinLegionValidate(h, r, msg);
                break;
            case 32121:
                parserLegionInformation(h, r, msg);
                break;
            case 32112:
            case 32113:
            case 32123:
            case 32125:
            case 32126:
            case 32127:
                modifyLegionInfo(h, r, msg);
                break;
            case 32101:
                parserLegionMember(h, r, msg);
                break;

            case 31116:
                getPKResult(h, r, msg);
                break;

            case 32107:
            case 32108:
            case 32116://转让军团长
                memberOperation(h, r, msg);
                break;
            case 32117://查询军团科技响应
                parserLegionKeJi(h, r, msg);
                break;
            case 32118://弹劾
            case 32120://号召
            case 32122://推选
                kejiOperation(h, r, msg);
                break;
            case 32103://查询申请列表的响应
                parserLegionApplyfor(h, r, msg);
                break;
            case 32104://申请加入条件修改
            case 32105://通过申请的响应
                kejiOperation(h, r, msg);
                break;
            // An unknown head only logs a warning and raises no event, so a caller waiting on
            // handler gets no callback for it.
            default:
                Debug.LogWarning("DParserArmy 无法解析 请添加此命令的解析方法 head:" + h);
                break;
        }
    }
    /// <summary>
    /// 1.2.32.100
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void parserJoinInLegion(int h,int r,string msg)
    {
        // error stays null on the success path, and that null is what tells the handler the call
        // succeeded.
        string error = null;
        if (r == 0)
        {
            Debug.Log(msg);
            // The parsed object replaces the stored singleton; tolog is then read back through
            // getInstance.
            LegionDtoJoinInInfo obj = CaltenoJson.ToObject<LegionDtoJoinInInfo>(msg);
            LegionDtoJoinInInfo.setInstance(obj);            
            Debug.Log(LegionDtoJoinInInfo.getInstance().tolog());
        }
        else
        {
            error = "failed " + h;
			// On failure msg holds an error object; its message replaces the placeholder string
			// and is what the handler receives.
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserJoinInLegion   handler NULL");
        }
    }

    /// <summary>
    /// 1.2.32.102 加入军团
    /// 1.2.32.109 修改申请列表
    /// 1.2.32.110 一键加入申请列表
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void joinLegionValidate(int h, int r, string msg)
    {
        string error = null;
        // The success branch is empty: for 32102, 32109 and 32110 nothing is stored, and the
        // callback with a null error is the whole result.
        if (r == 0)
        {

        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserJoinInLegion   handler NULL");
        }
    }
    /// <summary>
    /// 1.2.32.121 例行军团信息
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void parserLegionInformation(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            Debug.Log(msg);
            // The routine legion data replaces the Army_Data singleton in full; no fields are
            // merged with the previous copy.
            Army_Data obj = CaltenoJson.ToObject<Army_Data>(msg);
            Army_Data.setInstance(obj);
            Debug.Log(Army_Data.getInstance().tolog());            
        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
            error = e.getErrorMessage();
            Debug.Log("r=1 -->" + error);
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserLegionInformation   handler NULL");
        }
    }
    /// <summary>
    /// 1.2.32.112  修改军团信息
    /// 1.2.32.123  上传自定义logo
    /// 1.2.32.125  拉人入军团
    /// 1.2.32.126  退出军团
    /// 1.2.32.127  搜索唯一军团
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void modifyLegionInfo(int h, int r, string msg)
    {
        // Also empty on success: for these five heads the caller learns only r through the event.
        string error = null;
        if (r == 0)
        {

        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserJoinInLegion   handler NULL");
        }
    }
    /// <summary>
    /// 1.2.32.101  军团成员
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void parserLegionMember(int h, int r, string msg)
    {
        string error = null; 
        if (r == 0)
        {
            Debug.Log(msg);
            // The member list replaces the stored LegionMemberInfo first.
            LegionMemberInfo obj = CaltenoJson.ToObject<LegionMemberInfo>(msg);
            LegionMemberInfo.setInstance(obj);      
            // addSelf runs after setInstance, so it acts on the instance just stored, using the
            // self entry of the same response.
            if(obj.m.self != null)
            {                
                LegionMemberInfo.getInstance().addSelf( obj.m.self);
            }
            Debug.Log(LegionMemberInfo.getInstance().tolog());
        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
            Debug.Log("r=1 -->" + error);
        }      
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserLegionMember   handler NULL");
        }
    }

    /// <summary>
    /// 1.2.31.116 PK请求
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void getPKResult(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            // The PK response goes into the FightModel singleton; unlike most methods here, msg is
            // not logged first.
            FightModel obj = CaltenoJson.ToObject<FightModel>(msg);
            FightModel.setInstance(obj);
            Debug.Log(FightModel.getInstance().tolog());
        }
        else
        {
            error = "failed " + h;
            CommonError obj = CaltenoJson.ToObject<CommonError>(msg);
            // Here the error text is read directly from the error object's m.message field, not
            // through getErrorMessage.
            error = obj.m.message;
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserZhenZhang getPKResult   handler NULL");
        }
    }
    /// <summary>
    /// 1.2.32.108 成员操作(降级 升级 踢出)
    /// 1.2.32.116 转让军团长
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void memberOperation(int h, int r, string msg)
    {
        // Reached from 32107, 32108 and 32116. Nothing is stored on success.
        string error = null;
        if (r == 0)
        {
            
        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserJoinInLegion   handler NULL");
        }
    }
    /// <summary>
    /// 1.2.32.117 查询军团科技响应
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void parserLegionKeJi(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            Debug.Log(msg);
            // The tech data replaces the Army_Tech singleton and is logged through the stored
            // instance.
            Army_Tech obj = CaltenoJson.ToObject<Army_Tech>(msg);
            Army_Tech.setInstance(obj);
            Debug.Log(Army_Tech.getInstance().tolog());         
        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
            Debug.Log("r=1 -->" + error);
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserLegionKeJi   handler NULL");
        }
    }

    /// <summary>
    /// 1.2.32.118 弹劾
    /// 1.2.32.120 号召
    /// 1.2.32.122 推选
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void kejiOperation(int h, int r, string msg)
    {
        // doDataParser also routes 32104 and 32105 here. For all five heads only the success flag
        // and any error text matter.
        string error = null;
        if (r == 0)
        {

        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserJoinInLegion   handler NULL");
        }
    }
    /// <summary>
    /// 1.2.32.103 查询申请列表的响应
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void parserLegionApplyfor(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            Debug.Log(msg);
            // The application list replaces the Army_Apply singleton.
            Army_Apply obj = CaltenoJson.ToObject<Army_Apply>(msg);
            Army_Apply.setInstance(obj);
            Debug.Log(Army_Apply.getInstance().tolog());           
        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
            Debug.Log("r=1 -->" + error);
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserArmy parserLegionApplyfor   handler NULL");
        }
    }

}
