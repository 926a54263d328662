/*
 * Tests the None extension: it holds for an empty list with or without a predicate, and for a
 * filled list only when no element matches.
 */
using System.Collections.Generic;
using NUnit.Framework;
using ValnoLor.Common.Linq;

namespace ValnoLor.Common.Test
{
    [TestFixture]
    public class TestLinqExtensions
    {
        [Test]
        public void TestNoneEmptyList()
        {
            var l = new List<int>();
            Assert.True(l.None());
        }

        [Test]
        public void TestNoneEmptyListWithPredicate()
        {
            var l = new List<int>();
            Assert.True(l.None(e => e < 5));
        }

        [Test]
        public void TestNoneNonEmptyList()
        {
            var l = new List<int> { 1, 2, 3, 4, 5 };
            Assert.False(l.None());
        }

        [Test]
        public void TestNoneNonEmptyListWithPredicate()
        {
            var l = new List<int> { 1, 2, 3, 4, 5 };
            // In {1,2,3,4,5} every element is at most 5, so None is false; none exceeds 5, so it
            // is true.
            Assert.False(l.None(e => e <= 5));
            Assert.True(l.None(e => e > 5));
        }
    }
}
