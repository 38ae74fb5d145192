/*
 * Marks a property that BaseProperties leaves out of its text.
 */
using System;

namespace Taldaza
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertiesIgnoreAttribute : Attribute
    {
    }
}
