/*
 * Drives the formation panel: a two-column list of formations, a detail panel for the selected
 * one, and a nine-slot grid for the current formation. Button handlers subscribe cmdCallBack to
 * the DParserGeneral handler and call a CMDGeneral command. The callback unsubscribes itself and
 * records the answer in the static rfalg, with reason on failure, and Update later consumes that
 * flag to refresh labels, sprites and tips. The selected formation id lives in
 * ClickZhenFaItem.clickZhenFaItemid, and all data is read from the General_zf shared instance,
 * which must be loaded before the panel draws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// 
/// 阵法UI
/// 

public class ZhenFa:MonoBehaviour{
    public GameObject objItemZF ;
    public GameObject objContainer;
    public GameObject objFormationDetail;
    public GameObject objDianjianUI;
    //通信flag
    private const int F_CLICK_FORMATION = 42106;
    private const int F_SET_DEF = 42104;
    private const int F_DOWN_ALL = 42107;
    /// <summary>
    /// Static, so it is shared by every ZhenFa instance: -1 means nothing pending, one of the F_
    /// codes means that reply arrived, and 1 means a failure whose text is in reason.
    /// </summary>
    private static int rfalg = -1;
    private static string  reason = string.Empty;

    void Start()
    {
        setTitleLabel();
    }

    /// <summary>
    /// Does nothing until a formation is selected (id above zero); cmdCallBack removes the
    /// subscription again on the first reply.
    /// </summary>
    private void clickBtnSetDefault() {
        Debug.Log("    clickBtnSetDefault   "  );
        if (ClickZhenFaItem.clickZhenFaItemid > 0) {
            DParserGeneral.getInstance().handler += cmdCallBack;
            CMDGeneral.cmdSetDefaultFormation(ClickZhenFaItem.clickZhenFaItemid);//设置默认阵法
        }
    }

    /// <summary>
    /// Same pattern as clickBtnSetDefault, asking for every hero to leave the selected formation.
    /// </summary>
    private void clickBtnDownAll() {
        Debug.Log("    clickBtnDownAll   " );
        if (ClickZhenFaItem.clickZhenFaItemid > 0) {
            DParserGeneral.getInstance().handler += cmdCallBack;
            CMDGeneral.cmdDownFromFormation(ClickZhenFaItem.clickZhenFaItemid);//阵中所有英雄下阵
        }
    }
    /// <summary>
    /// Unlike the two buttons, this sends the request for any id, including zero or negative ones.
    /// </summary>
    public void cmdClickZhenFaItem(int clickZFid) {
        DParserGeneral.getInstance().handler += cmdCallBack;
        CMDGeneral.cmdClickFormation(clickZFid);
    }

    private void cmdCallBack(int h, int r,object obj) {
        Debug.Log("    cmdCallBack   " + h +"   r:"+r);
        // Unsubscribing first limits each subscription to a single reply.
        DParserGeneral.getInstance().handler -= cmdCallBack;
        if (h == F_CLICK_FORMATION) {
            rfalg = F_CLICK_FORMATION;
        }
        if (h == F_SET_DEF) {
            // The local copy of the current formation is marked default as soon as the set-default
            // reply arrives.
            General_zf.getInstance().m.formation.defaultformation = true;
            rfalg = F_SET_DEF;
        }
        if (h == F_DOWN_ALL) {
            rfalg = F_DOWN_ALL;
        }
        // Checked last, so a failure code overrides any flag set above; obj is then cast to the
        // reason string.
        if (r == 1) {//请求失败消息返回
            rfalg = r;
            reason =  (string)obj;
        }
    }

 
    /// <summary>
    /// Runs every frame but acts only on a pending rfalg, resetting it to -1 before refreshing so
    /// each reply is handled once.
    /// </summary>
    private void Update()
    {
        // After a click or full-withdraw reply, the grid and the detail panel of the selected
        // formation are redrawn.
        if (rfalg == F_CLICK_FORMATION || rfalg == F_DOWN_ALL) {
            rfalg = -1;
            setFormationData();
            setRight(General_zf.getInstance().getFormationDtoByID(ClickZhenFaItem.clickZhenFaItemid));
        }
        if (rfalg == F_SET_DEF) {
            rfalg = -1;
            if(null!=MainCityControl.objCommonTips){
                UICommonTip objCommonTip = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
                objCommonTip.setTipUIVisble (string.Empty,"设置默认阵型成功!",null);
            }
            // Rebuilding the list moves the default marker to the newly defaulted formation.
            setListAdapter();
        }
        if (rfalg == F_DOWN_ALL) {
            rfalg = -1;
        }
        // Shows the stored failure reason in the common tip, if that tip object exists.
        if (rfalg == 1) {
            rfalg = -1;
            if(null!=MainCityControl.objCommonTips){
                UICommonTip objCommonTip = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
                objCommonTip.setTipUIVisble (string.Empty, string.Empty+reason,null);
            }
        }
    }

    

    /// <summary>
    /// Only active children are reached, since GetComponentsInChildren is called without
    /// includeInactive.
    /// </summary>
    private void setTitleLabel() {
        UILabel[] labels = this.GetComponentsInChildren<UILabel>();
        
        foreach (UILabel label in labels) {
            setTitleLabel(label);
        }
    }

    /// <summary>
    /// Sets fixed captions by child name; labels with other names keep their text.
    /// </summary>
    private void setTitleLabel(UILabel label){
        string pre = string.Empty;
        
        switch (label.gameObject.name) {
        case "Label_xiazhen":
            label.text = pre + "全部下阵";
            break;
        case "Label_yongzhen":
            label.text = pre + "使用此阵";
            break;
        case "Label_Z1":
            label.text = pre + "阵法名称:";
            break;
        case "Label_Z2":
            label.text = pre + "阵法等级:";
            break;
        case "Label_Z3":
            label.text = pre + "阵法说明:";
            break;
        }
    }

    public void setData() {
        // The list is built first because it may pick the initial selection, which the following
        // lookup then uses.
        setListAdapter();
        FormationDto dto = General_zf.getInstance().getFormationDtoByID(ClickZhenFaItem.clickZhenFaItemid);
        setRight(dto);
    }

    /// 
    /// 右侧面板阵法信息
    /// 
    public void setRight(FormationDto dto) {
        // Without a matching formation the panel keeps its previous content.
        if (dto == null) {
            Debug.LogWarning("   无法设置阵法信息 setRight ,dto null");
            return;
        }
        // Fills the three value labels by child name: name, level with the 级 suffix, and
        // introduction.
        UILabel[] ls = this.gameObject.GetComponentsInChildren<UILabel>();//左手边
        foreach (UILabel l in ls) {
            switch (l.gameObject.name) {
            case "Label_Var1":
                l.text =  dto.formationname;
                break;
            case "Label_Var2":
                l.text = dto.formationlevel + "级";//获取等级
                break;
            case "Label_Var3":
                l.text =  dto.formationintro;//获取说明
                break;
            }
        }

        UISprite[] spriteList = this.gameObject.GetComponentsInChildren<UISprite>();//左手边
        foreach (UISprite sprite in spriteList) {
            if (sprite.gameObject.name == "icon_zf") {
                // The sprite name comes from the id minus 8: formation 9 uses "zf_01", formation
                // 12 uses "zf_04".
                sprite.spriteName = "zf_0" + (dto.formationid - 8);
            }
        }

        //更新左侧的边框
        updateListBackground(ClickZhenFaItem.clickZhenFaItemid);
        //布阵
        setFormationData();
    }

    public void setFormationData() {
        // cdto is the current formation, with the hero ids placed in p1 to p9. fdto is the
        // formation definition with the same id, whose p fields mark a slot usable when they equal
        // 1. The grid therefore shows the current formation, not the selected list item.
        FormationDto cdto = General_zf.getInstance().m.formation;
        FormationDto fdto = General_zf.getInstance().getFormationDtoByID(cdto.formationid);
        UISprite[] spriteList = objFormationDetail.GetComponentsInChildren<UISprite>();
        foreach (UISprite sprite in spriteList) {
            // Every sprite under objFormationDetail must be named "p" followed by a number, or
            // int.Parse throws.
            int posid =int.Parse( sprite.gameObject.name.Substring("p".Length));
            string spriteName = "wj_buzhen_no";
            // Each slot case follows one rule. An unusable slot shows wj_buzhen_no. A usable slot
            // shows the placed hero's pic, or wj_buzhen_yes when it is empty or the hero id is not
            // found.
            switch (sprite.gameObject.name) {

            case "p1":
                if (fdto.p1 == 1) {

                    if (cdto.p1 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p1);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
            
            case "p2":
                if (fdto.p2 == 1) {
                    
                    if (cdto.p2 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p2);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
         
            case "p3":
                if (fdto.p3 == 1) {
                    
                    if (cdto.p3 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p3);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
            
            case "p4":
                if (fdto.p4 == 1) {
                    
                    if (cdto.p4 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p4);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
            
            case "p5":
                if (fdto.p5 == 1) {
                    
                    if (cdto.p5 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p5);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
            
            case "p6":
                if (fdto.p6 == 1) {
                    if (cdto.p6 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p6);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
           
            case "p7":
                if (fdto.p7 == 1) {
                    
                    if (cdto.p7 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p7);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
        
            case "p8":
                if (fdto.p8 == 1) {
                    
                    if (cdto.p8 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p8);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
           
            case "p9":
                if (fdto.p9 == 1) {
                    
                    if (cdto.p9 > 0) {
                        Generaldto dtoTmp = General_zf.getInstance().getGeneralDtoByID( cdto.p9);
                        if (dtoTmp != null) {
                            spriteName = dtoTmp.pic;
                        }else{
                            spriteName = "wj_buzhen_yes";
                        }
                    }else {
                        spriteName = "wj_buzhen_yes";
                    }
                }else {
                    spriteName = "wj_buzhen_no";
                }
                sprite.spriteName = spriteName;
                break;
           
            }
        }
    }

    private void  test() {
        // Loads the saved 42103 reply text, deserializes it into a General_zf, installs it as the
        // shared instance, then logs its dump.
        StringBuilder content = CaltenoFile.readTextASStringBuilder("42103");
        General_zf dO = CaltenoJson.ToObject<General_zf>(content.ToString());
        General_zf.setInstance(dO);
        Debug.Log(" 测试     " + General_zf.getInstance().tolog());
    }

    private void setListAdapter() {
        // Old items are found by the zfitem name prefix, the same prefix given to new items below.
        if(null!=objContainer){
            Transform[] allList = objContainer.GetComponentsInChildren<Transform>();
            foreach(Transform tr in allList){
                if(null!=tr&&tr.gameObject.name.StartsWith("zfitem")){
                    // Destroy takes effect at the end of the frame, so the old items still exist
                    // while the new ones are added.
                    Destroy(tr.gameObject);
                }
            }
        }
        // General_zf must hold m; a null formationdto leaves the container only cleared.
        General_zf g = General_zf.getInstance();
        List<FormationDto> formationdto =g.m.formationdto;
        if (formationdto != null) {
            //1.初始化位置
            float xBegin = -36.10011f;
            float yBegin = 24.84977f;
            float xEnd =  100.49763f;
            float yEnd = -126.3037f;
            // xEnd and yEnd are the positions of the second column and second row, so xDis is
            // 136.59774 and yDis is -151.15347. Item 3 lands at column 1, row 1, which is
            // (100.49763, -126.3037).
            float xDis = xEnd - xBegin;
            float yDis = yEnd - yBegin;
            int cnt = formationdto.Count;
            //2.逐个添加
            for (int i = 0; i < cnt; i++) {
                FormationDto dto = formationdto[i];
                // A null entry is skipped but still uses up its grid position, since row and
                // column come from i.
                if (dto != null) {
                    int col = i % 2;
                    int row = i / 2;
                    // Each item is a copy of objItemZF, activated after it is parented to the
                    // container.
                    GameObject obj = Instantiate (objItemZF) as GameObject;
                    obj.transform.parent = objContainer.transform;
                    obj.SetActive(true);
                    obj.transform.localPosition = new Vector3(xBegin + col * xDis, yBegin + row * yDis, 0);
                    obj.transform.localScale = new Vector3(1,1f,1f);
                    // The id in this name is what updateListBackground parses back to find the
                    // selected item.
                    obj.name = "zfitem" + dto.formationid;
                    setItem(obj, dto);
                    // This applies only when nothing is selected yet: the current formation
                    // becomes the selection if it is flagged as default.
                    if (ClickZhenFaItem.clickZhenFaItemid < 0) {
                        if (dto.formationid == g.m.formation.formationid && g.m.formation.defaultformation) {//将阵法初始化，有默认阵型
                            ClickZhenFaItem.clickZhenFaItemid = dto.formationid;
                        }
                    }
                }
            }
        }
    }

    private void setItem(GameObject obj, FormationDto dto) {
        if (null != obj && dto != null) {
            UILabel[] ls = obj.GetComponentsInChildren<UILabel>();
            // Only the name and level labels of the item are filled; other labels keep the prefab
            // text.
            foreach (UILabel l in ls) {
                switch (l.gameObject.name) {
                case "Label_Name":
                    l.text = dto.formationname;
                    break;
                case "Label_Lv":
                    l.text = dto.formationlevel + "级";
                    break;
                }


            }

            UISprite[] spriteList = obj.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in spriteList) {
                if (sprite.gameObject.name == "icon_zf") {
                    sprite.spriteName = "zf_0" + (dto.formationid - 8);
                } else if (sprite.gameObject.name == "icon_def") {
                    // The default marker gets full alpha only on the current formation when it is
                    // the default, and alpha 0 everywhere else.
                    if (dto.formationid == General_zf.getInstance().m.formation.formationid && General_zf.getInstance().m.formation.defaultformation) {
                        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1);
                    } else {
                        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
                    }
                }
            }

        }

    }

    private void updateListBackground (int forcedID) {
        if (null != objContainer) {
            UISprite[] allList = objContainer.GetComponentsInChildren<UISprite>();
            foreach (UISprite s in allList) {
                if (null != s && s.gameObject.name == "background") {
                    // Each background's parent must be named zfitem followed by the formation id.
                    string str = s.transform.parent.gameObject.name.Substring("zfitem".Length);
                    int id = int.Parse(str);
                    // Zeroing the blue channel tints the selected item's background; all others
                    // get blue 1.
                    if (id == forcedID) {
                        s.color = new Color (s.color.r, s.color.g, 0, s.color.a);
                    } else {
                        s.color = new Color (s.color.r, s.color.g, 1, s.color.a);
                    }

                }
            }
        }
    }
}
