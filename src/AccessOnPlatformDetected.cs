/*
 * At Awake, activates the FSM state of the first settings entry that lists the running platform.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ACCESS.Attributes;
using ACCESS.FSM;

[Group("Application")]
public class AccessOnPlatformDetected : AccessEventHandler {
	[System.Serializable]
	public class PlatformSettings {
		public List<RuntimePlatform> ifPlatformDetected;
		public FSMStates platformState;
	}
	public List<PlatformSettings> settings;

	private void Awake(){
		foreach (var v in settings) {
			if(v.ifPlatformDetected.Contains(Application.platform)) {
				FSMCore.SetActive(v.platformState,this);
				// The loop stops at the first match, so later entries that list the same platform
				// are ignored.
				break;
			}
		}
	}
}
