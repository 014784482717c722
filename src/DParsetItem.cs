/*
 * Singleton parser for item, storage, shop and equipment replies: doDataParser picks a private
 * method by the reply head, which deserializes the JSON with CaltenoJson, updates shared
 * singletons such as StorageInfo, ShopInfo, EquipReinforceInfo and PlayerGameData, then raises
 * handler with head, result and error text. The error text is null on success. Paged list replies
 * replace the stored list on page 0 and append on later pages, with the page number read from the
 * list controller's static currentPage. Several methods patch fields of an already loaded
 * singleton, so the full list reply must have arrived before the matching update reply.
 */
using System;
using System.Collections.Generic;

using com.nucleus.fake;
using UnityEngine;

public class DParsetItem : DataParser
{
    /// <summary>
    /// Chooses how a 39301 reply is read: 0 treats it as a page of the reinforce list, any other
    /// value as an update of the one clicked item.
    /// </summary>
    public static int flagReinforceEQquip = 0;
    private DParsetItem()
    {

    }

    private static DParsetItem instance = null;

    /// <summary>
    /// Creates the parser on first call and returns that same object afterwards, so every
    /// subscriber to handler is attached to one shared parser.
    /// </summary>
    public static DParsetItem getInstance()
    {
        if (instance == null)
        {
            return instance = new DParsetItem();
        }
        return (DParsetItem)instance;
    }
    public delegate void DParserHandler(int h, int r, System.Object obj);

    /// <summary>
    /// Raised once per parsed reply, whether it succeeded or not; with no subscriber the reply
    /// still updates the singletons and only a log line is written.
    /// </summary>
    public event DParserHandler handler;

    /// <summary>
    /// Dispatch switches on h, the reply head, and cmdType is not used; heads not listed here are
    /// logged and dropped without raising handler.
    /// </summary>
    public override void doDataParser(int cmdType, int h, int r, String msg)
    {
        Debug.Log("           解析       DParsetItem     ");

        switch (h)
        {
            case 39100:
                parserStore39100(h, r, msg);
                break;

            case 39101:
                sellStorage(h, r, msg);
                break;

            case 39102:
                addStoragePosition(h, r, msg);
                break;

            case 15100:
                parserGood15100(h, r, msg);
                break;

            case 39301:
                Debug.Log("           解析       DParsetItem    39301  flagReinforceEQquip:" + flagReinforceEQquip);
                if (flagReinforceEQquip == 0)
                {
                    parserGoodReforce(h, r, msg);
                }
                else
                {
                    parserReinforceEquipUpdate(h, r, msg);
                }

                break;

            case 40101:
                parserGoodWeiPai(h, r, msg);
                break;

            case 15102:
                parserGoodBuy15102(h, r, msg);
                break;

            case 39302:
                parserReforceEquip(h, r, msg);
                break;

            case 39103:
                parserDegradeEquip(h, r, msg);
                break;

            case 15101:
                getInStorage(h, r, msg);
                break;

            default:
                Debug.LogWarning("DParsetItem 无法解析 请添加此命令的解析方法 head:" + h);
                break;
        }
    }


    private void parserStore39100(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            // A successful reply replaces the whole StorageInfo singleton.
            var storageInfo = CaltenoJson.ToObject<StorageInfo>(msg);
            StorageInfo.setInstance(storageInfo);
            Debug.Log(StorageInfo.getInstance().tolog());
        }
        else
        {
            // The temporary "failed" text is always overwritten by getErrorMessage, so subscribers
            // get the server's message, its errmessage, or an empty string.
            errorMsg = "failed " + h;
            var errorCommon = CaltenoJson.ToObject<CommonError>(msg);
            errorMsg = errorCommon.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserStore39100   handler NULL");
        }
    }

    private void addStoragePosition(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var addResult = CaltenoJson.ToObject<StorageInfo>(msg);

            if (addResult != null)
            {
                if (addResult.m != null)
                {

                    // Only the cost and size fields are copied into the existing StorageInfo, so
                    // StorageInfo.getInstance().m must already hold a loaded storage list from a
                    // 39100 reply.
                    StorageInfo.getInstance().m.cost = addResult.m.cost;
                    StorageInfo.getInstance().m.usesize = addResult.m.usesize;
                    StorageInfo.getInstance().m.storesize = addResult.m.storesize;
                    // The gold update is wrapped so that a failure there cannot stop the handler
                    // call below; any exception is discarded.
                    try
                    {
                        if (addResult.m.playerupdateinfo != null)
                        {
                            PlayerGameData.getInstance().setGold(addResult.m.playerupdateinfo.sys_gold, addResult.m.playerupdateinfo.user_gold);
                        }
                    }
                    catch (Exception e)
                    {

                    }
                    
                    
                }

            }
        }
        else
        {
            errorMsg = "failed " + h;
            var errorCommon = CaltenoJson.ToObject<CommonError>(msg);
            errorMsg = errorCommon.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserStore39100   handler NULL");
        }
    }
    private void parserGood15100(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var shopInfo = CaltenoJson.ToObject<ShopInfo>(msg);
            // Page 0 replaces the shop list; later pages are appended only while they fall inside
            // the page count.
            if (CtrlGoodShopList.currentPage == 0)
            {
                ShopInfo.setInstance(shopInfo);
                Debug.Log(ShopInfo.getInstance().tolog());
            }
            else
            {
                //add more
                //1. 判断有没有超出范围

                int numcount = shopInfo.m.pagingdata.rowscount;
                // The page count is rowscount divided by 8, rounded up: rowscount 17 gives temp 1,
                // div 2, num 3, so pages 1 and 2 are appended and page 3 or beyond is ignored.
                int temp = numcount % 8;
                int div = numcount / 8;
                int num = temp > 0 ? div + 1 : div;

                Debug.Log("parserGood15100 ShopInfo 当前第几页：" + "numcount:" + numcount + "  temp:" + temp + "  div:"
                    + div + "   currentPage:" + CtrlGoodShopList.currentPage + "   共：" + num);

                // An out-of-range page leaves the list unchanged but still raises handler with r
                // 0.
                if (CtrlGoodShopList.currentPage > 0 && CtrlGoodShopList.currentPage < num)
                {
                    //2. add 
                    ShopInfo.getInstance().m.goodsdto.AddRange(shopInfo.m.goodsdto);
                    Debug.Log(ShopInfo.getInstance().tolog());
                }
            }
        }

        else
        {
            // Unlike most error branches here, the body is not read as CommonError, so subscribers
            // get only this fixed text.
            errorMsg = "failed 15100";
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserGood15100   handler NULL");
        }
    }
    private void parserGoodReforce(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var data = CaltenoJson.ToObject<EquipReinforceInfo>(msg);

            if (CtrlReforceList.currentPage == 0)
            {
                EquipReinforceInfo.setInstance(data);
                Debug.Log(EquipReinforceInfo.getInstance().tolog());
            }
            else
            {
                //add more
                //1. 判断有没有超出范围

                int numcount = EquipReinforceInfo.getInstance().m.numCount;
                // The page count comes from numCount of the list already stored, not from the new
                // reply; numCount 16 gives num 2, so only page 1 is appended.
                int temp = numcount % 8;
                int div = numcount / 8;
                int num = temp > 0 ? div + 1 : div;
                // With numCount 0 nothing is appended or logged, but handler is still raised.
                if (num > 0)
                {
                    if (CtrlReforceList.currentPage > 0 && CtrlReforceList.currentPage < num)
                    {
                        //2. add 
                        EquipReinforceInfo.getInstance().m.equip.AddRange(data.m.equip);
                    }

                    Debug.Log(EquipReinforceInfo.getInstance().tolog());
                    
                }
                

            }
        }

        else
        {
            errorMsg = "failed 39301";
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserGoodReforce   handler NULL");
        }
    }
    private void parserReinforceEquipUpdate(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {

            // The new reply is searched only for the clicked item; the rest of its equip list is
            // not kept.
            var data = CaltenoJson.ToObject<EquipReinforceInfo>(msg);

            EquipReinforceInfo obj = EquipReinforceInfo.getInstance();

            // The item to replace is found by ClickReforceItem.clickedID and then matched by
            // storeid, both in the stored list and in the reply.
            GoodEquip oldE = obj.getGoodEquipByID(ClickReforceItem.clickedID);

            List<GoodEquip> currentList = EquipReinforceInfo.getInstance().m.equip;
            // index stays -1 when no stored entry has the clicked storeid; the replace step below
            // relies on it having been found.
            int index = -1;
            for (int i = 0; i < currentList.Count; i++)
            {
                GoodEquip item = currentList[i];
                if (item != null && oldE != null)
                {
                    if (item.storeid == oldE.storeid)
                    {
                        index = i;
                        break;
                    }
                }
            }

            Debug.Log("强化更新列表：" + index);

            foreach (GoodEquip item in data.m.equip)
            {
                if (item != null)
                {
                    if (oldE != null && item.storeid == oldE.storeid)
                    {
                        Debug.Log(" \t\t\t找到了 替换");
                        // Removing and then inserting at the same index keeps the item's position
                        // in the stored list.
                        EquipReinforceInfo.getInstance().m.equip.RemoveAt(index);
                        EquipReinforceInfo.getInstance().m.equip.Insert(index, item);
                        break;
                    }
                }
            }

            Debug.Log(EquipReinforceInfo.getInstance().tolog());
        }

        else
        {
            errorMsg = "failed 39301";
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserGoodReforce   handler NULL");
        }
    }
    private void parserGoodWeiPai(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            // Each successful reply replaces MerchantedInfo as a whole; there is no paging here.
            var item = CaltenoJson.ToObject<MerchantedInfo>(msg);
            MerchantedInfo.setInstance(item);

            Debug.Log(MerchantedInfo.getInstance().tolog());

        }

        else
        {
            errorMsg = "failed " + h;
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserGoodWeiPai   handler NULL");
        }
    }
    private void parserGoodBuy15102(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var item = CaltenoJson.ToObject<ShopGoodBuyInfo>(msg);
            ShopGoodBuyInfo.setInstance(item);
            // Besides storing the purchase result, the shop's used size and cooldown and the
            // player's gold and copper are refreshed from the reply, so the reply's m and
            // playerupdateinfo must be present.
            ShopInfo.getInstance().m.usesize = item.m.usesize;
            ShopInfo.getInstance().m.cd = item.m.cd;
            PlayerGameData.getInstance().setGold(item.m.playerupdateinfo.sys_gold, item.m.playerupdateinfo.user_gold);
            PlayerGameData.getInstance().m.player.copper = item.m.playerupdateinfo.copper;
            Debug.Log(ShopGoodBuyInfo.getInstance().tolog());

        }

        else
        {
            errorMsg = "failed " + h;

            var errorCommon = CaltenoJson.ToObject<CommonError>(msg);
            errorMsg = errorCommon.getErrorMessage();
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserGoodWeiPai   handler NULL");
        }
    }
    private void parserReforceEquip(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {

            var item = CaltenoJson.ToObject<ReinforceEquipResultInfo>(msg);
            ReinforceEquipResultInfo.setInstance(item);

            // The result fields are copied onto the stored reinforce list, so its cooldown, magic
            // and state values change without a new list request.
            EquipReinforceInfo.getInstance().m.cd = item.m.cd;
            EquipReinforceInfo.getInstance().m.upgradecdusable = item.m.upgradecdusable;
            EquipReinforceInfo.getInstance().m.magic = item.m.magic;
            EquipReinforceInfo.getInstance().m.flag = item.m.flag;
            EquipReinforceInfo.getInstance().m.canusegold = item.m.canusegold;
            EquipReinforceInfo.getInstance().m.magicstate = item.m.magicstate;
            
            // r is replaced by the reply's flag, so subscribers get that flag on success and -1 on
            // failure instead of the server result code.
            r = item.m.flag;

            Debug.Log(EquipReinforceInfo.getInstance().tolog());

        }

        else
        {
            errorMsg = "failed " + h;
            r = -1;

            var errorCommon = CaltenoJson.ToObject<CommonError>(msg);
            errorMsg = errorCommon.getErrorMessage();
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserReforceEquip   handler NULL");
        }
    }

    private void parserDegradeEquip(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var item = CaltenoJson.ToObject<DegradeEquipResultInfo>(msg);
            DegradeEquipResultInfo.setInstance(item);

            // As with reinforcing, subscribers receive the reply's flag as r on success and -1 on
            // failure.
            r = item.m.flag;

            Debug.Log(DegradeEquipResultInfo.getInstance().tolog());

        }

        else
        {
            errorMsg = "failed " + h;
            r = -1;
            var errorCommon = CaltenoJson.ToObject<CommonError>(msg);
            errorMsg = errorCommon.getErrorMessage();
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem parserReforceEquip   handler NULL");
        }
    }

    private void sellStorage(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {

            // The sell reply is read with the DegradeEquipResultInfo type; its copper and used
            // size are copied into PlayerGameData and StorageInfo, and the object is stored even
            // when it is null.
            var item = CaltenoJson.ToObject<DegradeEquipResultInfo>(msg);
            if (item != null)
            {
                if (item.m != null)
                {

                    PlayerGameData.getInstance().m.player.copper = item.m.playerupdateinfo.copper;
                    StorageInfo.getInstance().m.usesize = item.m.usesize;
                }
            }

            DegradeEquipResultInfo.setInstance(item);

            Debug.Log(DegradeEquipResultInfo.getInstance().tolog());

        }

        else
        {
            errorMsg = "failed " + h;
            // Failure is reported with r forced to 1 whatever code the server sent.
            r = 1;
            var errorCommon = CaltenoJson.ToObject<CommonError>(msg);
            errorMsg = errorCommon.getErrorMessage();
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem sellStorage   handler NULL");
        }
    }

    private void getInStorage(int h, int r, String msg)
    {
        String errorMsg = null;
        // A successful reply is not read at all; subscribers learn only that it succeeded.
        if (r == 0)
        {


        }

        else
        {
            errorMsg = "failed " + h;
            r = 1;
            var errorCommon = CaltenoJson.ToObject<CommonError>(msg);
            errorMsg = errorCommon.getErrorMessage();
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DParsetItem getInStorage   handler NULL");
        }
    }
}
