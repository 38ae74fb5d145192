/*
 * Declares two-way conversion between a source type and a target type, untyped through object and
 * typed through the generic interface.
 */
using System;

namespace Taldaza
{
    public interface ITypeConverter
    {
        Type SourceType { get; }
        Type TargetType { get; }

        object ToSource(object obj);
        object ToTarget(object obj);
    }

    public interface ITypeConverter<TSource,TTarget> : ITypeConverter
    {
        TSource ToSource(TTarget value);
        TTarget ToTarget(TSource value);
    }
}
