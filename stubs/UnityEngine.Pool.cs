// Stand-in for Unity's object pool (UnityEngine.Pool). Get hands out a released object, or makes
// a new one; Release keeps up to maxSize objects and destroys the rest.
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    public interface IObjectPool<T> where T : class
    {
        T Get();
        void Release(T element);
    }

    public class ObjectPool<T> : IObjectPool<T> where T : class
    {
        readonly Func<T> createFunc;
        readonly Action<T> actionOnGet;
        readonly Action<T> actionOnRelease;
        readonly Action<T> actionOnDestroy;
        readonly int maxSize;
        readonly Stack<T> released = new Stack<T>();

        /// <summary>
        /// collectionCheck and defaultCapacity are ignored, so releasing an object twice stores it
        /// twice, unlike Unity, which throws on that when collectionCheck is set.
        /// </summary>
        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet, Action<T> actionOnRelease, Action<T> actionOnDestroy,
            bool collectionCheck, int defaultCapacity, int maxSize)
        {
            this.createFunc = createFunc;
            this.actionOnGet = actionOnGet;
            this.actionOnRelease = actionOnRelease;
            this.actionOnDestroy = actionOnDestroy;
            this.maxSize = maxSize;
        }

        public T Get()
        {
            var item = released.Count > 0 ? released.Pop() : createFunc();
            actionOnGet(item);
            return item;
        }

        public void Release(T element)
        {
            actionOnRelease(element);
            if (released.Count < maxSize)
            {
                released.Push(element);
            }
            else
            {
                actionOnDestroy(element);
            }
        }
    }
}
