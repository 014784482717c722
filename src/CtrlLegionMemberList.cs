/*
 * Empty MonoBehaviour; it adds no behaviour to its GameObject.
 */
using UnityEngine;

public class CtrlLegionMemberList : MonoBehaviour
{


}//CtrlLegionMemberList_end
