// Stand-in for Photon's ExitGames.Client.Photon.Hashtable: a dictionary whose indexer gives null for a missing key.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                TryGetValue(key, out value);
                return value;
            }
            set { base[key] = value; }
        }

        // Custom properties are merged; a null value removes the key (PUN's SetCustomProperties).
        internal void Merge(Hashtable propertiesToSet)
        {
            foreach (var pair in new List<KeyValuePair<object, object>>(propertiesToSet))
            {
                if (pair.Value == null) Remove(pair.Key);
                else base[pair.Key] = pair.Value;
            }
        }
    }
}
