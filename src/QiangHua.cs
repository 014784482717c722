using System;
using System.Collections.Generic;
using UnityEngine;

public class QiangHua : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector to an object that carries a CtrlReforceList component,
    /// because toFilterGood looks that component up on every tab click.
    /// </summary>
    public GameObject objReforceList;
	private static int j;
	
	private static Dictionary<string,int> fo;
	/// <summary>
	/// Equipment type last sent to the list: 0 for the first tab, otherwise the value getEquTypeBy
	/// returns for the clicked tab index.
	/// </summary>
	public static int goodFilterType= 1;
	private GameObject obj_1;
	private static int i=2;
	
    // Start is called before the first frame update
    void Start()
    {
		// Titles are written once at start, so labels created later keep whatever text they had.
		setTitleLabel();
    }
	
	private void setTitleLabel(){
		 // Called without includeInactive, so only labels that are active at that moment get a
		 // title.
		 UILabel[] labs = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel lab in labs)
        {			
			setTitleLabel(lab);
        }
	}
	
	/// <summary>
	/// Labels are matched by exact GameObject name, and any other name keeps its current text. The
	/// "[ffffff]" prefix is an NGUI color tag that renders the title in white.
	/// </summary>
	private void setTitleLabel(UILabel label){
		string colorWhite="[ffffff]";
		switch (label.gameObject.name)
        {
		  case "Label_QiangHua1":
                label.text = colorWhite +"全部";
                break;
			case "Label_QiangHua2":
                label.text = colorWhite + "兵器";
                break;
			case "Label_QiangHua3":
                label.text = colorWhite + "防具";
                break;
			case "Label_QiangHua4":
                label.text = colorWhite + "战马";
                break;
			case "Label_QiangHua5":
                label.text = colorWhite + "战靴";
                break;
			case "Label_QiangHua6":
                label.text = colorWhite + "戒指";
                break;	
			case "Label_QiangHua7":
                label.text = colorWhite + "头盔";
                break;	
			case "Label_QiangHua8":
                label.text = colorWhite + "挂件";
                break;				
        }
	}

    /// <summary>
    /// Each WP_nOnClick handler passes the zero-based tab index n-1 to toFilterGood.
    /// </summary>
    void WP_1OnClick()
    {
        if (i == 0)
        {
            i = 1;
        }
		toFilterGood(0);
    }

    void WP_2OnClick()
    {
        if (i == 0)
        {
            i = 2;
        }
		toFilterGood(1);
    }

    void WP_3OnClick()
    {
        if (i == 0)
        {
            i = 3;
        }
		toFilterGood(2);
    }

    void WP_4OnClick()
    {
        if (i == 0)
        {
            i = 4;
        }
		toFilterGood(3);
    }

    void WP_5OnClick()
    {
        if (i == 0)
        {
            i = 5;
        }
		toFilterGood(4);
    }

    void WP_6OnClick()
    {
        if (i == 0)
        {
            i = 6;
        }
		toFilterGood(5);
    }

    void WP_7OnClick()
    {
        if (i == 0)
        {
            i = 7;
        }
		toFilterGood(6);
    }
	   void WP_8OnClick()
    {
        if (i == 0)
        {
            i = 8;
        }
		toFilterGood(7);
    }
	
	/// <summary>
	/// Only buttons whose name starts with "Button" are touched, and the rest of the name must
	/// parse as an integer or Int32.Parse throws.
	/// </summary>
	private void updateBtnBackground(int clickbtnid) {
        string _name = "Button";
        UIButton[] btns = GetComponentsInChildren<UIButton>();
        foreach (UIButton _btn in btns)
        {
            if (_btn.name.StartsWith(_name))
            {
                string numStr = _btn.name.Substring(_name.Length);
                int _num = Int32.Parse(numStr);
                UISprite btnSp= _btn.GetComponentInChildren<UISprite>();
                // Button numbers are one-based, so clicking WP_3 passes 2 and Button3 gets the
                // highlighted sprite while every other numbered button is reset.
                if (_num == clickbtnid+1)
                {
                    btnSp.spriteName = "subui_btn_tag_f";
                }
                else {
                    btnSp.spriteName = "btn";
                }
            }
        }
        btns = null;
    }
	//重新刷新列表信息  设置武器类型
    private void toFilterGood(int filterType)
    {
		//选中时高亮显示
		updateBtnBackground(filterType);
		int temp=getEquTypeBy(filterType);
	    goodFilterType = temp;
		// The static page index is reset before the refresh command, so the filtered list opens on
		// its first page.
		CtrlReforceList.currentPage=0;
        CtrlReforceList bp = objReforceList.GetComponent<CtrlReforceList>();
        bp.reforceGoodFilterCMD(goodFilterType);
    }
	//vid:1,2,3正常是对应的强化类型、并且全部是0
	//vid:4,5,6,7时，竟然是反向的，所以做了转化  4->5,5->4,6->7,7->6
	public static int getEquTypeBy(int vid) {
        //vid:1,2,3正常是对应的强化类型、并且全部是0
		if(vid==1||vid==2||vid==3)
			return vid;
		// Example: tab index 4 from WP_5 returns 5. Index 0, and any value outside 1 to 7, returns
		// 0.
		if(vid==5)
			return 4;
		if(vid==4)
			return 5;
		if(vid==7)
			return 6;
		if(vid==6)
			return 7;
		return 0;
	}
}
