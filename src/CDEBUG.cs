/// <summary>
/// Compile-time switches: debug mode is on and the FPS display is off.
/// </summary>
public class CDEBUG
{
	public const bool IS_DEBUG = true;
	public const bool IS_SHOW_FPS = false;
   
}
