using System;
using System.Collections.Generic;
using System.Linq;

namespace Ext
{
    /// <summary>
    /// Потокобезопасный список
    /// </summary>
    /// <typeparam name="T">Класс, который можно побитово копировать</typeparam>
    public class LockedList<T> where T : ICloneable
    {
        public object Lock;
        public List<T> List;

        public List<T> SetList
        {
            set
            {
                // Replaces the whole list under the lock, so readers see either the old or the new
                // list, never a partial state.
                lock (Lock) List = value;
            }
        }

        /// <summary>
        /// Read without taking the lock, so the value may be stale relative to concurrent Add or
        /// Remove.
        /// </summary>
        public int Count { get { return List.Count; } }

        /// <summary>
        /// Конструктор списка
        /// </summary>
        public LockedList()
        {
            Lock = new object();
            List = new List<T>();
        }

        /// <summary>
        /// Перевести список в массив
        /// </summary>
        /// <returns>Массив</returns>
        public T[] ToArray()
        {
            lock (Lock) return List.ToArray();
        }

        /// <summary>
        /// Выбрать элементы по искомой функции
        /// </summary>
        public List<T> FindAll(Predicate<T> match)
        {
            lock (Lock)
            {
                // Returns a new list, but its items are the same instances as in the shared list;
                // use Clone for independent copies.
                return List.FindAll(match);
            }
        }

        /// <summary>
        /// Найти первый элемент по функции
        /// </summary>
        public T Find(Predicate<T> match)
        {
            lock (Lock) return List.Find(match);
        }

        /// <summary>
        /// Добавить элемент в список
        /// </summary>
        /// <param name="item">Добавляемый элемент</param>
        public void Add(T item)
        {
            lock (Lock) List.Add(item);
        }

        /// <summary>
        /// Удалить полностью совпадающий элемент
        /// </summary>
        /// <param name="item">Элемент для удаления</param>
        /// <returns>Был ли успешно удален элемент </returns>
        public Boolean Remove(T item)
        {
            lock (Lock)
            {
                // Removes only the first match, using T's Equals.
                return List.Remove(item);
            }
        }

        /// <summary>
        /// Клонировать список со значениями полей по типу класса T
        /// </summary>
        /// <returns>Скопированный список</returns>
        public List<T> Clone()
        {
            // Copies are made while holding the lock, so the snapshot is consistent; depth of copy
            // depends on T's Clone.
            lock (Lock) return List.Select(item => (T)item.Clone()).ToList();
        }
    }
}
