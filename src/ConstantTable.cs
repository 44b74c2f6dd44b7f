using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// The numbers the library's classes read, keyed by the offset each caller passes; an unknown
    /// offset throws KeyNotFoundException.
    /// </summary>
    public static class ConstantTable
    {
        private static readonly Dictionary<int, int> values = new Dictionary<int, int>
        {
            { 1612, 2 },    // MarqueeLabel: step added to the position each tick
            { 1616, 0 },    // MarqueeLabel: vertical offset of the caption
            { 1620, 1 },    // MarqueeLabel: double buffering on
            { 1624, 50 },   // MarqueeLabel: timer interval in ms
            { 1628, 0 },    // FrameSequence: Width
            { 1632, 0 },    // FrameSequence: Height
            { 1636, 0 },    // FrameSequence: ExpiresAt ticks
            { 7112, 0 },    // EntryList.Insert: the front
            { 7120, 0 },    // EntryList.First: index read
            { 7124, 0 },    // EntryList.First: index removed
            { 7132, 1 },    // EntryList.Last: distance from the end
            { 7140, 0 },    // EntryList.GetAt: lowest valid index
            { 7144, -1 },   // EntryList.IndexOfName: not found
            { 7156, 0 },    // EntryList.IndexOfName: first index
            { 7160, (int)StringComparison.Ordinal },    // EntryList.IndexOfName: comparison
            { 7164, 1 },    // EntryList.IndexOfName: step
            { 7168, 4 },    // EntryList: initial capacity
            { 8772, 0 },    // Entry.FirstValue
            { 8776, 0 },    // Entry.SecondValue
            { 8780, 0 },    // Entry.ThirdValue
        };

        public static int Get(int offset) { return values[offset]; }
        public static int GetInt32(int offset) { return values[offset]; }
        public static float GetSingle(int offset) { return values[offset]; }
    }
}
