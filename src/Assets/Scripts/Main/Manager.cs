/*
 * Base for singleton managers. Create adds the component to a GameObject, stores it as the static
 * instance, and then runs the subclass Initialize. A second instance only logs an exception and
 * replaces the stored one.
 */
using System;
using UnityEngine;

public abstract class Manager : MonoBehaviour
{
	public static void Create<T>( GameObject target ) where T : Manager<T>
	{
		Manager<T> instance = target.AddComponent<T>();
		instance.InitializeInternal();
		instance.Initialize();
	}

	protected abstract void Initialize();
	protected abstract void InitializeInternal();
}

public abstract class Manager<T> : Manager where T : Manager
{
	private static T s_instance;

	protected static T Instance
	{
		get { return s_instance; }
	}

	protected sealed override void InitializeInternal()
	{
		if( s_instance != null )
		{
			Debug.LogException( new InvalidOperationException( "Cannot create more than one instance of " + GetType().Name + "!" ), this );
		}

		s_instance = this as T;
	}
}
