/*
 * Turns a click on a task row into a click-task request, taking the id from the parent object's
 * name and routing it by Mission.itemid.
 */
using UnityEngine;

public class ClickTaskListItem : MonoBehaviour
{

    public ClickTaskListItem()
    {
    }
    void OnClick()
    {
        Debug.Log("------ " + gameObject + "            parent:" + gameObject.transform.parent.gameObject.name);

        if (Mission.itemid == 0)
        {
            // A parent named "taskitem57" gives "57" and taskid 57. A shorter name makes Substring
            // throw, and a non-numeric suffix makes int.Parse throw. Mission.itemid values other
            // than 0 and 1 do nothing.
            string objname = gameObject.transform.parent.gameObject.name.Substring("taskitem".Length);

            int taskid = int.Parse(objname);

            Debug.Log("           taskid:" + taskid);
            CtrlZhuXian.cmdClickTask(taskid);
        }
        else if (Mission.itemid == 1)
        {

            string objname = gameObject.transform.parent.gameObject.name.Substring("taskitem".Length);

            int taskid = int.Parse(objname);

            Debug.Log("           taskid:" + taskid);

            CtrlMeiRi.cmdClickTask(taskid);
        }
    }

}
