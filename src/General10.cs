/*
 * Runs four tab buttons, Button_1 to Button_4, each opening a view prefab under parent. The first
 * view is created once in Start and afterwards only hidden or shown. The other three are
 * instantiated on each switch and destroyed when another tab is chosen. A click handler acts only
 * when its b_ flag is true; it then turns its own flag off and the others on. ins lets other code
 * request a tab through the static m, which Update applies and resets to 0.
 */
using UnityEngine;

public class General10 : MonoBehaviour
{

	public GameObject parent;
	public GameObject Train;
	public GameObject Recruit;
	public GameObject Equip;
	public GameObject Zhenfa;

	public UIButton Button_Train;
	public UIButton Button_Recruit;
	public UIButton Button_Equip;
	public UIButton Button_Zhenfa;

	/// <summary>
	/// true means clicking that tab is allowed. b_1 starts false because tab one is open after
	/// Start.
	/// </summary>
	private bool b_1;
	private bool b_2 = true;
	private bool b_3 = true;
	private bool b_4 = true;
	private GameObject obj_1;
	private GameObject obj_2;
	private GameObject obj_3;
	private GameObject obj_4;

	/// <summary>
	/// Pending tab request, 0 for none. It is static, so ins on any instance reaches every
	/// instance's Update.
	/// </summary>
	private static int m = 0;

	// Use this for initialization
	void Start ()
	{
		// The _f sprite marks the selected button; the others get _n when another tab is chosen.
		GameObject.Find ("Button_1").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
		obj_1 = NGUITools.AddChild (parent, Train);
		// Every opened view is placed at world z -0.5.
		obj_1.transform.position = new Vector3 (0, 0, -0.5f);
	}

	public void ins (int i)
	{
		m = i;
	}

	// Update is called once per frame
	void Update ()
	{
		// These build or show a view without clearing the other tab flags or destroying other views.
		if (m == 1) {
			GameObject.Find ("Button_1").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			// Recreates view one only if it no longer exists; otherwise the existing object is
			// reused.
			if (obj_1 == null) {
				obj_1 = NGUITools.AddChild (parent, Train);
			}
			obj_1.SetActive (true);
			obj_1.transform.position = new Vector3 (0, 0, -0.5f);
			m = 0;
		} else if (m == 2) {
			GameObject.Find ("Button_2").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			obj_2 = NGUITools.AddChild (parent, Recruit);
			obj_2.transform.position = new Vector3 (0, 0, -0.5f);
			b_2 = false;
			m = 0;
		} else if (m == 3) {
			GameObject.Find ("Button_3").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			obj_3 = NGUITools.AddChild (parent, Equip);
			obj_3.transform.position = new Vector3 (0, 0, -0.5f);
			b_3 = false;
			m = 0;
		} else if (m == 4) {
			GameObject.Find ("Button_4").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			obj_4 = NGUITools.AddChild (parent, Zhenfa);
			obj_4.transform.position = new Vector3 (0, 0, -0.5f);
			b_4 = false;
			m = 0;
		}
	}

	/// <summary>
	/// Unlike the other handlers, it also disables the parent's UIStretch. It then shows the kept
	/// first view and destroys any of the other three that exist.
	/// </summary>
	void OneOnClicked ()
	{
		if (b_1) {
			parent.GetComponent<UIStretch> ().enabled = false;
			GameObject.Find ("Button_1").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			GameObject.Find ("Button_2").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_3").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_4").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			obj_1.SetActive (true);
			b_1 = !b_1;
			b_2 = true;
			b_3 = true;
			b_4 = true;

			if (obj_2 != null) {
				Destroy (obj_2);
			}
			if (obj_3 != null) {
				Destroy (obj_3);
			}
			if (obj_4 != null) {
				Destroy (obj_4);
			}
		}
	}

	void TwoOnClicked ()
	{
		if (b_2) {
			GameObject.Find ("Button_2").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			GameObject.Find ("Button_1").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_3").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_4").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			// A new instance is created on each switch to this tab and destroyed when tab one,
			// three or four is chosen.
			obj_2 = NGUITools.AddChild (parent, Recruit);
			obj_2.transform.position = new Vector3 (0, 0, -0.5f);
			b_2 = !b_2;
			b_1 = true;
			b_3 = true;
			b_4 = true;
			// obj_1 is only hidden, so its object and state persist across tab changes.
			obj_1.SetActive (false);
			if (obj_3 != null) {
				Destroy (obj_3);
			}
			if (obj_4 != null) {
				Destroy (obj_4);
			}
		}
	}

	void ThreeOnClicked ()
	{
		if (b_3) {
			GameObject.Find ("Button_3").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			GameObject.Find ("Button_2").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_1").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_4").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			// Same pattern as TwoOnClicked, using the Equip prefab.
			obj_3 = NGUITools.AddChild (parent, Equip);
			obj_3.transform.position = new Vector3 (0, 0, -0.5f);
			b_3 = !b_3;
			b_2 = true;
			b_1 = true;
			b_4 = true;
			obj_1.SetActive (false);
			if (obj_2 != null) {
				Destroy (obj_2);
			}
			if (obj_4 != null) {
				Destroy (obj_4);
			}
		}
	}

	void FourOnClicked ()
	{
		if (b_4) {
			GameObject.Find ("Button_4").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_f";
			GameObject.Find ("Button_2").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_1").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			GameObject.Find ("Button_3").GetComponentInChildren<UISprite> ().spriteName = "subui_btn_tag_n";
			// Same pattern, using the Zhenfa prefab.
			obj_4 = NGUITools.AddChild (parent, Zhenfa);
			obj_4.transform.position = new Vector3 (0, 0, -0.5f);
			b_4 = !b_4;
			b_2 = true;
			b_1 = true;
			b_3 = true;
			obj_1.SetActive (false);
			if (obj_2 != null) {
				Destroy (obj_2);
			}
			if (obj_3 != null) {
				Destroy (obj_3);
			}
		}
	}
}
