/*
 * Receives two messages: one forwards a purchase-result signal to CSPlayerValue, the other turns
 * on the GZPayControl debug overlay with empty text.
 */
using UnityEngine;



public class IOSPayTrigger : MonoBehaviour {
	#region Define
    public static bool debug = false;
    #endregion
	
	#region 0MonoBehaivor
	//消息回传
	void payTrigger()
	{
		CSPlayerValue.setTrigger();
	}
	
	void payDebugMode()
	{
        IOSPayTrigger.debug = true;
        GZPayControl.tips = string.Empty;
	}
	#endregion
}
