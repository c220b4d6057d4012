namespace ACCESS.Serialization
{
    /// <summary>
    /// 128-битный уникальный идентификатор объекта
    /// </summary>
    public struct UIN
    {
        internal ABCDStruct value;
    }
}
