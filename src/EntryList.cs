/*
 * Keeps a list of FrameSequence entries behind one lock, so each call reads or changes it as one
 * step. Positions, the capacity and the comparison mode all come from ConstantTable lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    public sealed class EntryList
    {
        /// <summary>
        /// The list itself is the lock object for every member.
        /// </summary>
        private List<FrameSequence> entries;
        public EntryList() { entries = new List<FrameSequence>(ConstantTable.Get(7168)); }
        public int Count() { lock (entries) { return entries.Count; } }
        public void Add(FrameSequence sequence) { lock (entries) { entries.Add(sequence); } }
        public void Insert(FrameSequence sequence) { lock (entries) { entries.Insert(ConstantTable.Get(7112), sequence); } }
        /// <summary>
        /// Takes the entry out as well as returning it.
        /// </summary>
        public FrameSequence First() { lock (entries) { var result = entries[ConstantTable.Get(7120)]; entries.RemoveAt(ConstantTable.Get(7124)); return result; } }
        public FrameSequence Last() { lock (entries) { return entries[entries.Count - ConstantTable.Get(7132)]; } }
        /// <summary>
        /// Returns null instead of throwing when the index is out of range.
        /// </summary>
        public FrameSequence GetAt(int index) { lock (entries) { FrameSequence result = null; if (index >= ConstantTable.Get(7140)) { if (index < entries.Count) { result = entries[index]; } } return result; } }
        /// <summary>
        /// Stops at the first entry whose Title matches.
        /// </summary>
        public int IndexOfName(string name) { lock (entries) { var found = ConstantTable.Get(7144); var i = ConstantTable.Get(7156); while (i < entries.Count) { if (entries[i].Title.Equals(name, (StringComparison)ConstantTable.Get(7160))) { found = i; break; } i += ConstantTable.Get(7164); } return found; } }
    }
}
