// Stand-in for Unity's object pool (UnityEngine.Pool). Nothing is released into it, so Get makes
// a new object each time and hands it to the get action.
using System;

namespace UnityEngine.Pool
{
    public interface IObjectPool<T> where T : class
    {
        T Get();
    }

    public class ObjectPool<T> : IObjectPool<T> where T : class
    {
        readonly Func<T> createFunc;
        readonly Action<T> actionOnGet;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet, Action<T> actionOnRelease, Action<T> actionOnDestroy,
            bool collectionCheck, int defaultCapacity, int maxSize)
        {
            this.createFunc = createFunc;
            this.actionOnGet = actionOnGet;
        }

        public T Get()
        {
            var item = createFunc();
            actionOnGet(item);
            return item;
        }
    }
}
