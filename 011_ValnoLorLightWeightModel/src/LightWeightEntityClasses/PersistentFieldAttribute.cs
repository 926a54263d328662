/*
 * Marks properties with a member-less attribute; by default it is allowed at most once per
 * property.
 */
namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    using System;
    
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistentFieldAttribute : Attribute
    {
    }
}
