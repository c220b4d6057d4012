/*
 * Forwards FSM state activations from a network client to the server. While the component is
 * enabled, each observed state is registered for change callbacks. The server's RPC handler then
 * activates the same state and raises the event.
 */
using UnityEngine;
using ACCESS.FSM;
using System;
using ACCESS.Attributes;

[Group("FSM")]
[RequireComponent(typeof(NetworkView))]
public class AccessOnFsmOverNetwork : AccessEventHandler {
	public FSMStates[] observedStates;

	internal override void AOnEnable () {
        foreach (FSMStates state in observedStates) {
            FSMCore.RegisterForStateChange(this, OnStateChange, new FSMStates[] { state });
        }
	}

	void OnStateChange(FSMStates state) {
        // Only activations on a client are sent, so the active argument is always true here.
        if (Network.isClient && FSMCore.IsActive(state))
        {
            networkView.RPC("FsmSynchro", RPCMode.Server, (int)state, FSMCore.IsActive(state));
        }
	}

    internal override void AOnDisable() {
        foreach (FSMStates state in observedStates) {
            FSMCore.UnRegisterForStateChange(this, OnStateChange, new FSMStates[] { state });
        }
    }

    [RPC]
    void FsmSynchro(int state, bool active) { 
        FSMCore.SetStateActive((FSMStates)System.Enum.ToObject(typeof(FSMStates),state), this);
        OnEvent();
    }
}
