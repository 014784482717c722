/*
 * Parses responses for another set of heads that update player resources and several data
 * singletons, then raises handler with (h, r, error). 12401, 43101 and 13101 wrap their success
 * path in try/catch, so a failure while parsing or applying the data is reported as r = 1 with the
 * exception text instead of escaping. 12302 and 12303 instead null-check the parts of the response
 * and return the amount gained as text in the error argument.
 */
using System;
using UnityEngine;

/// <summary>
/// 本类用于复杂的JSON数据格式，一般解析出来的数据要处理成逻辑层需要的数据
/// </summary>
public class DParserSys_UI:DataParser
{
    private static DParserSys_UI instance;

    private DParserSys_UI(){}

    /// <summary>
    /// Lazy creation: the first call builds the parser, and every later call returns the same
    /// object with its subscribers.
    /// </summary>
    public static DParserSys_UI getInstance()
    {
        if(instance == null)
        {
            instance = new DParserSys_UI();
        }
        return instance;
    }

    public delegate void DParserHandler(int h, int r, object obj);//声明一个委托，用于将解析好的数据传递给逻辑层
    public event DParserHandler handler;

    public override void doDataParser(int cmdType, int h, int r, String msg)
    {
        UnityEngine.Debug.Log("      解析   DParserSys_UI     ");
        // Heads that are not listed only produce a warning, and no event is raised.
        switch (h) {          
            case 12401: zhenShouParser(h, r, msg); break;//查询朝廷军功值及军功消耗
            case 12302: shengGuanSalary(h, r, msg); break;//玩家领取朝廷薪俸
            case 12303: shengGuanDonateJunGong(h, r, msg); break; // 贡献军功

            case 43101: parserShanDui(h, r, msg); break;
              //// 13 粮草转换为铜钱
            case 13101: parserFoodDeal(h, r, msg); break;

            default:
                Debug.LogWarning(" DParserSys_UI 无法解析 请添加此命令的解析方法 head:" + h); break;

        }
    }

    #region 镇守
    ///12401 镇守指令
    private void zhenShouParser(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功
            try {
                ZSResult zsr = CaltenoJson.ToObject<ZSResult>(msg);
                ZSResult.setInstance(zsr);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
                // updateInfo runs on the parsed object after it is installed. If it throws, the
                // new ZSResult stays installed while the subscriber is told r = 1.
                zsr.updateInfo();
                Debug.Log(ZSResult.getInstance().tolog());
            } catch (Exception e) {
                // r is a by-value parameter, so setting it to 1 changes only what subscribers
                // receive. For example, a bad body reaches them as (12401, 1, "Failed:" plus the
                // exception message).
                r = 1;
                error = "Failed:" + e.Message;
                Debug.Log("zhenShouParser ERROR:" + e.Message + "   " + e.StackTrace);
            }
        } else {
            //解析失败 设置错误信息
            error = "failed";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            Debug.Log(" ERROR:DParserSys_UI zhenShouParser  handler NULL");
    }
    #endregion

    #region 朝廷俸禄军功
    ////12302 玩家领取朝廷薪俸指
    private void shengGuanSalary(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功
            PlayerupdateInfoData ri = CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
            // Each part of the response is null-checked. If any part is missing, nothing changes
            // and the subscriber gets r = 0 with a null error.
            if (null!=ri && null!=ri.m && null!=ri.m.playerupdateinfo) {
                // On success the error argument carries the copper gained. A new total of 5000
                // against a cached 4200 sends "800". The gain is computed before the cached copper
                // is overwritten, and error stays null when the new total is not above 0.
                if(ri.m.playerupdateinfo.copper>0){
                     error = "" + (ri.m.playerupdateinfo.copper - PlayerGameData.getInstance().getCopper());
                }                
                // The cached copper is overwritten even when the new total is 0 or below.
                PlayerGameData.getInstance().m.player.copper = ri.m.playerupdateinfo.copper;
            }   
        } else {
            //解析失败 设置错误信息
            error = "failed";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            Debug.Log(" ERROR:DParserSys_UI shengGuanSalary  handler NULL");
    }
    ////12303 贡献军功
    private void shengGuanDonateJunGong(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功
            PlayerupdateInfoData ri = CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
            if (null != ri && null != ri.m && null != ri.m.playerupdateinfo) {
                // Prestige and jyungong are copied only when above 0, so a zero in the response
                // keeps the cached value. The prestige gain, for example 350 minus 300 giving
                // "50", is sent as the error argument.
                if (ri.m.playerupdateinfo.prestige>0){
                    error = "" + (ri.m.playerupdateinfo.prestige - PlayerGameData.getInstance().m.player.prestige);
                    PlayerGameData.getInstance().m.player.prestige = ri.m.playerupdateinfo.prestige;                 
                }

                if (ri.m.playerupdateinfo.jyungong>0){
                    PlayerGameData.getInstance().m.player.jyungong = ri.m.playerupdateinfo.jyungong;
                }
                
            }
        } else {
            //解析失败 设置错误信息
            error = "failed";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            Debug.Log(" ERROR:DParserSys_UI shengGuanSalary  handler NULL");
    }
    #endregion

    #region 军队信息

    private void parserShanDui(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功
            try {
                // ShanDuiInfo is only installed, and PlayerGameData is not touched.
                ShanDuiInfo sdinfo = CaltenoJson.ToObject<ShanDuiInfo>(msg);
                ShanDuiInfo.setInstance(sdinfo);//由于此处涉及到webcache信息的保存，所以改为单例设置方式

                Debug.Log(ShanDuiInfo.getInstance().tolog());
            } catch (Exception e) {
                r = 1;
                error = "Failed:" + e.Message;
                Debug.Log("parserShanDui ERROR:" + e.Message + "   " + e.StackTrace);
            }
        } else {
            //解析失败 设置错误信息
            error = "failed";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            Debug.Log(" ERROR:DParserSys_UI parserShanDui  handler NULL");
    }

    #endregion

    #region 粮食转换为铜钱
    private void parserFoodDeal(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功
            try {
                RiceDealInfo rinfo = CaltenoJson.ToObject<RiceDealInfo>(msg);
                RiceDealInfo.setInstance(rinfo);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
                // Food and copper in PlayerGameData are set after setInstance. If playerupdateinfo
                // is missing, the new RiceDealInfo is already installed when the catch reports r =
                // 1.
                PlayerGameData.getInstance().m.player.food = rinfo.m.playerupdateinfo.food;
                PlayerGameData.getInstance().m.player.copper = rinfo.m.playerupdateinfo.copper;

                Debug.Log(RiceDealInfo.getInstance().tolog());
            } catch (Exception e) {
                r = 1;
                error = "Failed:" + e.Message;
                Debug.Log("parserShanDui ERROR:" + e.Message + "   " + e.StackTrace);
            }
        } else {
            //解析失败 设置错误信息
            error = "failed";
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            Debug.Log(" ERROR:DParserSys_UI parserShanDui  handler NULL");
    }
    #endregion
}
