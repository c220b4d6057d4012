/*
 * Base of the event handler components. OnEvent walks the actions list in order and lazily
 * initialises each action on its first event. It runs the action only while one of the action's
 * own fsmStates is active: at once, or after waitBeforeAction seconds in a coroutine. inAction
 * stays true from the start of the run until DoAction returns. Subclasses hook the enable, disable
 * and destroy messages through the virtual A* methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ACCESS.Action;
using ACCESS.FSM;

/// <summary>
/// Base of every event handler: OnEvent runs the actions listed here, each gated by its own states.
/// </summary>
public class AccessEventHandler : MonoBehaviour
{
	public bool usingFsm;
	public FSMStates[] fsmStates;
	public List<AccessActionBase> actions = new List<AccessActionBase>();

	private Transform _transform;
	private Collider _collider;
	private List<AccessActionBase> _initedActions = new List<AccessActionBase>();

	public Transform _Transform()
	{
		if (_transform == null)
		{
			_transform = transform;
		}
		return _transform;
	}

	/// <summary>
	/// Pass refresh to pick up a collider added or replaced after the first lookup.
	/// </summary>
	public Collider _Collider(bool refresh = false)
	{
		if (refresh || _collider == null)
		{
			_collider = collider;
		}
		return _collider;
	}

	public void OnEvent(params object[] data)
	{
		foreach (AccessActionBase action in actions)
		{
			// InitInRuntime runs once per action, on its first event, even if its states then keep
			// it from running.
			if (!_initedActions.Contains(action))
			{
				_initedActions.Add(action);
				action.InitInRuntime(this);
			}
			// Each action is gated by its own states, not by the handler's usingFsm and fsmStates.
			// An action with null states never runs.
			if (!FSMCore.IsAnyStateActive(action.fsmStates))
			{
				continue;
			}
			action.inAction = true;
			// With a delay, inAction stays true through the wait, and later actions in the list
			// run before this one.
			if (action.waitBeforeAction > 0)
			{
				StartCoroutine(DoActionDelayed(action, data));
			}
			else
			{
				action.DoAction(data);
				action.inAction = false;
			}
		}
	}

	private IEnumerator DoActionDelayed(AccessActionBase action, object[] data)
	{
		yield return new WaitForSeconds(action.waitBeforeAction);
		action.DoAction(data);
		action.inAction = false;
	}

	private void OnEnable()
	{
		AOnEnable();
	}

	private void OnDisable()
	{
		AOnDisable();
	}

	private void OnDestroy()
	{
		AOnDestroy();
	}

	/// <summary>
	/// The Unity messages are private, so subclasses override these hooks instead.
	/// </summary>
	internal virtual void AOnEnable()
	{
	}

	internal virtual void AOnDisable()
	{
	}

	internal virtual void AOnDestroy()
	{
	}
}
