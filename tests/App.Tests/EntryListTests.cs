using System;
using Xunit;

namespace App.Tests
{
    public class EntryListTests
    {
        private static FrameSequence Sequence(string title)
        {
            return new FrameSequence { Title = title };
        }

        [Fact]
        public void KeepsOrderAndFindsByTitle()
        {
            var list = new EntryList();
            // First on an empty list throws instead of giving null.
            Assert.Throws<ArgumentOutOfRangeException>(() => list.First());

            var a = Sequence("a");
            var b = Sequence("b");
            var c = Sequence("b");
            list.Add(b);
            list.Add(c);
            // Insert puts the entry at the front and Add at the back, so the order is a, b, c.
            list.Insert(a);
            Assert.Equal(3, list.Count());
            Assert.Same(a, list.GetAt(0));
            Assert.Null(list.GetAt(-1));
            Assert.Null(list.GetAt(3));
            // Matching is case-sensitive, and among duplicate titles the first index is given.
            Assert.Equal(1, list.IndexOfName("b"));
            Assert.Equal(-1, list.IndexOfName("B"));

            // Last leaves the list as it is, while each First removes the entry it returns.
            Assert.Same(c, list.Last());
            Assert.Equal(3, list.Count());
            Assert.Same(a, list.First());
            Assert.Same(b, list.First());
            Assert.Equal(1, list.Count());
        }
    }
}
