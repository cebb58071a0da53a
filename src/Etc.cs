/*
 * Helpers that turn an exception or an object array into display text.
 */
using System;
using System.Text;
namespace Ext
{
    public static class  Etc
    {
        public static string ShowToUser(this Exception exception)
        {
            // Only UiException supplies its own text; any other exception gets one fixed generic
            // message.
            return exception is UiException uiException ? uiException.UiMessage : "Неизвестная ошибка";
        }
        public static string ArrToString(this object[] arr)
        {
            var sb = new StringBuilder();
            foreach (var item in arr)
            {               
                // Every item ends with a newline, so {1, "a"} gives "1", newline, "a", newline.
                sb.Append(item + Environment.NewLine);
            }
            return sb.ToString();
        }
    }
}
