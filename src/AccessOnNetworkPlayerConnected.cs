/*
 * Raises the event when a player connects; with usingFsm set, at least one of fsmStates must be
 * active.
 */
using UnityEngine;
using ACCESS.FSM;
using ACCESS.Attributes;

[Group("Network")]
public class AccessOnNetworkPlayerConnected : AccessEventHandler {

	void OnPlayerConnected(NetworkPlayer player) { 
		if(usingFsm) {
			if(!FSMCore.IsAnyStateActive(fsmStates)) {
				return;
			}
		}
		OnEvent();
	}
}
