using System;
using System.Collections.Generic;
using UnityEngine;

namespace devm
{
	/// <summary>
	/// Looks up objects by key from pairs filled in by the scene.
	/// </summary>
	public class ObjectMap<TKey, TValue> : MonoBehaviour where TValue : class
	{
		[Serializable]
		public class Pair
		{
			public TKey Key;
			public TValue Value;
		}

		public List<Pair> Pairs = new List<Pair>();

		private Dictionary<TKey, TValue> map;

		protected void Awake()
		{
			map = new Dictionary<TKey, TValue>();
			foreach (Pair pair in Pairs)
			{
				map[pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Gives null when the key is not mapped.
		/// </summary>
		public TValue Get(TKey key)
		{
			TValue value;
			map.TryGetValue(key, out value);
			return value;
		}
	}
}
