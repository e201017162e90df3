// Stand-in for the Tapjoy SDK's callback base class: the SDK asks it for the publisher's user id.
namespace TapjoyUnity {
	public abstract class TapjoyRuntimeCallbacks {
		public abstract string GetFyberUserId();
	}
}
