/*
 * Master Audio contract for objects that receive named custom events with an origin position,
 * register and unregister themselves, and list their event groups.
 */
using System.Collections.Generic;

namespace DarkTonic.MasterAudio {
	public interface ICustomEventReceiver {
		void CheckForIllegalCustomEvents();

		void ReceiveEvent(string customEventName, UnityEngine.Vector3 originPoint);

		bool SubscribesToEvent(string customEventName);

		void RegisterReceiver();
		void UnregisterReceiver();

		IList<AudioEventGroup> GetAllEvents();
	}
}
