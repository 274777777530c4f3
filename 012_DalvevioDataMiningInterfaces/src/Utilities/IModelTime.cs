/*
 * Supplies a model time as a TimeSpan; RealModelTime implements it.
 */
namespace Dalvevio.DataMining.Interfaces.Utilities
{
    using System;

    internal interface IModelTime
    {
        TimeSpan Time { get; }
    }
}
