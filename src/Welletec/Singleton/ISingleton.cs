/*
 * Declares a single initialization callback, OnSingletonInit, for implementing types to provide.
 */
using UnityEngine;

namespace Welletec.Singleton
{
	public interface ISingleton
	{
		void OnSingletonInit();
	}
}
