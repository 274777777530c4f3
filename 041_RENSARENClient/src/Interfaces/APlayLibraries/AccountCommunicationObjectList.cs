/*
 * Presents an internal account communication object list as a standard generic IList, forwarding
 * each call to the held implementation and wrapping its enumerator for foreach. Both constructors
 * fall back to a new, empty internal list when none is supplied, so the wrapper always has a
 * backing list and keeps no items of its own.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries {
    // generated for client side
    public class AccountCommunicationObjectList :
            System.Collections.Generic.IList<IAccountCommunicationObject>,
            PrilaVik.Generated.Intern.Client.IAccountCommunicationObjectListEvents {
        /// <summary>
        /// Backing list that every member reads or writes, so changes made through it show up here
        /// too.
        /// </summary>
        private PrilaVik.Generated.Intern.Client.IAccountCommunicationObjectListImpl impl;
        public AccountCommunicationObjectList() {
            PrilaVik.Generated.Intern.Client.IAccountCommunicationObjectListImpl tmp = null;
            if (tmp != null) {
                this.impl = tmp;
            }
            else {
                this.impl = new PrilaVik.Generated.Intern.Client.AccountCommunicationObjectList();
            }
        }
        /// <summary>
        /// A null impl_ gets a new, empty internal list instead of leaving the field null.
        /// </summary>
        public AccountCommunicationObjectList(PrilaVik.Generated.Intern.Client.IAccountCommunicationObjectListImpl impl_) {
            if (impl_ != null) {
                this.impl = impl_;
            }
            else {
                this.impl = new PrilaVik.Generated.Intern.Client.AccountCommunicationObjectList();
            }
        }
        public static AccountCommunicationObjectList CreateForAPlay(PrilaVik.Generated.Intern.Client.IAccountCommunicationObjectListImpl impl) {
            return new AccountCommunicationObjectList(impl);
        }
        /// <summary>
        /// Returns the same backing object, not a copy.
        /// </summary>
        public PrilaVik.Generated.Intern.Client.IAccountCommunicationObjectListImpl getAccountCommunicationObjectObject() {
            return this.impl;
        }
        public int IndexOf(IAccountCommunicationObject item) {
            // Every IAccountCommunicationObject is also an __IAccountCommunicationObjectAPEvents, so
            // items go to the internal list as they are; a null item passes through unchanged. The
            // same holds for every method that takes an item.
            return this.impl.indexOf(item);
        }
        public void Insert(int index, IAccountCommunicationObject item) {
            this.impl.insertAt(index, item);
        }
        public void RemoveAt(int index) {
            this.impl.removeAt(index);
        }
        public IAccountCommunicationObject this[int index] { 
            get {
                // The cast throws InvalidCastException if the backing list holds an element of
                // another type.
                return (IAccountCommunicationObject)this.impl.get(index);
            } 
            set {
                this.impl.setAt(index, value); 
                } 
        }
        public void Add(IAccountCommunicationObject item) {
            this.impl.add(item);
        }
        public void Clear() {
            this.impl.clear();
        }
        public bool Contains(IAccountCommunicationObject item) {
            return this.impl.contains(item);
        }
        /// <summary>
        /// Walks this list's enumerator and writes items one after another from arrayIndex, e.g.
        /// three items with arrayIndex 2 fill slots 2, 3 and 4. A too-short array throws
        /// IndexOutOfRangeException after the earlier slots are already written.
        /// </summary>
        public void CopyTo(IAccountCommunicationObject[] array, int arrayIndex) {
            int arrayStart = arrayIndex;
            foreach(IAccountCommunicationObject item in this) {
                array[arrayStart++] = item;
            }
        }
        public int Count {
            get {
                return this.impl.length();
            }
        }
        /// <summary>
        /// False because every mutating member forwards to the backing list.
        /// </summary>
        public bool IsReadOnly {
            get {
                return false;
            }
        }
        public bool Remove(IAccountCommunicationObject item) {
            return this.impl.remove(item);
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        /// <summary>
        /// Each call wraps a new enumerator from the backing list.
        /// </summary>
        public System.Collections.Generic.IEnumerator<IAccountCommunicationObject> GetEnumerator() {
            return new AccountCommunicationObjectListEnumerator(this.impl.GetEnumerator());
        }
    }
}
