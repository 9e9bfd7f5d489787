/*
 * Attribute whose constructor takes a type and keeps nothing; applying it only tags the target.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
