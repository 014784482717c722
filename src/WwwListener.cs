/// <summary>
/// Login outcome callbacks: success with a flag, failure with flag, code, reason.
/// </summary>
public interface WWWListener
{
		void loginSucced (int flag);
	
		void loginFailed (int flag, int code, string reason);
}
