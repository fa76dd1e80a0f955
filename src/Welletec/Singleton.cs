/*
 * Provides two lazy singleton bases, both built by SingletonCreator on first access to Instance.
 * Singleton<T> creates a plain object through its parameterless constructor, public or not.
 * SingletonMono<T> reuses a component of type T already in the scene, or else creates a GameObject
 * with T that survives scene loads. Dispose (plain base) and OnDestroy (component base) clear the
 * static instance, so the next access creates or finds a fresh one.
 */
#region using

using System;
using System.Reflection;
using UnityEngine;

#endregion

namespace Welletec
{
    namespace Singleton
    {
        #region 单例基类

        /// <summary>
        /// 单例基类-抽象类
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public abstract class Singleton<T> : ISingleton
            where T : Singleton<T>
        {
            protected static T mInstance = default(T);
            private static object mLock = new object();

            protected Singleton()
            {
            }

            public static T Instance
            {
                get
                {
                    // Creation happens under a lock, so concurrent first accesses build a single
                    // instance.
                    lock (mLock)
                    {
                        if (mInstance == null)
                        {
                            mInstance = SingletonCreator.CreateSingleton<T>();
                        }
                    }

                    return mInstance;
                }
            }

            public virtual void Dispose()
            {
                // After Dispose the next Instance call constructs a new object.
                mInstance = null;
            }

            public virtual void OnSingletonInit()
            {
            }
        }

        #endregion

        #region 挂到GameObject的单例基类

        /// <summary>
        /// 继承实现单例
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public abstract class SingletonMono<T> : MonoBehaviour, ISingleton
            where T : SingletonMono<T>
        {
            protected static T mInstance;

            protected SingletonMono()
            {
            }

            public static T Instance
            {
                get
                {
                    // Unlike Singleton<T>, this check takes no lock.
                    if (mInstance == null)
                    {
                        mInstance = SingletonCreator.CreateSingletonMono<T>();
                    }

                    return mInstance;
                }
            }

            public virtual void OnSingletonInit()
            {
            }

            protected virtual void OnDestroy()
            {
                // Subclasses overriding OnDestroy must call this base, or Instance keeps returning
                // the destroyed component.
                mInstance = null;
            }
        }

        #endregion

        #region 单例构建器

        /// <summary>
        /// 单例构建器
        /// </summary>
        public class SingletonCreator
        {
            public static T CreateSingletonMono<T>() where T : MonoBehaviour, ISingleton
            {
                T instance = null;

                // A component already in the scene is returned as is, without a call to
                // OnSingletonInit; only a newly added component is initialised.
                instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    GameObject obj = new GameObject("[Singleton] " + typeof(T).Name);
                    //Do not Destory
                    UnityEngine.Object.DontDestroyOnLoad(obj);

                    //添加脚本
                    instance = obj.AddComponent<T>();
                    instance.OnSingletonInit();
                }

                return instance;
            }

            public static T CreateSingleton<T>() where T : class, ISingleton
            {
                T instance = null;

                // 获取类的构造函数
                ConstructorInfo[] ctros = typeof(T).GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // Picks the constructor with no parameters from the public and non-public instance
                // constructors. If there is none, creation throws instead of returning null.
                ConstructorInfo ctro = Array.Find(ctros, c => c.GetParameters().Length == 0);
                if (ctro == null)
                {
                    throw new Exception("Non-public ctor() not found! in " + typeof(T));
                }

                instance = ctro.Invoke(null) as T;
                instance.OnSingletonInit();

                return instance;
            }
        }

        #endregion
    }
}
