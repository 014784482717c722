/*
 * Data holder for area action fields plus originalForce. tolog reports only five of them:
 * mianzhan, zhengfu, qiangduo, fangqi and gongji.
 */
using UnityEngine;

public class Operation  {

    public int mianzhan;
    public int zhengfu;
    public int shuchen;
    public int qiangduo;
    public int fangqi;
    public int shangdui;
    public int xinjian;
    public int qihao;
    public int zhanling;
    public int gongji;
    public int duli;
    public int jinru;
    public int liuyan;
    public int qiangShouOwner;
    public int qiangShou;
    public int qiangShouEnable;
    public string originalForce;
    public int qiangShouOthers;
    public Operation(){
	}
    public string tolog()
    {
        return "mianzhan:" + this.mianzhan + "  zhengfu:" + this.zhengfu +
                "   qiangduo:" + this.qiangduo +"  fangqi:" + this.fangqi +"  gongji:" + this.gongji;
    }
}
