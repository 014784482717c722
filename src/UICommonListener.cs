/// <summary>
/// Dialog callbacks: confirm with a flag and payload, or cancel.
/// </summary>
public interface UICommonListener
{
	void doConfirm (int flag, object obj);
	
	void doCancel ();
}
