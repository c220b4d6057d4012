/*
 * Reacts to tracking changes of the TrackableBehaviour on the same object. When the target is
 * found, the matching calendar FSM state is activated and child renderers and colliders are shown.
 * When it is lost, Calendar_None is activated and they are hidden. Registration happens once in
 * Start, after which the trackable calls OnTrackableStateChanged.
 */
using UnityEngine;
using ACCESS.FSM;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour ,ITrackableEventHandler {
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;

    #endregion // PRIVATE_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS

	void Start()
	{
		// Without a TrackableBehaviour on this object nothing is registered, so neither tracking
		// handler ever runs.
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}
	#endregion // UNTIY_MONOBEHAVIOUR_METHODS
    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Detected, tracked and extended-tracked all count as found; every other status is treated
        // as lost.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS


    /// <summary>
    /// Trackable names are checked one by one against the thirteen listed names. A name outside
    /// them activates no state, but the children are still shown.
    /// </summary>
    private void OnTrackingFound() {
		// string.Compare is case-sensitive here, so a trackable named "january" matches none of
		// these checks.
		if(string.Compare(mTrackableBehaviour.TrackableName,"January") == 0) { 
			FSMCore.SetActive(FSMStates.Calendar_January,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"February") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_February,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"March") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_March,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"April") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_April,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"May") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_May,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"June") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_June,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"July") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_July,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"August") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_August,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"September") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_September,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"October") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_October,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"November") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_November,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"December") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_December,this);
		}
		if(string.Compare(mTrackableBehaviour.TrackableName,"Title") == 0) {
			FSMCore.SetActive(FSMStates.Calendar_Title,this);
		}
		// Passing true includes components on inactive children, so everything under the target is
		// switched on whether or not its object is active.
		var rendererComponents = GetComponentsInChildren<Renderer>(true);
		var colliderComponents = GetComponentsInChildren<Collider>(true);
		// Enable rendering:
		foreach (var component in rendererComponents) {
			component.enabled = true;
		}
		// Enable colliders:
		foreach (var component in colliderComponents) {
			component.enabled = true;
		}

		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }


    private void OnTrackingLost() {
		// Calendar_None is set whichever target was lost.
		FSMCore.SetActive( FSMStates.Calendar_None, this );
		// Uses the same child search as OnTrackingFound, including inactive objects, so the show
		// and hide steps act on the same components.
		var rendererComponents = GetComponentsInChildren<Renderer>(true);
		var colliderComponents = GetComponentsInChildren<Collider>(true);
		// Disable rendering:
		foreach (var component in rendererComponents) {
			component.enabled = false;
		}
		
		// Disable colliders:
		foreach (var component in colliderComponents) {
			component.enabled = false;
		}
		
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }

    #endregion // PRIVATE_METHODS
}
