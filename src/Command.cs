/*
 * Carries one outgoing request: a numeric head, a uid, a type and an array of string bodies. It is
 * stamped with the current player's id when built, and CommandHelper.encode turns it into wire
 * text.
 */
using System;
using System.Text;

public class Command
{
    public int uid;

    public int head;

    protected string key;

    protected string sessionKey = string.Empty;

    public String[] bodies;

    public int type;

    public String PlayerId;

    public Command(int head, int uid, string[] obj, int type)
    {
        this.head = head;
        this.uid = uid;
        this.bodies = obj;
        this.type = type;
        // The player id is read once, at construction.
        this.PlayerId = User.getUser().PlayerId;
    }

    public string ToString()
    {
        return this.toString();
    }

    public string toString()
    {
        StringBuilder sb = new StringBuilder();
        if (this.bodies != null && this.bodies.Length > 0)
        {
            for (int i = 0; i < this.bodies.Length; i++)
            {
                sb.Append(string.Concat(new object[]
                {
                    i,
                    ":",
                    this.bodies[i],
                    "  ,  "
                }));
            }
        }
        // For head 5 and bodies {"a","b"}, the parameter part reads 0:a  ,  1:b  , between the
        // fixed labels.
        return string.Concat(new object[]
        {
            "| 命令：",
            this.head,
            " , 参数： ",
            sb.ToString(),
            "   | "
        });
    }
}
