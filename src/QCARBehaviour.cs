/*
 * Camera-bound component whose constructor gives the inherited mAndroidUnityPlayer an
 * AndroidUnityPlayer.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class QCARBehaviour : QCARAbstractBehaviour
{
	private QCARBehaviour()
	{
		mAndroidUnityPlayer = new AndroidUnityPlayer();
	}    
}
