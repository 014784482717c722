/*
 * Turns server responses for a group of command heads into updates of shared client state and then
 * a notification. doDataParser switches on the head h and passes h, the result code r and the JSON
 * text msg to one private parser per command. When r is 0, a parser deserializes msg with
 * CaltenoJson and does one of four things: replaces a data singleton through setInstance, patches
 * fields of the object that singleton already holds, changes PlayerGameData, or stores nothing.
 * When r is anything else, it reads the server's message from msg as a CommonError. Patching
 * parsers write into whatever getInstance returns, so the matching full-load head has to be parsed
 * first.
 */
using System;
using UnityEngine;
public class DParserGeneral : DataParser {
    private static DParserGeneral instance;
    private DParserGeneral() { }
    /// <summary>
    /// The parser is created lazily on the first call and the same object is returned afterwards,
    /// so subscriptions to handler persist between calls.
    /// </summary>
    public static DParserGeneral getInstance() {
        if (instance == null) {
            instance = new DParserGeneral();
        }
        return instance;
    }

    /// <summary>
    /// obj carries only the error string or null. The parsed data itself is reached through the
    /// singletons, not through this argument.
    /// </summary>
    public delegate void DParserHandler(int h, int r, object obj);//声明一个委托，用于将解析好的数据传递给逻辑层
    /// <summary>
    /// Every parser below raises this event once at its end, with the head, the result code and
    /// either null or the error text. When there is no subscriber, only a log line is written.
    /// </summary>
    public event DParserHandler handler;

    public override void doDataParser(int cmdType, int h, int r, String msg) {
        UnityEngine.Debug.Log("           解析       DParserGeneral     ");
        // Several heads share one parser: 41100, 41101 and 41102 all reload training data; 39201
        // and 39202 both go to parserInstallEquip; 42200 and 42201 go to parserGeneralKeJi; 41302
        // and 41304 go to peiyanGeneralClicked.
        switch (h) {
            
            ///// 玩家个人培训 7
            case 41100: parserGeneralTrain(h, r, msg); break;

            ///// 玩家招募  16
            case 41200: parserGeneralZhaoMu(h, r, msg); break;
            case 41201: parserGeneralZhaoMuClicked(h, r, msg); break;

            //// 招募解雇武将  14
            case 42105: parserGeneralFired(h, r, msg); break;


            ////征兵  15
            case 14101: parserGeneralZhengBing(h, r, msg); break;//征兵信息
            // The bool picks the branch inside parserGeneralZhengBingFreeSolider. It is true for
            // 14100 and false for 14102, which decides which CtrlZhenBing counter receives the
            // change in forces.
            case 14100: parserGeneralZhengBingFreeSolider(h, r, msg,true); break;//征兵
            case 14102: parserGeneralZhengBingFreeSolider(h, r, msg,false); break;//

            // 装备  17
            case 39205: parserGeneralEquement(h, r, msg); break;//请求装备界面信息（返回玩家还有的装备和英雄等）
            case 39206: parserEquipmentDto(h, r, msg); break;//请求全部装备列表（这个指令用于总的装备更替）
            case 39200: parserClickedEquipGeneral(h, r, msg); break;//当前英雄装备 
            case 39201: 
            case 39202: parserInstallEquip(h, r, msg); break;//安装卸下英雄装备 
            case 39203: parserInstallALLEquip(h, r, msg); break;//一键装备所有英雄装备 

            ///技术 11
            case 42200:
            case 42201: parserGeneralKeJi(h, r, msg); break;

            /////整法  12
            case 42103: parserGeneralZhengFa(h, r, msg); break;//点将台（所有的武将或者部下信息）
            case 42106: parserGeneralClickedZhengFa(h, r, msg); break;//点击武将
            case 42104: parserSetDefaultFormation(h, r, msg); break;//修改默认阵法（升级成功之后调用）
            case 42107: parserDownAll(h, r, msg); break;//全部下阵（现在确保阵上的武将没用）
            case 42102: parserDownAndUp(h, r, msg); break;//武将下阵和上阵


            /////培养 13
            case 41300: parserGeneralPeiyang(h, r, msg); break;
            case 41302: peiyanGeneralClicked(h, r, msg); break;//点击培养界面武将
            case 41301: peiyangWashAtrri(h, r, msg); break;//计数洗属性
            case 41303: peiyangWashKeepReplace(h, r, msg); break;//保留洗属性
            case 41304: peiyanGeneralClicked(h, r, msg); break;//替换属性值(换与保留都属于培养类)

            //// 培训
            case 41101: 
            case 41102: parserGeneralTrain(h, r, msg); break;
            case 41107: parserTrainClickedGeneral41107(h, r, msg); break;
            case 41106: parserAddPosition41106(h, r, msg); break;
           

            // Heads that are not listed only log a warning, and handler is not raised for them.
            default:
                Debug.LogWarning("DParserGeneral 无法解析 请添加此命令的解析方法 head:" + h); break;
        }
    }
    #region 培训
    ///<summary>
    /// 玩家个人培训 7
    ///</summary>
    private void parserGeneralTrain(int h, int r, String msg) {
        // Installs the deserialized GeneralTranInfo through setInstance. 41107 and 41106 later
        // patch fields of the object getInstance returns, so this full load has to run before
        // them.
        String error = null;
        if (r == 0) {
            //解析成功              
            GeneralTranInfo ri = CaltenoJson.ToObject<GeneralTranInfo>(msg);
            GeneralTranInfo.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(GeneralTranInfo.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            // On failure the message comes from msg parsed as a CommonError. If that
            // deserialization throws, the exception leaves the method before handler is raised,
            // and the same holds for every parser here.
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        // r is passed through unchanged, so subscribers tell success by r being 0 together with a
        // null error.
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralTrain   handler NULL");
    }


    /// <summary>
    /// Patches only the generaldto field of the existing GeneralTranInfo model, taking it from a
    /// GeneraldtoInfo response. The counts and cost stay as they were, and the logs before and
    /// after show the change.
    /// </summary>
    private void parserTrainClickedGeneral41107(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功       
            UnityEngine.Debug.Log(GeneralTranInfo.getInstance().tolog());
            GeneraldtoInfo ri = CaltenoJson.ToObject<GeneraldtoInfo>(msg);
            // The value is assigned as is, so a null generaldto in the response overwrites the
            // cached one with null.
            GeneralTranInfo.getInstance().m.generaldto = ri.m.generaldto;
            UnityEngine.Debug.Log(GeneralTranInfo.getInstance().tolog());

        } else {
            //解析失败 设置错误信息
            error = "failed 41107";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserTrainClickedGeneral41107   handler NULL");
    }

    ///加培训位
    private void parserAddPosition41106(int h, int r, String msg) {
        String error = null;
        if (r == 0) {           
            UnityEngine.Debug.Log(GeneralTranInfo.getInstance().tolog());

            // The response carries updated gold balances in playerupdateinfo. sys_gold and
            // user_gold are passed to PlayerGameData.setGold in that order before the slot fields
            // are copied.
            TrainPositionInfo ri = CaltenoJson.ToObject<TrainPositionInfo>(msg);
            PlayerGameData.getInstance().setGold(ri.m.playerupdateinfo.sys_gold, ri.m.playerupdateinfo.user_gold);

            // currentnum, maxnum and cost are copied one by one into the existing training model
            // instead of replacing it, so its generaldto and other fields stay untouched.
            GeneralTranInfo.getInstance().m.currentnum = ri.m.currentnum;
            GeneralTranInfo.getInstance().m.maxnum = ri.m.maxnum;
            GeneralTranInfo.getInstance().m.cost = ri.m.cost;           

        } else {
            error = "failed 41107";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserTrainClickedGeneral41107   handler NULL");
    }

    #endregion

    #region 招募
    ///<summary>
    /// 玩家招募  16
    ///</summary>
    private void parserGeneralZhaoMu(int h, int r, String msg) {
        // Full load for 41200: installs GeneralZhaoMuData through setInstance. No other parser
        // here patches it afterwards.
        String error = null;
        if (r == 0) {
            //解析成功              
            GeneralZhaoMuData ri = CaltenoJson.ToObject<GeneralZhaoMuData>(msg);
            GeneralZhaoMuData.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(GeneralZhaoMuData.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 41200";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhaoMu   handler NULL");
    }

    /// <summary>
    /// On success nothing is deserialized or stored, and only the notification with a null error
    /// goes out. parserGeneralFired, parserSetDefaultFormation and peiyangWashKeepReplace follow
    /// the same pattern.
    /// </summary>
    private void parserGeneralZhaoMuClicked(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功   
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;

            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhaoMuClicked   handler NULL");
    }
	#endregion

    #region 招募解雇武将
    ///<summary>
    /// 玩家招募解雇武将  14
    ///</summary>
    private void parserGeneralFired(int h, int r, String msg) {
        // Same shape as parserGeneralZhaoMuClicked: no state changes on success, and the
        // CommonError text is returned on failure.
        String error = null;
        if (r == 0) {
            //解析成功   
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;

            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhaoMuClicked   handler NULL");
    }
    #endregion

    #region  征兵
    ///<summary>
    /// 玩家征兵  15
    ///</summary>
    private void parserGeneralZhengBing(int h, int r, String msg) {
        // Full load for 14101: installs General_ZhengBingInfo through setInstance. By contrast,
        // 14100 and 14102 patch PlayerGameData instead.
        String error = null;
        if (r == 0) {
            //解析成功              
            General_ZhengBingInfo ri = CaltenoJson.ToObject<General_ZhengBingInfo>(msg);
            General_ZhengBingInfo.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(General_ZhengBingInfo.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 41200";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhengBing   handler NULL");
    }

    /// <summary>
    /// Compares the new forces total in playerupdateinfo with the cached PlayerGameData total to
    /// get how many soldiers were added. It stores that difference in a static CtrlZhenBing field
    /// and then overwrites the cached total.
    /// </summary>
    private void parserGeneralZhengBingFreeSolider(int h, int r, String msg,bool isFree) {
        String error = null;
        if (r == 0) {
            //解析成功              
            General_ZhengBingResultInfo ri = CaltenoJson.ToObject<General_ZhengBingResultInfo>(msg);
            if (isFree) {
                //点击免费按钮 需要返回 加了的兵数量 及倒计时 
                CtrlZhenBing.soilderAddedNubmer = ri.m.playerupdateinfo.forces - PlayerGameData.getInstance().m.player.forces;
                // The free branch also takes the cooldown value cde from the response and writes
                // it into rightcd of PlayerCitys.
                PlayerCitys.getInstance().m.rightcd = ri.m.cde;
            } else {
                //点击招募 需要返回 减少的粮食数量
                CtrlZhenBing.solderRecirted = ri.m.playerupdateinfo.forces - PlayerGameData.getInstance().m.player.forces;
                PlayerGameData.getInstance().m.player.food = ri.m.playerupdateinfo.food;
            }
            // Runs for both branches after the difference is taken, leaving the cached forces
            // equal to the server's.
            PlayerGameData.getInstance().m.player.forces = ri.m.playerupdateinfo.forces;
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhengBing   handler NULL");
    }
	#endregion

    #region 装备
    ///<summary>
    /// 玩家装备界面信息  代号 17
    ///</summary>
    private void parserGeneralEquement(int h, int r, String msg) {
        // Full load for 39205: installs GeneralEquipInfo. 39200, 39201, 39202 and 39203 later
        // change the expression and equip fields of this same instance.
        String error = null;
        if (r == 0) {
            //解析成功              
            GeneralEquipInfo ri = CaltenoJson.ToObject<GeneralEquipInfo>(msg);
            GeneralEquipInfo.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(GeneralEquipInfo.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 39205";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralEquement   handler NULL");
    }

    ///<summary>
    /// 全部装备列表（这个指令用于总的装备更替） 名称：parserEquipmentDto  代号 39206
    ///</summary>
    private void parserEquipmentDto(int h, int r, String msg) {
        // Installs the complete EquipmentDto through setInstance. No parser here patches it
        // afterwards.
        String error = null;
        if (r == 0) {
            //解析成功              
            EquipmentDto ri = CaltenoJson.ToObject<EquipmentDto>(msg);
            EquipmentDto.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(EquipmentDto.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserEquipmentDto   handler NULL");
    }

    ///<summary>
    /// 当前英雄装备   //代号 39200
    ///</summary>
    private void parserClickedEquipGeneral(int h, int r, String msg) {
        // Deserializes a full GeneralEquipInfo but keeps only its expression and equip fields.
        // These are copied into the existing instance, so everything else loaded by 39205
        // survives.
        String error = null;
        if (r == 0) {
            //解析成功              
            GeneralEquipInfo ri = CaltenoJson.ToObject<GeneralEquipInfo>(msg);
            GeneralEquipInfo.getInstance().m.expression = ri.m.expression;
            GeneralEquipInfo.getInstance().m.equip = ri.m.equip;
            UnityEngine.Debug.Log(GeneralEquipInfo.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserClickedEquipGeneral   handler NULL");
    }
    ///<summary>
    /// 安装卸下英雄装备   //代号 39201  39202
    ///</summary>
    private void parserInstallEquip(int h, int r, String msg) {
        // Equip and unequip share this path. Only the equip field is copied from the response, and
        // expression keeps the value set by 39200.
        String error = null;
        if (r == 0) {
            //解析成功              
            GeneralEquipInfo ri = CaltenoJson.ToObject<GeneralEquipInfo>(msg);
            GeneralEquipInfo.getInstance().m.equip = ri.m.equip;
            UnityEngine.Debug.Log(GeneralEquipInfo.getInstance().tolog());
        } 
        else {
            //解析失败 设置错误信息
            error = "failed " + h; //   c卸下装备失败
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserClickedEquipGeneral   handler NULL");
    }

    ///<summary>
    /// 一键装备所有英雄装备    //代号 39203
    ///</summary>
    private void parserInstallALLEquip(int h, int r, String msg) {
        String error = null;
        // On success the equip collection of the shared GeneralEquipInfo is emptied with Clear
        // rather than replaced from msg, which this path does not read.
        if (r == 0) {
            //解析成功   
            GeneralEquipInfo.getInstance().m.equip.Clear();
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserClickedEquipGeneral   handler NULL");
    }
	#endregion

    #region  整法

    #region 点将台
    ///<summary>
    /// 点将台-所有的武将或者部下信息   //代号 42103
    ///</summary>
    private void parserGeneralZhengFa(int h, int r, String msg) {
        // Full load for 42103: installs General_zf. 42106, 42107 and 42102 later replace only its
        // formation field.
        String error = null;
        if (r == 0) {
            //解析成功              
            General_zf ri = CaltenoJson.ToObject<General_zf>(msg);
            General_zf.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(General_zf.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 42103";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhengFa   handler NULL");
    }
    ///<summary>
    /// 点将台-点击武将   //代号 42106
    ///</summary>
    private void parserGeneralClickedZhengFa(int h, int r, String msg) {
        // Reads a General_ClickFormationInfo and swaps its formation into the existing General_zf
        // model, then logs the patched model.
        String error = null;
        if (r == 0) {
            //解析成功       
            General_ClickFormationInfo ri = CaltenoJson.ToObject<General_ClickFormationInfo>(msg);
            General_zf.getInstance().m.formation = ri.m.formation;
            UnityEngine.Debug.Log(General_zf.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed  " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhengFa   handler NULL");
    }

    ///<summary>
    /// 点将台-修改默认阵法   //代号 42104
    ///</summary>
    private void parserSetDefaultFormation(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功       
        } else {
            //解析失败 设置错误信息
            error = "failed  " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhengFa   handler NULL");
    }
    ///<summary>
    /// 武将全部下阵   //代号 42107
    ///</summary>
    private void parserDownAll(int h, int r, String msg) {
        // Same patch as 42106 but without the log: the formation in the response replaces the
        // cached one.
        String error = null;
        if (r == 0) {
            //解析成功       
            General_ClickFormationInfo ri = CaltenoJson.ToObject<General_ClickFormationInfo>(msg);
            General_zf.getInstance().m.formation = ri.m.formation;
        } else {
            //解析失败 设置错误信息
            error = "failed  " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhengFa   handler NULL");
    }
    ///<summary>
    /// 武将上阵下阵   //代号 42102
    ///</summary>
    private void parserDownAndUp(int h, int r, String msg) {
        // Identical to parserDownAll apart from the command head that reaches it.
        String error = null;
        if (r == 0) {
            //解析成功       
            General_ClickFormationInfo ri = CaltenoJson.ToObject<General_ClickFormationInfo>(msg);
            General_zf.getInstance().m.formation = ri.m.formation;
        } else {
            //解析失败 设置错误信息
            error = "failed  " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralZhengFa   handler NULL");
    }


    #endregion
    #endregion

    #region 研究
    ///<summary>
    /// 标准版-玩家学习技术信息
    ///</summary>
    private void parserGeneralKeJi(int h, int r, String msg) {
        // Serves both 42200 and 42201. Either response replaces the General_science singleton as a
        // whole.
        String error = null;
        if (r == 0) {
            //解析成功              
            General_science ri = CaltenoJson.ToObject<General_science>(msg);
            General_science.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(General_science.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 42201 42200 :" + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralKeJi   handler NULL");
    }
    #endregion

    #region 培养
    ///<summary>
    /// 戍边版-武将培养信息
    ///</summary>
    private void parserGeneralPeiyang(int h, int r, String msg) {
        // Full load for 41300: installs General_peiyang. The click and wash parsers then patch it.
        String error = null;
        if (r == 0) {
            //解析成功              
            General_peiyang ri = CaltenoJson.ToObject<General_peiyang>(msg);
            General_peiyang.setInstance(ri);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            UnityEngine.Debug.Log(General_peiyang.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 41300:" + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral parserGeneralPeiyang   handler NULL");
    }

    ///<summary>
    /// 戍边版-培养界面点击武将按钮
    ///</summary>
    private void peiyanGeneralClicked(int h, int r, String msg) {
        // Used by 41302 and 41304. Copies generaldto and refreshable into the existing
        // General_peiyang model and passes the response's general to setPgGeneralWashAttri.
        String error = null;
        if (r == 0) {
            //解析成功
            UnityEngine.Debug.Log("培养点击了");
            General_ClickGeneral ri = CaltenoJson.ToObject<General_ClickGeneral>(msg);
            General_peiyang.getInstance().m.generaldto = ri.m.generaldto;
            General_peiyang.getInstance().m.refreshable = ri.m.refreshable;
            General_peiyang.getInstance().m.generaldto = ri.m.generaldto;
            General_peiyang.getInstance().setPgGeneralWashAttri(ri.m.general);
            UnityEngine.Debug.Log(General_peiyang.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 41300:" + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral peiyanGeneralClicked   handler NULL");
    }

    ///<summary>
    /// 戍边版-培养界面洗属性按钮
    ///</summary>
    private void peiyangWashAtrri(int h, int r, String msg) {
        // Only the rolled attributes change here. The general from a General_PYWash response goes
        // to setPgGeneralWashAttri, while generaldto and refreshable stay as the last click set
        // them.
        String error = null;
        if (r == 0) {
            //解析成功     
            UnityEngine.Debug.Log("洗属性了");
            General_PYWash ri = CaltenoJson.ToObject<General_PYWash>(msg);
            General_peiyang.getInstance().setPgGeneralWashAttri(ri.m.general);
            UnityEngine.Debug.Log(General_peiyang.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed 41300:" + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral peiyangWashAtrri   handler NULL");
    }

    ///<summary>
    /// 戍边版-培养界面保留按钮
    ///</summary>
    private void peiyangWashKeepReplace(int h, int r, String msg) {
        // Reached only by 41303 and stores nothing on success. 41304 goes to peiyanGeneralClicked
        // instead, which does refresh the model.
        String error = null;
        if (r == 0) {
            //解析成功       
        } else {
            //解析失败 设置错误信息
            error = "failed 41300:" + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserGeneral peiyangWashKeepReplace   handler NULL");
    }
    #endregion
}
