/*
 * Empty MonoBehaviour with no members that runs in Edit Mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class XGUIController : MonoBehaviour
{

}
