// Stand-in for the phone store's app licence (Windows Phone Store), read by config. It answers
// trial: a purchase request leaves the app unpaid. Only a test's own call (internal `bought`,
// seen by the tests) can mark it bought.
namespace PhoneStore {
	public static class Licence {
		internal static bool bought;
		public static bool IsTrial => !bought;
		public static void RequestPurchase() => UnityEngine.Engine.Outside.Add("purchase requested");
	}
}
