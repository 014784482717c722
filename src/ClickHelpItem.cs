/*
 * Handles a click on a help list row: reads the row index from its parent's name after "help" and
 * passes it to CtrlHelp.clickUpdate on UI_Help.
 */
using UnityEngine;

public class ClickHelpItem : MonoBehaviour {

	void OnClick()
	{
		int index = int.Parse(transform.parent.gameObject.name.Substring("help".Length));
		Debug.Log(transform.parent.gameObject.name+"                index:"+index);
		GameObject uimg = GameObject.Find("UI_Help");

		CtrlHelp crontrl = uimg.GetComponent<CtrlHelp>();
		crontrl.clickUpdate(index);
	}
}
