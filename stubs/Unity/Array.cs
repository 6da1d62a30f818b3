// Stand-in for UnityScript's Array: a growable list of objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array : IEnumerable {
		readonly List<object> items;

		public Array (params object[] values) {
			items = new List<object>(values);
		}

		public static implicit operator Array (string[] values) {
			return new Array(values);
		}

		public int Count {
			get { return items.Count; }
		}

		/// <summary>
		/// Read-only in this stub, unlike UnityScript's Array, which also sets elements.
		/// </summary>
		public object this[int index] {
			get { return items[index]; }
		}

		public void Push (object value) {
			items.Add(value);
		}

		public void Add (object value) {
			items.Add(value);
		}

		public IEnumerator GetEnumerator () {
			return items.GetEnumerator();
		}
	}
}
