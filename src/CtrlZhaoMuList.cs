/*
 * Builds a three-column grid of recruitable generals from GeneralZhaoMuData and tints the selected
 * one. setAdapter removes the previous items, clones objItem once for each general under parent
 * and names each clone generalitem followed by the general id. setItem fills a clone and tints it
 * by comparing it with ClickZhaoMuListItem.clickedGeneralid. updateListBackground later reads the
 * id back out of that name to move the tint to a newly clicked item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CtrlZhaoMuList : MonoBehaviour
{
    public GameObject parent;
    public GameObject objItem;
    GameObject obj;

    /// <summary>
    /// Old items are found through their background sprites whose parent name starts with
    /// generalitem, and that parent is destroyed. Unity destroys it at the end of the frame, and
    /// the clones created below are not in the sprite array gathered here.
    /// </summary>
    public void setAdapter()
    {
        if (null != parent)
        {
            UISprite[] labelList = parent.GetComponentsInChildren<UISprite>();

            foreach (UISprite t in labelList)
            {
                if (null != t)
                {
                    if ((t.gameObject.name == "background")
                        && t.transform.parent.gameObject.name.StartsWith("generalitem"))
                    {
                        UnityEngine.Object.Destroy(t.transform.parent.gameObject);
                    }
                }
            }
        }
        GeneralZhaoMuData receiverList = GeneralZhaoMuData.getInstance();

        List<Generaldto> list = receiverList.m.general;

        float startX = 0;
        float startY = 0;
        float SPACING_X = 85.0f;
        float SPACING_Y = -120.0f;
        // The difference from the start point sets the step per column and per row: 85 to the
        // right and 120 down.
        float offSetX = SPACING_X - startX;
        float offSetY = SPACING_Y - startY;

        for (int i = 0; i < list.Count; ++i)
        {
            Generaldto dto = list[i];
            if (dto != null)
            {
                // Three items per row: for i = 4, col = 1 and row = 1, which places the item at
                // (85, -120). A null entry is skipped but still takes up its grid cell.
                int col = i % 3;
                int row = i / 3;

                GameObject obj = UnityEngine.Object.Instantiate(objItem) as GameObject;
                obj.transform.parent = parent.transform;

                obj.SetActive(true);

                obj.transform.localPosition = new Vector3(startX + col * offSetX, startY + row * offSetY, 0);
                obj.transform.localScale = new Vector3(1, 1, 1);
                // updateListBackground parses this name back into an id, so the prefix must stay
                // the same in both places.
                obj.name = "generalitem" + dto.generalid;

                setItem(obj, dto);

            }

        }


    }

    private void setItem(GameObject obj, Generaldto dto)
    {
        if ((null != obj) && (dto != null))
        {
            UISprite[] list = obj.GetComponentsInChildren<UISprite>();

            foreach (UISprite t in list)
            {
                if (t.gameObject.name == "icon_general")
                {
                    t.spriteName = dto.pic;
                }
                else if (t.gameObject.name == "background")
                {
                    // The selected item gets a blue channel of 0 and all others get 1; red, green
                    // and alpha are kept.
                    if (ClickZhaoMuListItem.clickedGeneralid == dto.generalid)
                    {
                        t.color = new Color(t.color.r, t.color.g, 0, t.color.a);
                    }
                    else
                    {
                        t.color = new Color(t.color.r, t.color.g, 1, t.color.a);
                    }
                }
            }

            UILabel[] labels = obj.GetComponentsInChildren<UILabel>();

            foreach (UILabel t in labels)
            {
                if (t.name == "Label_Name")
                {
                    t.text = dto.generalname;
                }
                else if (t.name == "Label_YinBi")
                {
                    t.text = dto.coppercost +"银币";
                }
            }

        }
    }

    public void updateListBackground(int clickID)
    {
        if (parent != null)
        {

            UISprite[] labelList = parent.GetComponentsInChildren<UISprite>();

            foreach (UISprite t in labelList)
            {
                if (t.gameObject.name == "background")
                {
                    // The id is the part of the parent name after the generalitem prefix. A name
                    // that is too short or not numeric throws, and the exception is only logged,
                    // so that sprite's color stays as it was.
                    try
                    {

                        string num = t.gameObject.transform.parent.name.Substring("generalitem".Length);
                        int paraInt = int.Parse(num);

                        if (paraInt == clickID)
                        {
                            t.color = new Color(t.color.r, t.color.g, 0, t.color.a);
                        }
                        else
                        {
                            t.color = new Color(t.color.r, t.color.g, 1, t.color.a);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Log("  ERROR " + e.StackTrace);
                    }
                }


            }
        }
    }


}
