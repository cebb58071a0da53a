/*
 * Tests that ShowToUser returns only the user text of a UiException and a fixed generic message
 * for other exceptions. It also tests that ArrToString ends every element, including a null one,
 * with a newline.
 */
using System;
using Xunit;

namespace Ext.Tests
{
    public class EtcTests
    {
        [Fact]
        public void ShowToUserGivesOnlyTheUserText()
        {
            Assert.Equal("Повторите позже", new UiException("Повторите позже", "timeout on db").ShowToUser());
            Assert.Equal("Неизвестная ошибка", new InvalidOperationException("internal detail").ShowToUser());
        }

        [Fact]
        public void ArrToStringPutsEachElementOnItsOwnLine()
        {
            var nl = Environment.NewLine;
            Assert.Equal("1" + nl + nl + "b" + nl, new object[] { 1, null, "b" }.ArrToString());
        }
    }
}
