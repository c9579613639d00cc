// Stand-in for the Noah ad / offerwall SDK (namespace NoahUnity). Calls are recorded in SdkPump.calls;
// answers go on a later frame to every live NoahHandlerInterface component as {"result":code}.
// pendingRewards holds the rewards waiting on the ad server (empty unless a test fills it).
using System.Collections.Generic;
using UnityEngine;

namespace NoahUnity
{
	public interface NoahHandlerInterface
	{
		void OnConnect(string arg);
		void OnBannerView(string arg);
		void OnRewardView(string arg);
		void OnOffer(string arg);
	}

	public class Noah
	{
		public enum ResultState { RETRY_LATER, NG, OK, CANCEL, DONE, SHOW, NO_POINT, LESS_POINT }
		public enum BannerEffect { ANIMATION }
		public enum BannerSize { SIZE_320x50 }
		public enum Orientation { PORTRAIT }

		public static List<string> pendingRewards = new List<string>();
		static Noah _instance;
		public static Noah Instance { get { return _instance ?? (_instance = new Noah()); } }

		// result codes are the ResultState values
		public static ResultState ConvertResultState(int code)
		{
			return (ResultState)code;
		}

		static void Answer(System.Action<NoahHandlerInterface, string> callback, ResultState state)
		{
			string arg = "{\"result\":" + (int)state + "}";
			SdkPump.Later(() => {
				foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour))) {
					NoahHandlerInterface h = o as NoahHandlerInterface;
					if (h != null) callback(h, arg);
				}
			});
		}

		public void SetDebugMode(bool on) { SdkPump.Call("Noah.SetDebugMode", on); }
		public void Suspend() { SdkPump.Call("Noah.Suspend"); }
		public void Resume() { SdkPump.Call("Noah.Resume"); }
		public void Close() { SdkPump.Call("Noah.Close"); }
		public void SetBannerEffect(BannerEffect effect) { SdkPump.Call("Noah.SetBannerEffect", effect); }
		public int GetRewardNum() { return pendingRewards.Count; }
		public Vector2 GetRewardSize() { return new Vector2(300f, 250f); }
		public Vector2 GetBannerSize(BannerSize size) { return new Vector2(320f, 50f); }

		public void Connect(string consumerKey, string secretKey, string actionId)
		{
			SdkPump.Call("Noah.Connect", actionId);
			Answer((h, a) => h.OnConnect(a), ResultState.OK);
		}

		public void ShowRewardView(float x, float y)
		{
			SdkPump.Call("Noah.ShowRewardView", string.Join(",", pendingRewards));
			pendingRewards.Clear();
			Answer((h, a) => h.OnRewardView(a), ResultState.OK);
		}

		public void ShowBannerView(BannerSize size, float x, float y)
		{
			SdkPump.Call("Noah.ShowBannerView", size, x, y);
			Answer((h, a) => h.OnBannerView(a), ResultState.OK);
		}

		public void CloseBanner()
		{
			SdkPump.Call("Noah.CloseBanner");
			Answer((h, a) => h.OnBannerView(a), ResultState.DONE);
		}

		public void Offer(string userId, Orientation orientation)
		{
			SdkPump.Call("Noah.Offer", userId);
			Answer((h, a) => h.OnOffer(a), ResultState.DONE);
		}
	}
}
