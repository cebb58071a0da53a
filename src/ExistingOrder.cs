/*
 * Holds an order's identifier and an optional dispatcher notification identifier.
 */
using System;

namespace Ext
{
    public class ExistingOrder
    {
        public Guid Id;
        public Guid? DispatcherNotificationId;
    }
}
