using System;
using System.Collections;

namespace GarneVo.DataSource {
    /// <summary>
    /// Base of the typed collections: an ArrayList behind the protected List, with a name and a
    /// description. foreach walks List; Current/MoveNext/Reset step the collection's own cursor.
    /// </summary>
    public class ELMDataCollection : IELMDataCollection {
        private readonly ArrayList _list = new ArrayList();
        private int _position = -1;

        protected IList List { get { return _list; } }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Count { get { return _list.Count; } }
        public object SyncRoot { get { return _list.SyncRoot; } }
        public bool IsSynchronized { get { return false; } }
        public object Current { get { return _list[_position]; } }

        public virtual int AddSample(object sample) { return _list.Add(sample); }
        public virtual bool Contains(object sample) { return _list.Contains(sample); }
        public void CopyTo(Array array, int index) { _list.CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
        public bool MoveNext() { return ++_position < _list.Count; }
        public void Reset() { _position = -1; }
    }
}
