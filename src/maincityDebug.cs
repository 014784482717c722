/*
 * Debug component that finds a UILabel among its children at Start and logs its own GameObject
 * name on each NGUI click.
 */
using UnityEngine;

public class maincityDebug : MonoBehaviour
{
    private UILabel label;
    void Start()
    {
        label = gameObject.GetComponentInChildren<UILabel>();
    }

    void Update()
    {
        if( null != label && null != PlayerCitys.getInstance())
        {
        }
    }

    void OnClick()
    {
        Debug.Log("=========================="+this.gameObject.name);
    }
}
