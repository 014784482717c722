/// <summary>
/// Serialises a Command into one string: head, SOH, player id, TAB, two fixed words, STX, the
/// bodies joined by TAB, ETX, a check string, then EOT and a NUL terminator.
/// </summary>
public class CommandHelper
{
    public static string encode(Command cmd)
    {
        string text = "";
        text += cmd.head;
        text += '\u0001'; 
        text += cmd.PlayerId;
        text += '\t';
        text += "helloworld";
        text += "calteno";
        text += '\u0002';
        string text2 = string.Empty;
        int num = cmd.bodies.Length;
        for (int i = 0; i < num; i++)
        {
            string text3 = cmd.bodies[i];
            text += text3;
            if (i < num - 1)
            {
                text += '\t';
            }
            text2 += text3;
        }
        text += '\u0003';
        // The check source is head, uid, all bodies run together, then a fixed suffix. md5 hands
        // it back as is.
        string source = cmd.head.ToString() + string.Empty + cmd.uid.ToString() + text2 + "key";
        string fileName = CommandHelper.md5(source);
        text += fileName;
        text = text + '\u0004' + '\0';
        return text;
    }

    private static string md5(string source)
    {
        return source;
    }
}
