// Stand-in for the Unity player's input: one typed line is one action of the player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class PlayerActions
{
    private readonly TextWriter output;

    // Set by `wait SECONDS`: how long the frames run on before the next action.
    public float WaitSeconds { get; private set; }

    public PlayerActions(TextWriter output)
    {
        this.output = output;
    }

    // Carries out one action; false for `quit`.
    public bool Do(string line)
    {
        WaitSeconds = 0;
        string[] parts = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return true;
        }
        string arg = parts.Length > 1 ? parts[1] : null;
        switch (parts[0])
        {
            case "click":
                GameObject target = EngineHost.FindLive(arg);
                if (target == null || !EngineHost.SendTo(target, "OnClick"))
                {
                    output.WriteLine("nothing to click: " + arg);
                }
                break;
            case "send":
                if (!SendToNewest(arg, parts.Length > 2 ? new object[] { parts[2] } : new object[0]))
                {
                    output.WriteLine("nothing has " + arg);
                }
                break;
            case "type":
                GameObject field = GameObject.Find(arg);
                if (field == null)
                {
                    output.WriteLine("nothing to type into: " + arg);
                    break;
                }
                field.GetComponent<UIInput>().text = parts.Length > 2 ? parts[2] : string.Empty;
                break;
            case "slide":
                // A drag of the slider NAME: NGUI's slider takes the value and tells its object.
                GameObject slider = EngineHost.FindLive(arg);
                if (slider == null)
                {
                    output.WriteLine("nothing to slide: " + arg);
                    break;
                }
                float value = float.Parse(parts[2], CultureInfo.InvariantCulture);
                slider.GetComponent<UISlider>().sliderValue = value;
                EngineHost.SendTo(slider, "OnSliderChange", value);
                break;
            case "key":
                EngineHost.PressKey(arg == "escape" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                break;
            case "wait":
                WaitSeconds = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown action: " + parts[0]);
                break;
        }
        return true;
    }

    // A button's message goes to the panel it sits on: the newest active object that has the method.
    private static bool SendToNewest(string method, object[] args)
    {
        List<GameObject> live = EngineHost.LiveObjects();
        for (int i = live.Count - 1; i >= 0; i--)
        {
            if (live[i].activeInHierarchy && EngineHost.SendTo(live[i], method, args))
            {
                return true;
            }
        }
        return false;
    }

    // Prints `object: text` for each label on an active object, then the scene's name.
    public void Show()
    {
        foreach (GameObject go in EngineHost.LiveObjects())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (UILabel label in go.GetComponentsInChildren<UILabel>())
            {
                if (label.gameObject == go)
                {
                    output.WriteLine(go.name + ": " + (label.text ?? string.Empty).Replace("\n", "\\n"));
                }
            }
        }
        output.WriteLine("scene: " + EngineHost.SceneName);
        output.Flush();
    }
}
