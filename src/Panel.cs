/*
 * Holds one UILabel field for assignment in the Unity inspector.
 */
using UnityEngine;

public class Panel : MonoBehaviour {

    public UILabel A;
}
