/// <summary>
/// Receives the user name after the SDK reports a successful login.
/// </summary>
public interface SelmelinLoginOKListener{
		void selmelinBaseSdkLoginSuccessed(string name);
}
