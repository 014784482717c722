/*
 * Adds a debug button to the screen and, when it is clicked, dumps the layout of this object's
 * labels. Each UILabel below this object becomes one tab-separated line: its parent's name without
 * the first six characters, the parent's local x and y, and the label text. The lines are written
 * to w.txt under Application.dataPath and also logged.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class BattleSecneArmyPositionHelper : MonoBehaviour {
	void OnGUI () {
		if (GUI.Button (new Rect (100, 150, 100, 30), "print position")) {
			output ();
		}
	}
	private void output () {
		StringBuilder stb = new StringBuilder ();
		UILabel[] lbs = this.gameObject.GetComponentsInChildren<UILabel> ();
		Debug.Log (lbs.Length);
		foreach (UILabel lb in lbs) {
			GameObject gp = lb.transform.parent.gameObject;
			Vector3 vs = gp.transform.localPosition;
			// Substring skips as many characters as "zzarmy" has (six), so a parent named
			// "zzarmy12" yields "12"; a parent name shorter than six characters makes Substring
			// throw ArgumentOutOfRangeException.
			stb.Append (gp.name.Substring ("zzarmy".Length) + "\t\t" + vs.x + "\t\t" + vs.y + "\t\t" + lb.text + "\n");
		}
		lbs = null;
		writer (stb);
		Debug.Log (stb.ToString ());
	}
	private void writer (StringBuilder sb) {
		String f1 = Application.dataPath + "/w.txt";
	        // File.CreateText replaces any existing w.txt, so each click keeps only the latest
	        // dump.
	        StreamWriter w = File.CreateText(f1);
	        w.WriteLine(sb);
	        w.Close();
		
		Debug.LogWarning ("文件输出完毕："+f1);
	}

}
