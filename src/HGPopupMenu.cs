/*
 * Holds a menu object reference and a static int that Chat sets to CATEGORY_PERSON each time its
 * channel menu opens.
 */
using UnityEngine;

public class HGPopupMenu : MonoBehaviour {
	public	GameObject Menu;

    public static int a;
	
	
}
