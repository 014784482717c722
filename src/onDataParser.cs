/// <summary>
/// Handler taking a command type, values h and r, and a message.
/// </summary>
public interface onDataParser{
		void doDataParser(int cmdType, int h, int r, string msg);
}
