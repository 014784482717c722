/// <summary>
/// Splits message on any character of splitter, keeping empty entries.
/// </summary>
public class FightMessage
{
    public string[] cmdMsgs { get; set; }
	
	public void parse (string message, string splitter)
	{
		cmdMsgs = message.Split(splitter.ToCharArray());
	}
}
