// Stand-in for the device's Java bridge (AndroidJavaClass and AndroidJavaObject), which is not
// rebuilt: every call is printed and recorded with the object's class, the method and the arguments.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidJavaObject : IDisposable
{
	/// <summary>Every call made through the bridge, as "class.method(arguments)".</summary>
	public static readonly List<string> calls = new List<string> ();

	readonly string className;

	public AndroidJavaObject (string className, params object[] args)
	{
		this.className = className;
		Record ("new", args);
	}

	void Record (string method, object[] args)
	{
		string[] texts = Array.ConvertAll (args, a => a is AndroidJavaObject o ? o.className : Convert.ToString (a));
		string call = className + "." + method + "(" + string.Join (", ", texts) + ")";
		calls.Add (call);
		Debug.Log ("AndroidJava: " + call);
	}

	public void Call (string methodName, params object[] args)
	{
		Record (methodName, args);
	}

	/// <summary>A builder method gives back the same object.</summary>
	public T Call<T> (string methodName, params object[] args) where T : AndroidJavaObject
	{
		Record (methodName, args);
		return (T)this;
	}

	/// <summary>An object named after the field.</summary>
	public T GetStatic<T> (string fieldName) where T : AndroidJavaObject
	{
		Record ("GetStatic", new object[] { fieldName });
		return (T)new AndroidJavaObject (fieldName);
	}

	public void Dispose ()
	{
	}
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass (string className) : base (className)
	{
	}
}
