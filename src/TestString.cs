/*
 * Loads guide text through CaltenoFile at Start and parses it as XML into a dictionary keyed by
 * each element's first attribute, then logs every entry. clickTest then shows one entry at a time
 * on a UILabel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Linq;
using System.IO;
using System.Text;
using JsonFx.Json;
public class TestString : MonoBehaviour
{

    const string KEY_TAG = "<a";
    const string KEY_TAG_ID = "event:fight";
    const string KEY_TAG_ID_END = "\">";
    public UILabel label;

    private bool isStart;
    private int index;
    private Dictionary<string, string> dict;

    String guideTextPath = "guide/str_guide";

    void Start()
    {
        initGuideData();
    }

    void Update()
    {
    }

    void clickTest()
    {
        // Shows the entry at index and advances it. ElementAt throws once index reaches the count,
        // and Dictionary promises no enumeration order.
        label.text = dict.ElementAt(index).Key + ":" + dict.ElementAt(index).Value;
        index++;
    }

    void initGuideData()
    {
        StringBuilder sb = CaltenoFile.readTextASStringBuilder(guideTextPath);
        parserGuideData(sb.ToString());
    }

    void parserGuideData(string data)
    {
        TextReader reader = new StringReader(data);
        XElement root = XElement.Load(reader);
        // Descendants includes nested elements too, and a parent element's Value joins the text of
        // all its children.
        IEnumerable<XElement> elements = from el in root.Descendants() select el;
        dict = new Dictionary<string, string>();
        foreach (XElement el in elements)
        {
            // Each element needs an attribute, or FirstAttribute is null; a repeated attribute
            // value makes Add throw ArgumentException.
            dict.Add(el.FirstAttribute.Value, el.Value);
        }
        foreach (KeyValuePair<string, string> pair in dict)
        {
            Debug.Log(pair.Key + ":" + pair.Value);
        }
    }
}
