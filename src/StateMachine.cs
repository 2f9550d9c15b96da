using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Enum-driven state machine. SetState calls the owner's Begin_State method and Update calls its
/// Update_State method, each only if the owner has one (at any access level).
/// </summary>
public class StateMachine<T>
{
	private const BindingFlags _flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	private readonly MonoBehaviour _owner;
	private Action _update;

	public StateMachine(MonoBehaviour owner)
	{
		_owner = owner;
	}

	public void SetState(T state)
	{
		// The update method is set before Begin runs, so a Begin that changes state again keeps the newer one.
		_update = Find("Update_" + state);
		Action begin = Find("Begin_" + state);
		if (begin != null)
		{
			begin();
		}
	}

	public void Update()
	{
		if (_update != null)
		{
			_update();
		}
	}

	private Action Find(string name)
	{
		for (Type type = _owner.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(name, _flags, null, Type.EmptyTypes, null);
			if (method != null)
			{
				return (Action)Delegate.CreateDelegate(typeof(Action), _owner, method);
			}
		}
		return null;
	}
}
