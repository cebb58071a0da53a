/*
 * Demonstrates the Ext helpers on sample data. Object-array rows are turned into Customer objects
 * by a fill delegate: one row, the first row, then all rows, with the rows that fail printed and
 * logged. It then shows user-facing exception text and line-per-element array printing. Last, it
 * fills a LockedList from parallel threads, searches it, removes an item and clones it. NLog is
 * flushed at the end so the printed log file holds every line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Ext;

// Rows as a database reader would hand them over: id and name.
var rows = new List<object[]>
{
    new object[] { 1, "Анна" },
    new object[] { "two", "Борис" },
    new object[] { 3, "Вера" },
};
// The cast (int)row[0] throws InvalidCastException for the "two" cell, so the second row fails to
// convert.
Func<object[], Customer> fill = row => new Customer { Id = (int)row[0], Name = (string)row[1] };

var logger = MyLogger.NewInstance("example");
logger.Info("example started");

Console.WriteLine("ConvertSingle: " + rows[0].ConvertSingle(fill));
Console.WriteLine("ConvertFirst: " + rows.ConvertFirst(fill));
// Convert does not stop on that failure: the bad row goes into erroneous as a key, with its
// exception as the value, and the other two customers are returned.
var customers = rows.Convert(fill, out var erroneous);
Console.WriteLine("Convert: " + string.Join(", ", customers));
foreach (var bad in erroneous)
{
    Console.WriteLine("  failed row [" + string.Join(", ", bad.Key) + "]: " + bad.Value.Message);
    logger.Error(bad.Value, "row could not be read");
}

Console.WriteLine("ShowToUser: " + new UiException("Заказ не найден", "order 42 missing in table").ShowToUser());
Console.WriteLine("ShowToUser: " + new InvalidOperationException("stack details").ShowToUser());

Console.Write("ArrToString:" + Environment.NewLine + new object[] { "a", 2, null, "d" }.ArrToString());

var list = new LockedList<Customer>();
// Ten adds run on pool threads at once, so the final Count of 10 depends on LockedList locking
// each Add.
Parallel.For(0, 10, i => list.Add(new Customer { Id = i, Name = "#" + i }));
Console.WriteLine("LockedList: " + list.Count + " items, found " + list.Find(c => c.Id == 7));
list.Remove(list.Find(c => c.Id == 0));
var copies = list.Clone();
// Clone hands back copies of the items, so this rename shows up in copies[0] but not in the entry
// Find returns from the list on the next line.
copies[0].Name = "changed copy";
Console.WriteLine("LockedList: " + list.Count + " after remove, even ids " + list.FindAll(c => c.Id % 2 == 0).Count
    + ", clone " + copies[0] + " beside " + list.Find(c => c.Id == copies[0].Id));

NLog.LogManager.Flush();
Console.WriteLine("Log: " + Path.Combine(AppContext.BaseDirectory, "Logs", "default", "example.log"));

class Customer : ICloneable
{
    public int Id;
    public string Name;

    public object Clone()
    {
        // A shallow copy is enough here: Id is a value and string is immutable, so the copy shares
        // nothing that can be changed.
        return MemberwiseClone();
    }

    public override string ToString()
    {
        return Id + " " + Name;
    }
}
