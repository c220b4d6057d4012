using UnityEngine;
using System;


namespace ACCESS.Serialization
{
    /// <summary>
    /// Делегат, который вызывается, когда нужно загрузить из внешнего источника новую библиотеку объектов для компонента
    /// </summary>
    /// <param name="id">ИД объекта, для которого необхюодимо найти библиотеку</param>
    /// <param name="obj">Объект, который нужно заполнить данными</param>
    /// <param name="fieldName">Имя поля, в которое нужно записать результат</param>
    public delegate void GUnityAddLibObjectEvent(UIN id, object obj, String fieldName);
    /// <summary>
    /// Делегат, который вызывается, когда нужно получить какую библиотеку объектов из внешнего источника 
    /// </summary>
    /// <param name="id">ИД объекта, для которого находится библиотека</param>
    /// <param name="type">Тип библиотеки</param>
    /// <returns></returns>
    public delegate object GUnityGetLibObjectEvent(UIN id, Type type);

    /// <summary>
    /// Структура, которую можно хранить в бинарном виде
    /// </summary>
    internal struct ABCDStruct
    {
        /// <summary>
        /// Four 32-bit unsigned fields make 16 bytes in total, which is what allows the struct to
        /// be stored as raw binary.
        /// </summary>
        public uint A;
        public uint B;
        public uint C;
        public uint D;
    }

    /// <summary>
    /// Интерфейс объекта, обладающего UIN
    /// </summary>
    public interface IUIN
    {
        /// <summary>
        /// Возвращает UIN объекта
        /// </summary>
        UIN Value { get; }
    }
}
