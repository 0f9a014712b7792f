/*
 * Values come by index or name; IReadData adds Read, and both are disposable.
 */
using System;

namespace Card_Builder
{
    public interface IGetData : IDisposable
    {
        object this[int i] { get; }
        object this[string name] { get; }
    }

    public interface IReadData : IGetData
    {
        bool Read();
    }
}
