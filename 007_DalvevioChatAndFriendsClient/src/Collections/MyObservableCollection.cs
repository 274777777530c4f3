/*
 * Observable collection whose contents are swapped out whole rather than edited in place. Update
 * copies the given sequence into a new list and then raises the change action with the collection
 * itself. SubscribeForChanges registers handlers on that action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.ChatAndFriends.Client.Collections
{
    internal sealed class MyObservableCollection<T> : IMyObservableCollection<T>
    {
        private IList<T> mInnerList;
        private readonly IAotCompatibleAction<Dalvevio.Core.Compatibility.Collections.IObservableEnumerable<T>> mChanged;

        public MyObservableCollection(IList<T> innerList, IAotCompatibleAction<Dalvevio.Core.Compatibility.Collections.IObservableEnumerable<T>> changed)
        {
            mInnerList = innerList;
            mChanged = changed;
        }

        public void Update(IEnumerable<T> list)
        {
            // ToList runs the incoming sequence before the field is reassigned. This matters
            // because the callers' Add and Remove pass lazy queries over this same collection.
            // Enumerators taken earlier keep walking the old list.
            mInnerList = list.ToList();
            mChanged.Invoke(this);
        }

        public IDisposable SubscribeForChanges(Action<Dalvevio.Core.Compatibility.Collections.IObservableEnumerable<T>> handler)
        {
            return mChanged.Subscribe(handler);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return mInnerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
