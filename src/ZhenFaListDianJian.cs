/*
 * Shows the heroes that are not placed in the current formation as a line of portraits.
 * setListAdapter computes the free hero ids from General_zf. It then rebuilds the items under
 * parent, removing the previous ones first. Both steps read the shared General_zf instance, which
 * must already hold m.
 */
using UnityEngine;
using System.Collections.Generic;

/// 
/// 点将台英雄列表
/// 
public class ZhenFaListDianJian : MonoBehaviour {
    public GameObject parent;
    public GameObject HeroPrefabs;
    //挂机英雄显示UI
    public void setListAdapter() {
        List<int> idelGeneralIDList = filterGeneral();
        setListData(idelGeneralIDList);
    }

    private void setListData(List<int> idelGeneralIDList) {
        // Old items are recognised by an icon_general sprite whose parent name starts with hero,
        // the name given to new items below.
        if (parent != null && parent.transform.childCount > 0) {
            UISprite[] allList = parent.GetComponentsInChildren<UISprite>();
            foreach (UISprite sp in allList) {
                if (null != sp && sp.gameObject.name == "icon_general" && sp.transform.parent.gameObject.name.StartsWith("hero")) {
                    Destroy(sp.transform.parent.gameObject);
                }
            }
        }

        float xBegin = 0 ;
        float yBegin = 0;
        float xEnd = 85f;
        float yEnd = -120f;
        float xDis = xEnd - xBegin;
        float yDis = 0;
        // A null list draws nothing after clearing.
        int cnt = idelGeneralIDList != null ? idelGeneralIDList.Count : 0;
       
        for (int i = 0; i < cnt; i++) {
            int generalId = idelGeneralIDList[i];
            Generaldto dto = General_zf.getInstance().getGeneralDtoByID(generalId);
            // Ids with no matching hero are skipped but keep their spacing, since x comes from i.
            if (dto != null) {
                
                int col = i;
                int row = i / 4;
                GameObject obj = Instantiate (HeroPrefabs) as GameObject;
                obj.transform.parent = parent.transform;
                obj.SetActive(true);
                obj.transform.localPosition = new Vector3(xBegin + col * xDis, yBegin + row * yDis, 0);
                obj.transform.localScale = new Vector3(1, 1f, 1f);
                obj.name = "hero" + dto.generalid;
                //图片
                UISprite[] spriteList = obj.GetComponentsInChildren<UISprite>();
                foreach (UISprite sprite in spriteList) {
                    if (null != sprite && sprite.gameObject.name == "icon_general") {
                        sprite.spriteName = dto.pic;
                    }
                }
            }
        }
    }

    /// 
    /// 筛选出已设置阵形以外的将领
    /// 
    private List<int> filterGeneral() {
        // Returns null when there is no current formation, and an empty list when the hero list is
        // missing. Otherwise it returns every non-null hero id not found among the positive p1 to
        // p9 slot values, in hero-list order.
        FormationDto dto = General_zf.getInstance().m.formation;
        if (dto != null) {
            List<int> preGeneraIDList = new List<int>();
            List<int> result = new List<int>();
            Debug.Log("FormationDto ->" + dto.tolog());
            // Zero or negative slot values count as empty and are not collected.
            if (dto.p1 > 0) {
                preGeneraIDList.Add(dto.p1);
            }
            if (dto.p2 > 0) {
                preGeneraIDList.Add(dto.p2);
            }
            if (dto.p3 > 0) {
                preGeneraIDList.Add(dto.p3);
            }
            if (dto.p4 > 0) {
                preGeneraIDList.Add(dto.p4);
            }
            if (dto.p5 > 0) {
                preGeneraIDList.Add(dto.p5);
            }
            if (dto.p6 > 0) {
                preGeneraIDList.Add(dto.p6);
            }
            if (dto.p7 > 0) {
                preGeneraIDList.Add(dto.p7);
            }
            if (dto.p8 > 0) {
                preGeneraIDList.Add(dto.p8);
            }
            if (dto.p9 > 0) {
                preGeneraIDList.Add(dto.p9);
            }
            List<Generaldto> generalList = General_zf.getInstance().m.general;
            if (generalList != null) {
                foreach (Generaldto t in generalList) {
                    if (t != null) {
                        bool flag = preGeneraIDList.Contains(t.generalid);
                        if (!flag) {
                            result.Add(t.generalid);
                        }
                    }
                }
            }
            return result;
        }
        return null;
    }
}
