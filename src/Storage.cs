using System;

/// <summary>
/// One storage slot or item as sent by the server. id is the slot position, not the item id, which
/// is goodsid.
/// </summary>
public class Storage
{
    ///<summary>
    ///
    /// 绑定状态:0 未绑定;1 已绑定
    ///
    /// </summary>
	public int bindstatus;
    ///<summary>
    ///
    /// 碎片数量
    ///
    /// </summary>
	public int chip;
    ///<summary>
    ///
    /// 是否可以洗练:0 不能;1 可以
    ///
    /// </summary>
	public int degradeable;
    ///<summary>
    ///
    /// 洗练花费铜钱
    ///
    /// </summary>
	public int degradecoppercost;
    ///<summary>
    ///
    /// 装备级别
    ///
    /// </summary>
	public int equiplevel;
    ///<summary>
    ///
    /// 材料的星级
    ///
    /// </summary>
	public int equiplv;
    ///<summary>
    ///
    /// 装备类型
    ///
    /// </summary>
	public int equiptype;
    ///<summary>
    ///
    /// 装备的碎片数量
    ///
    /// </summary>
	public int fnum;
    ///<summary>
    ///
    /// 是否已经转正:0 未转正;1 已转正
    ///
    /// </summary>
	public int formal;
	///<summary>
    ///
	/// 物品ID
	///
	/// </summary>
	public int goodsid;
	///<summary>
    ///
	/// 物品数量
	///
	/// </summary>
	public int goodsnum;
	///<summary>
    ///
	/// 生命
	///
	/// </summary>
	public int hp;
	// Summary:
	//     位置索引
	public int id;
	// Summary:
    //     攻击力
	public string attribute;

    //英雄宝石信息
	public int[] gemdto;
    //英雄宝石孔位
	public int[] hole;
    //是否开孔
	public bool isopenhole;

    public String holeInfo;

	// Summary:
	//     级别
	public int lv;
    public string equipstagename = string.Empty;

	public int maxnum;
	
	public string intro = string.Empty;

	
	public string name = string.Empty;
	public string pic = string.Empty;
	// Summary:
    //     品质
	public int quality;
    ///<summary>
    ///
    /// 剩余时间
    ///
    /// </summary>
	public int remaintime;
	// Summary:
	//     类型
	public int type;
	// Summary:
	//     是否可以使用
	public int usable;
    ///<summary>
    ///
    /// 装备的加成,材料的价格
    ///
    /// </summary>
	public int value;

    public Storage()
	{
	}

    /// <summary>
    /// Stage name followed by level and the star suffix. Stage "A" at level 3 gives "A3星".
    /// </summary>
    public string getLevelInfo()
    {
            return equipstagename + equiplevel + "星";
    }

    public string getLevelDes()
    {

        // The count appears only when goodsnum is positive. goodsnum 3 and fnum 10 append "
        // 3/10".
        if (this.goodsnum > 0)
            return this.getLevelInfo() + "  " + goodsnum + "/" + fnum;
        else
            return getLevelInfo();


    }

    public Boolean isFull()
    {

        // True exactly when goodsnum is zero or negative.
        return goodsnum <= 0 ? true : false;
    }


    public string tolog()
    {
        return "id:" + this.id + " goodsid:" + this.goodsid + " " + this.name  + " bindstatus:" + this.bindstatus + " " + this.pic
                 + "   type:" + this.type + "   lv:" + this.equiplevel + " degradecost:" + this.degradecoppercost
                 + " goodsnum:" + goodsnum + "  degradeable:" + this.degradeable;
    }
}
