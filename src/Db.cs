/*
 * Extension methods that turn database rows, each an object array, into program objects through a
 * fill function supplied by the caller. ConvertSingle and ConvertFirst map one row and wrap any
 * failure of the fill function in a plain Exception that keeps the original as its inner
 * exception. ConvertFirst also throws when there are no rows. Convert maps every row and collects
 * per-row failures instead of stopping.
 */
using System;
using System.Collections.Generic;
namespace Ext
{
    public static class Db
    {
        public static T ConvertSingle<T>(this object[] sqlDataReader, Func<object[], T> fillFunc)
        {
            // The null check sits outside the try, so the caller gets ArgumentNullException itself
            // rather than the wrapped exception.
            if (sqlDataReader == null) throw new ArgumentNullException("sqlDataReader");
            try
            {
               return fillFunc(sqlDataReader);
            }
            catch (Exception e)
            {
                throw new Exception("Не удалось прочитать объект из представления базы в представление программы", e);
            }
        }
        public static T ConvertFirst<T>(this List<object[]> sqlDataReader, Func<object[], T> fillFunc)
        {
            if(sqlDataReader == null) throw new ArgumentNullException("sqlDataReader");
            // An empty list throws a plain Exception instead of returning default; only the first
            // row is read and any later rows are ignored.
            if (sqlDataReader.Count == 0) throw new Exception("Искомый объект не найден в базе данных");
            try
            {
                return fillFunc(sqlDataReader[0]);
            }
            catch (Exception e)
            {
            	throw new Exception("Не удалось прочитать объект из представления базы в представление программы", e);
            }
        }
        public static List<T> Convert<T>(this List<object[]> sqlDataReader, Func<object[], T> fillFunc, out Dictionary<object[], Exception> erroneous)
        {
        	if(sqlDataReader == null) throw new ArgumentNullException("sqlDataReader");
            var list = new List<T>();
            // Always assigned, even when every row succeeds; keys are the row arrays themselves,
            // compared by reference.
            erroneous = new Dictionary<object[], Exception>();
            foreach (var item in sqlDataReader)
            {
            	try
	            {
	            	list.Add(fillFunc(item));
	            }
	            catch (Exception e)
	            {	            	
	            	// A failed row is skipped and converting continues, so three rows with the
	            	// second failing give a list of two and one entry here.
	            	erroneous.Add(item, e);	                
	            }
            }	            
            return list;
        }
    }
}
