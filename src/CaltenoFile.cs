/*
 * Loads a text resource through Resources and returns its contents in a new StringBuilder.
 */
using System.Text;
using UnityEngine;

public class CaltenoFile
{
    public static StringBuilder readTextASStringBuilder(string path)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        // Returns null when no TextAsset exists at the path, so callers must check before using
        // the result.
        if (null == textAsset) { return null; }
        StringBuilder sb = new StringBuilder();
        sb.Append(textAsset.text);
        textAsset = null;
        return sb;
    }
}
