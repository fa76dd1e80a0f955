/*
 * Abstract request that the manager polls through LoadRequest and that coroutines can yield.
 * MoveNext keeps iterating until IsDone is true, and because Current is always null, each
 * iteration waits one frame.
 */
using System;
using System.Collections;
using UnityEngine;

// Token: 0x02000006 RID: 6
public abstract class AssetBundleLoadRequestBase : IEnumerator
{
	// Token: 0x06000030 RID: 48
	public abstract bool LoadRequest();

	// Token: 0x06000031 RID: 49
	public abstract bool IsDone();

	// Token: 0x06000032 RID: 50
	public abstract T GetAsset<T>() where T : UnityEngine.Object;

	// Token: 0x17000008 RID: 8
	// (get) Token: 0x06000033 RID: 51 RVA: 0x00002C05 File Offset: 0x00000E05
	public object Current
	{
		get
		{
			return null;
		}
	}

	// Token: 0x06000034 RID: 52 RVA: 0x00002C08 File Offset: 0x00000E08
	public bool MoveNext()
	{
		return !this.IsDone();
	}

	// Token: 0x06000035 RID: 53 RVA: 0x00002C13 File Offset: 0x00000E13
	public void Reset()
	{
	}
}
