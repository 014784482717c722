/*
 * Handles a click on this object by turning its name into a building id and asking the CtrlTianFu
 * on the object tagged ui_tianfu to show that building.
 */
using System;
using UnityEngine;

public class ClickTianFuItem : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnClick()
    {
        UnityEngine.Debug.Log(" ClickTianFuItem " + base.gameObject.name);
        this.doButtonClick();
    }

    private void doButtonClick()
    {
        try
        {
            // Names are expected to be a six-character prefix plus digits. A shorter name, a
            // non-numeric tail or a missing tagged object throws, and the catch below logs it.
            string s = base.gameObject.name.Substring(6);
            int num = int.Parse(s);
            GameObject gameObject = GameObject.FindGameObjectWithTag("ui_tianfu");
            CtrlTianFu component = gameObject.GetComponent<CtrlTianFu>();
            if (null != component)
            {
                component.initLabel(num);
            }
            else
            {
                UnityEngine.Debug.LogWarning(" CtrlTianFu NULL,  in class ClickTianFuItem");
            }
            s = null;
            num = 0;
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogWarning(ex.Message + " " + ex.StackTrace);
        }
    }
}
