/*
 * Tests LockedList with a small cloneable Item: adding, finding, removing, array snapshots and
 * replacing the contents through SetList. It also tests that Clone returns copies while FindAll
 * returns the stored instances, and that concurrent adds from four threads are all kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Ext.Tests
{
    public class LockedListTests
    {
        private class Item : ICloneable
        {
            public int Value;

            public object Clone()
            {
                // MemberwiseClone gives each copy its own Value field, which is what lets the
                // Clone test tell copies from originals.
                return MemberwiseClone();
            }
        }

        [Fact]
        public void AddFindRemoveAndSnapshot()
        {
            var list = new LockedList<Item>();
            var a = new Item { Value = 1 };
            var b = new Item { Value = 2 };
            list.Add(a);
            list.Add(b);

            Assert.Same(b, list.Find(i => i.Value == 2));
            Assert.Same(a, Assert.Single(list.FindAll(i => i.Value < 2)));
            Assert.True(list.Remove(a));
            // Once a is gone, removing it again reports false instead of throwing.
            Assert.False(list.Remove(a));
            Assert.Equal(new[] { b }, list.ToArray());
            Assert.Equal(1, list.Count);

            // SetList replaces the whole contents and keeps duplicates, so the same item twice
            // counts as two of the three entries.
            list.SetList = new List<Item> { a, b, a };
            Assert.Equal(3, list.Count);
        }

        [Fact]
        public void CloneCopiesItemsWhileFindAllSharesThem()
        {
            var list = new LockedList<Item>();
            var item = new Item { Value = 1 };
            list.Add(item);

            // Writing 10 into the clone leaves the stored item at 1, but writing 20 through
            // FindAll changes the stored item itself.
            list.Clone()[0].Value = 10;
            Assert.Equal(1, item.Value);
            list.FindAll(i => true)[0].Value = 20;
            Assert.Equal(20, item.Value);
        }

        [Fact]
        public void ConcurrentAddsAreAllKept()
        {
            var list = new LockedList<Item>();
            var threads = Enumerable.Range(0, 4).Select(t => new Thread(() =>
            {
                for (var i = 0; i < 100000; i++) list.Add(new Item());
            })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());

            // Four threads times 100000 adds gives 400000; any lost update under contention would
            // show as a smaller length.
            Assert.Equal(400000, list.ToArray().Length);
        }
    }
}
