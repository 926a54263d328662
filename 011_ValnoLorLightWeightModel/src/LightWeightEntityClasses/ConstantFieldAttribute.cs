/*
 * Marks properties with an attribute that has no members and carries no data.
 */
namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public class ConstantFieldAttribute : Attribute
    {
    }
}
