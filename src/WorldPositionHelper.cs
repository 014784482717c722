/*
 * Debug tool with an on-screen button. The button dumps the local x and y of objects named b1 to
 * bN to the log and to w.txt in the data folder, where N counts the UIDragCamera components under
 * this object.
 */
using UnityEngine;
using System.IO;
using System.Text ;

public class WorldPositionHelper : MonoBehaviour {
    // Use this for initialization
    public WorldPositionHelper()
    {
    }
    void Start()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 150, 100, 30), "print position"))
        {
            output();
        }
    }

    private void output()
    {
        StringBuilder sb = new StringBuilder();
        UIDragCamera[] items = this.gameObject.GetComponentsInChildren<UIDragCamera>();
        Debug.Log(items.Length);

        for (int j = 1; j <= items.Length; j++)
        {
            // GameObject.Find searches the whole scene by name, so N only sets how many are read;
            // a missing b object throws.
            GameObject g = GameObject.Find("b" + j);
            Vector3 pos = g.transform.localPosition;
            sb.Append(j + "\t\t" + pos.x + "\t\t" + pos.y + "\t\t" + j + "\t\t" + g.name + "\n");
        }
        items = null;

        this.writer(sb);

        Debug.Log(sb.ToString());
    }

    private void writer(StringBuilder sb)
    {
        string filePath = Application.dataPath + "/w.txt";

        // CreateText replaces any earlier dump at the same path.
        StreamWriter writer = File.CreateText(filePath);
        writer.WriteLine(sb);
        writer.Close();
        Debug.LogWarning("文件输出完毕：" + filePath);
    }
}
