/*
 * Empty subclass; RequireComponent makes Unity add a QCARBehaviour alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(QCARBehaviour))]
public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
{
}
