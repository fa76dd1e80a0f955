/*
 * Abstract request that the manager polls through LoadRequest and that coroutines can yield.
 * MoveNext keeps iterating until IsDone is true, and because Current is always null, each
 * iteration waits one frame.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class AssetBundleLoadRequestBase : IEnumerator
{
	public abstract bool LoadRequest();

	public abstract bool IsDone();

	public abstract T GetAsset<T>() where T : UnityEngine.Object;

	public object Current
	{
		get
		{
			return null;
		}
	}

	public bool MoveNext()
	{
		return !this.IsDone();
	}

	public void Reset()
	{
	}
}
