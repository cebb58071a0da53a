/*
 * Tests the row-conversion extensions with a fill delegate that casts the first cell to int, so
 * any non-integer cell throws InvalidCastException. The tests cover successful single and
 * first-row reads and Convert keeping good rows while collecting bad ones. They also cover null
 * inputs reported under the parameter name sqlDataReader, fill failures rewrapped in a plain
 * Exception, and the not-found error for an empty list.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Ext.Tests
{
    public class DbTests
    {
        private static int Fill(object[] row)
        {
            return (int)row[0];
        }

        [Fact]
        public void ConvertSingleAndFirstFillFromTheRow()
        {
            Assert.Equal(5, new object[] { 5 }.ConvertSingle(Fill));
            Assert.Equal(1, new List<object[]> { new object[] { 1 }, new object[] { 2 } }.ConvertFirst(Fill));
        }

        [Fact]
        public void ConvertKeepsGoodRowsInOrderAndCollectsBadOnes()
        {
            var bad = new object[] { "not a number" };
            var rows = new List<object[]> { new object[] { 3 }, bad, new object[] { 1 } };

            var result = rows.Convert(Fill, out var erroneous);

            // The result keeps input order, 3 then 1, with the bad middle row simply left out.
            Assert.Equal(new[] { 3, 1 }, result);
            // Assert.Same proves the dictionary key is the caller's own array instance, so callers
            // can look failures up by the row they passed.
            Assert.Same(bad, Assert.Single(erroneous).Key);
            Assert.IsType<InvalidCastException>(erroneous[bad]);
        }

        [Fact]
        public void NullInputThrowsArgumentNull()
        {
            // Declared outside the lambda only because an out argument needs a variable to bind
            // to.
            Dictionary<object[], Exception> erroneous;
            Assert.Equal("sqlDataReader", Assert.Throws<ArgumentNullException>(() => ((object[])null).ConvertSingle(Fill)).ParamName);
            Assert.Equal("sqlDataReader", Assert.Throws<ArgumentNullException>(() => ((List<object[]>)null).ConvertFirst(Fill)).ParamName);
            Assert.Equal("sqlDataReader", Assert.Throws<ArgumentNullException>(() => ((List<object[]>)null).Convert(Fill, out erroneous)).ParamName);
        }

        [Fact]
        public void FillFailureIsRewrappedWithInnerException()
        {
            const string message = "Не удалось прочитать объект из представления базы в представление программы";
            // Assert.Throws<Exception> matches the exact type Exception, so a subclass thrown here
            // would fail the test.
            var single = Assert.Throws<Exception>(() => new object[] { "x" }.ConvertSingle(Fill));
            var first = Assert.Throws<Exception>(() => new List<object[]> { new object[] { "x" } }.ConvertFirst(Fill));

            Assert.Equal(message, single.Message);
            Assert.IsType<InvalidCastException>(single.InnerException);
            Assert.Equal(message, first.Message);
            Assert.IsType<InvalidCastException>(first.InnerException);
        }

        [Fact]
        public void ConvertFirstOnEmptyListThrowsNotFound()
        {
            // An empty list gives a different message from a fill failure, so callers can tell
            // "nothing found" apart from "row unreadable".
            var e = Assert.Throws<Exception>(() => new List<object[]>().ConvertFirst(Fill));
            Assert.Equal("Искомый объект не найден в базе данных", e.Message);
        }
    }
}
