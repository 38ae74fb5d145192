/*
 * Type and assembly queries written as methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Taldaza
{
    /// <summary>
    /// Each method here only forwards to the Type member of the same name, so that callers can use
    /// method syntax for these queries.
    /// </summary>
    public static class TypeExtensions
    {
        public static bool IsValueType(this Type type)
        {
            return type.IsValueType;
        }

        public static bool IsGenericType(this Type type)
        {
            return type.IsGenericType;
        }

        public static bool IsEnum(this Type type)
        {
            return type.IsEnum;
        }

        public static bool IsClass(this Type type)
        {
            return type.IsClass;
        }

        public static Type[] GetGenericTypeArguments(this Type type)
        {
            return type.GetGenericArguments();
        }

        public static Assembly GetAssembly(this Type type)
        {
            return type.Assembly;
        }

        /// <summary>
        /// Finds the types of the assembly that derive from or implement T.
        /// </summary>
        public static IEnumerable<Type> FindAllDerivedTypes<T>(this Assembly assembly)
        {
            // The check for T itself leaves T out. IsAssignableFrom also accepts classes that
            // implement T as an interface, abstract classes and interfaces derived from T.
            // GetTypes throws ReflectionTypeLoadException if any type of the assembly cannot be
            // loaded.
            return assembly.GetTypes().Where(t => t != typeof(T) && typeof(T).IsAssignableFrom(t));
        }
    }
}
