/*
 * Base of the typed converters: the subclass writes ToSource and ToTarget, the untyped
 * ITypeConverter members forward to them.
 */
using System;

namespace Taldaza
{
    public abstract class BaseTypeConverter<TSource, TTarget> : ITypeConverter<TSource, TTarget>
    {
        public Type SourceType
        {
            get { return typeof(TSource); }
        }

        public Type TargetType
        {
            get { return typeof(TTarget); }
        }

        public abstract TSource ToSource(TTarget value);

        public abstract TTarget ToTarget(TSource value);

        object ITypeConverter.ToSource(object obj)
        {
            return ToSource((TTarget)obj);
        }

        object ITypeConverter.ToTarget(object obj)
        {
            return ToTarget((TSource)obj);
        }
    }

    /// <summary>
    /// A converter between a text and T.
    /// </summary>
    public abstract class BaseStringTypeConverter<T> : BaseTypeConverter<string, T>
    {
    }
}
