// Stand-in for the Vuforia AR SDK (not the real SDK): the AR runtime behaviour and its platform player, no camera.
using UnityEngine;

public interface IUnityPlayer { }

public class AndroidUnityPlayer : IUnityPlayer { }

public abstract class QCARAbstractBehaviour : MonoBehaviour
{
    protected IUnityPlayer mAndroidUnityPlayer;
}

public static class QCARRuntimeUtilities
{
    public static bool IsQCAREnabled()
    {
        var qcar = (QCARAbstractBehaviour)Object.FindObjectOfType(typeof(QCARAbstractBehaviour));
        return qcar != null && qcar.enabled;
    }
}
