// Stand-in for the Vuforia AR SDK (not the real SDK): trackables whose status the host sets in place of a tracker.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public abstract class TrackableBehaviour : MonoBehaviour
{
    /// <summary>
    /// The SDK's enum also has UNKNOWN and UNDEFINED, with NOT_FOUND at -1; here NOT_FOUND is 0, so
    /// a new trackable starts NOT_FOUND.
    /// </summary>
    public enum Status
    {
        NOT_FOUND,
        DETECTED,
        TRACKED,
        EXTENDED_TRACKED
    }

    internal string mTrackableName;
    internal Status mStatus;
    private List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();

    public string TrackableName
    {
        get { return mTrackableName; }
    }

    public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
    {
        mHandlers.Add(trackableEventHandler);
    }

    internal void SetStatus(Status status)
    {
        Status previous = mStatus;
        mStatus = status;
        foreach (var handler in mHandlers)
        {
            handler.OnTrackableStateChanged(previous, status);
        }
    }
}

public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
public abstract class PropAbstractBehaviour : TrackableBehaviour { }
public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }
