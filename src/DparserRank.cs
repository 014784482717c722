/*
 * Singleton parser for ranking replies: it switches on the reply head, stores the prestige and
 * level rankings in the shared RankWeiWangInfo and the legion ranking in RankLegionInfo, then
 * raises handler with head, result and error text. Paged rankings replace the stored list on page
 * 0 and append on later pages, with the page taken from a static page field of the matching view.
 */
using System;
using com.nucleus.fake;
using UnityEngine;
public class DparserRank : DataParser
{

    private static DparserRank instance;

    private DparserRank()
    {


    }

    /// <summary>
    /// Creates the parser on first use and hands out the same object afterwards.
    /// </summary>
    public static DparserRank getInstance()
    {
        if (instance == null)
        {
            return instance = new DparserRank();
        }
        return instance;
    }

    public delegate void DParserHandler(int h, int r, System.Object obj);

    public event DParserHandler handler;

    public override void doDataParser(int cmdType, int h, int r, String msg)
    {

        Debug.Log("           解析       DparserRank     ");

        switch (h)
        {
            case 46304:
                parserWeiWang(h, r, msg);
                break;
            case 46305:
                parserDengJi(h, r, msg);
                break;

            case 46302:
                parserLegion(h, r, msg);
                break;
            default:
                Debug.LogWarning("DparserRank 无法解析 请添加此命令的解析方法 head:" + h);

                break;
        }

    }

    private void parserDengJi(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var item = CaltenoJson.ToObject<RankWeiWangInfo>(msg);
            // Level and prestige replies share RankWeiWangInfo and its prestigerank list, so
            // loading page 0 of one replaces whatever the other had stored.
            if (DengJi.page > 0)
            {
                // prestigerankAdded is set to just this page's rows, while prestigerank gains them
                // on top of the earlier pages; after pages 0 and 1 of 10 rows each they hold 10
                // and 20 rows.
                RankWeiWangInfo.getInstance().m.prestigerankAdded = item.m.prestigerank;
				RankWeiWangInfo.getInstance().m.prestigerank.AddRange(item.m.prestigerank);
            }
            else
            {
                RankWeiWangInfo.setInstance(item);
            }
            
            Debug.Log(RankWeiWangInfo.getInstance().tolog());
        }

        else
        {
            // Errors are not read from the body; subscribers receive only this fixed text.
            errorMsg = "failed " + h;
        }

        if (handler != null)
        {
            handler(h, r, errorMsg);
        }
        else
        {
            Debug.Log(" ERROR:DparserRank parserWeiWang   handler NULL");
        }
    }

    private void parserWeiWang(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var item = CaltenoJson.ToObject<RankWeiWangInfo>(msg);

            if (WeiWang.page > 0)
            {
                RankWeiWangInfo.getInstance().m.prestigerankAdded = item.m.prestigerank;
				RankWeiWangInfo.getInstance().m.prestigerank.AddRange(item.m.prestigerank);
            }
            else
            {
                RankWeiWangInfo.setInstance(item);
            }
            
            Debug.Log(RankWeiWangInfo.getInstance().tolog());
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
            Debug.Log(" ERROR:DparserRank parserWeiWang   handler NULL");
        }
    }

    private void parserLegion(int h, int r, String msg)
    {
        String errorMsg = null;
        if (r == 0)
        {
            var item = CaltenoJson.ToObject<RankLegionInfo>(msg);
            // The legion ranking has no paging; each reply replaces the stored one.
            RankLegionInfo.setInstance(item);

            Debug.Log(RankLegionInfo.getInstance().tolog());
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
            Debug.Log(" ERROR:DparserRank RankLegionInfo   handler NULL");
        }
    }
}
