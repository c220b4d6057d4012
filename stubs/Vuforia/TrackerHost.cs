// Stand-in for the Vuforia AR SDK (not the real SDK): the host's hand on the trackables, in place of camera and tracker.
public static class TrackerHost
{
    public static void SetName(TrackableBehaviour trackable, string name)
    {
        trackable.mTrackableName = name;
    }

    public static void SetStatus(TrackableBehaviour trackable, TrackableBehaviour.Status status)
    {
        trackable.SetStatus(status);
    }
}
