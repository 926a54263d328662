/*
 * Attribute that can only mark methods and carries no data.
 */
using System;

namespace ValnoLor.Client.Test
{
    [AttributeUsage(AttributeTargets.Method)]
    public class TestButtonAttribute : Attribute
    {
        public TestButtonAttribute()
        {
        }
    }
}
