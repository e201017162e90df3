/*
 * Publisher callbacks that return an empty Fyber user id.
 */
namespace TapjoyUnity
{
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
	{
		#region Get User ID for Publisher
		public override string GetFyberUserId()
		{
			return string.Empty;
		}
		#endregion
	}
}
