using ACCESS.FSM;
using ACCESS.FSM.Save;
using ACCESS.MultiLanguage;


using UnityEngine;

/// <summary>
/// Добавьте этот компонент на любой GameObject в сцене, чтобы Watcher мог обноружить и опознать все ACCESSObject
/// </summary>
public class XGUIWatcher : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
