/*
 * Drives a formation panel that puts the general picked in a list into the clicked formation slot,
 * or takes the slot's general out, and shows the slot's current general beside a new one. Each
 * button handler subscribes a callback to DParserGeneral's handler and then sends the command
 * through CMDGeneral. The callback unsubscribes itself and only records a result in the static
 * rfalg. Update reads rfalg on each frame, resets it to -1, then clears or fills the two general
 * views, rebuilds the list through ZhenFaListDianJian and refreshes the ZhenFa center view.
 * setData fills the list and both views from the stored formation.
 */
using System;
using UnityEngine;

public class CtrlZFDianJian : MonoBehaviour
{
    
    /// <summary>
    /// List object whose ZhenFaListDianJian component is rebuilt after each completed command and
    /// in setData; every use is null-checked.
    /// </summary>
    public GameObject objListDianJian;
    /// <summary>
    /// View for the general now in the clicked slot, filled through setGeneralData.
    /// </summary>
    public GameObject objGeneralOld;
    /// <summary>
    /// View for a candidate general; every call inside this class passes null, so it shows the
    /// empty state.
    /// </summary>
    public GameObject objGeneralNew;

    public static int i;
    
    
	// Use this for initialization
	void Start ()
    {
        objListDianJian.SetActive(true);
	}

    /// <summary>
    /// Flag values written to rfalg by the down and up callbacks; only their equality with rfalg is
    /// used.
    /// </summary>
    private const int F_DOWN_FORMATION=42102;
    private const int F_UP_FORMATION = 4210201;

    /// <summary>
    /// Static, so every instance shares it: -1 means nothing is pending, and 1 means a callback
    /// received r == 1, with reason holding the string it carried.
    /// </summary>
    private static int rfalg = -1;
    private static String reason=String.Empty;

    /// <summary>
    /// Finds the object tagged subPanelGeneral, follows its General20.Zhenfa reference to the
    /// ZhenFa component and asks it to reload formation data. None of these lookups is
    /// null-checked, so the tagged object and both components must exist.
    /// </summary>
    private void updateFormationCenter()
    {
        GameObject objAdapter = GameObject.FindGameObjectWithTag("subPanelGeneral");
        
        General20 cs_general = objAdapter.GetComponent<General20>();
         ZhenFa zfctrl =   cs_general.Zhenfa.GetComponent<ZhenFa>();
        
        zfctrl.setFormationData();
    }

    void Update()
    {
        // After a removal both views go empty, and the list and center view are rebuilt so the
        // emptied slot shows in each of them.
        if (rfalg == F_DOWN_FORMATION)
        {
            rfalg = -1;

            setGeneralCurrentData(null);
            setGeneralNewData(null);
            if (null != objListDianJian)
            {
                ZhenFaListDianJian zfListCtrl = objListDianJian.GetComponent<ZhenFaListDianJian>();

                zfListCtrl.setListAdapter();
            }
            updateFormationCenter();
            
        }
        // After a placement, the general picked in the list (ClickDianJianListItem.clickedID)
        // becomes the slot's current general and the new view is emptied.
        if (rfalg == F_UP_FORMATION)
        {
            rfalg = -1;

            Generaldto dto = General_zf.getInstance().getGeneralDtoByID(ClickDianJianListItem.clickedID);

            setGeneralCurrentData(dto);
            setGeneralNewData(null);

            if (null != objListDianJian)
            {
                ZhenFaListDianJian zfListCtrl = objListDianJian.GetComponent<ZhenFaListDianJian>();

                zfListCtrl.setListAdapter();
            }
            updateFormationCenter();
        }

        // A failure result is only cleared here, with no change to the UI.
        if (rfalg == 1)
        {
            rfalg = -1;
        }
    }

    /// <summary>
    /// It removes itself from the handler first, so each subscription made in clickBtnDown handles
    /// a single response. rfalg is set to the success flag and then overwritten with 1 when r is 1;
    /// obj must then be a string, because it is cast directly.
    /// </summary>
    private void cmdDownCallBack(int h, int r, object obj)
    {
        Debug.Log("    cmdDownCallBack   " + h + "   r:" + r);
        
        DParserGeneral.getInstance().handler -= cmdDownCallBack;
        rfalg = F_DOWN_FORMATION;
        if (r == 1)
        {
            rfalg = r;
            reason = (String)obj;
        }
    }

    /// <summary>
    /// Same pattern as cmdDownCallBack, for the place command.
    /// </summary>
    private void cmdUPCallBack(int h, int r, object obj)
    {
        Debug.Log("    cmdUPCallBack   " + h + "   r:" + r);
        
        DParserGeneral.getInstance().handler -= cmdUPCallBack;
        rfalg = F_UP_FORMATION;
        if (r == 1)
        {
            rfalg = r;
            reason = (String)obj;
        }
    }
    

    /// <summary>
    /// Rebuilds the list, then shows the general in the clicked slot as the current one, with an
    /// empty new view.
    /// </summary>
    public void setData()
    {
        if (null != objListDianJian)
        {
            ZhenFaListDianJian zfListCtrl = objListDianJian.GetComponent<ZhenFaListDianJian>();

            zfListCtrl.setListAdapter();
        }
            setGeneralUI();

    }

    /// <summary>
    /// The callback is subscribed before sending so that the response reaches it. The request
    /// carries the stored formation id, the slot index from ClickFormationItem and the general
    /// picked in the list.
    /// </summary>
    private void clickBtnUp()
    {
        Debug.Log("-----------------clickBtnUp");

        DParserGeneral.getInstance().handler += cmdUPCallBack;

        int formationid =  General_zf.getInstance().m.formation.formationid;
        int index = ClickFormationItem.clickedIndex;
        int generalid = ClickDianJianListItem.clickedID;

        CMDGeneral.cmdUPToFormationSingleGeneral(formationid, index, generalid);
    }

    /// <summary>
    /// Like clickBtnUp but with no general id, since removal needs only the formation and the slot.
    /// </summary>
    private void clickBtnDown()
    {
        Debug.Log("-----------------clickBtnDown");

        DParserGeneral.getInstance().handler += cmdDownCallBack;

        int formationid = General_zf.getInstance().m.formation.formationid;
        int index = ClickFormationItem.clickedIndex;
        CMDGeneral.cmdDownFromFormationSingleGeneral(formationid, index);
    }

    /// <summary>
    /// Maps a clicked slot index of 1 to 9 to the formation's p1 to p9 fields; for example,
    /// clickedIndex 3 reads dto.p3. Any other index leaves id at -1, which is still passed to
    /// getGeneralDtoByID.
    /// </summary>
    private void setGeneralUI()
    {
        FormationDto dto = General_zf.getInstance().m.formation;

        int id = -1;

        if (ClickFormationItem.clickedIndex > 0)
        {
            if (ClickFormationItem.clickedIndex == 1)
            {
                id = dto.p1;
            }
            if (ClickFormationItem.clickedIndex == 2)
            {
                id = dto.p2;
            }

            if (ClickFormationItem.clickedIndex == 3)
            {
                id = dto.p3;
            }

            if (ClickFormationItem.clickedIndex == 4)
            {
                id = dto.p4;
            }

            if (ClickFormationItem.clickedIndex == 5)
            {
                id = dto.p5;
            }

            if (ClickFormationItem.clickedIndex == 6)
            {
                id = dto.p6;
            }

            if (ClickFormationItem.clickedIndex == 7)
            {
                id = dto.p7;
            }

            if (ClickFormationItem.clickedIndex == 8)
            {
                id = dto.p8;
            }

            if (ClickFormationItem.clickedIndex == 9)
            {
                id = dto.p9;
            }

        }

        Generaldto general = General_zf.getInstance().getGeneralDtoByID(id);
            
        setGeneralData(objGeneralOld, general);
        setGeneralData(objGeneralNew, null);

    }

    public void setGeneralCurrentData(Generaldto dto)
    {
        setGeneralData(objGeneralOld, dto);
    }

    public void setGeneralNewData(Generaldto dto)
    {
        setGeneralData(objGeneralNew, dto);
    }

    /// <summary>
    /// Fills a view by the names of its children. The icon_general sprite gets the general's
    /// picture, or wj_buzhen_yes when dto is null. Caption labels get fixed text, and value labels
    /// show fields of the general, or a single space when dto is null. A null obj is ignored.
    /// </summary>
    private void setGeneralData(GameObject obj, Generaldto dto)
    {
        if (null!=obj)
        {
            UISprite[] list = obj.GetComponentsInChildren<UISprite>();

            foreach (UISprite t in list)
            {
                if (null != t)
                {
                    if (t.gameObject.name == "icon_general")
                    {
                        if (dto != null)
                        {
                            t.spriteName = dto.pic;
                        }
                        else
                        {
                            t.spriteName = "wj_buzhen_yes";
                        }
                    }
                }
            }
            UILabel[] labels = obj.GetComponentsInChildren<UILabel>();

            // NGUI color tag for white, put in front of captions and values.
            string tips = "[ffffff]";
            foreach (UILabel t in labels)
            {
                switch (t.gameObject.name)
                {
                    case "Label_BtnDown":
                        t.text = "下阵";
                        break;
                    case "Label_BtnUp":
                        t.text = "上阵";
                        break;
                    case "Label_idelTip":
                        t.text = tips + "空闲英雄:";
                        break;
                    case "Label_NewWuJiang":
                        t.text = "新英雄";
                        break;
                    case "Label_CurrentWuJiang":
                        t.text = "目前英雄";
                        break;
                    case "Label_BingLi":
                        t.text = tips + "生命:";
                        break;
                    case "Label_BingZhong":
                        t.text = tips + "兵种:";
                        break;
                    case "Label_BuDui":
                        t.text = tips + "部队:";
                        break;
                    case "Label_ShuXing":
                        t.text = tips + "属性:";
                        break;
                    case "Label_ZhanFa":
                        t.text = tips + "战力:";
                        break;

                    // From here on, each value label writes its field when a general is given and
                    // a single space otherwise.
                    case "VLabel_HeroLV":
                        if (dto != null)
                        {
                            t.text = tips + dto.generalname + "\nlv:" + dto.generallevel;
                        }
                        else
                        {
                            t.text = " ";
                        }
                        break;
                    case "VLabel_BingLi":
                        if (dto != null)
                        {
                            t.text = tips + dto.solidernum + "/" + dto.maxsolidernum;
                        }
                        else
                        {
                            t.text = " ";
                        }
                        break;
                    case "VLabel_BingZhong":
                        if (dto != null)
                        {
                            t.text = tips + dto.troopname;
                        }
                        else
                        {
                            t.text = " ";
                        }
                        break;
                    case "VLabel_BuDui":
                        if (dto != null)
                        {
                            t.text = tips + dto.troopstagename + dto.trooplevel + "星";
                        }
                        else
                        {
                            t.text = " ";
                        }
                        break;


                    case "VLabel_ShuXing":
                        if (dto != null)
                        {
                            // Three NGUI color segments, each closed by [-], show leader, forces
                            // and intelligence in separate colors.
                            t.text = tips + string.Format("[7090ff]统{0}[-][00ff00]武{1}[-][707070]智{2}[-]",
                                       dto.leader, dto.forces, dto.intelligence);
                        }
                        else
                        {
                            t.text = " ";
                        }

                        break;
                    case "VLabel_ZhanFa":

                        if (dto != null)
                        {
                            t.text = tips + dto.skillname;
                        }
                        else
                        {
                            t.text = " ";
                        }

                        break;

                }
            }


        }
    }
}
