// Stand-in for LitJson's JsonIgnore attribute (the type-hinting LitJson fork the scripts were written for): a member marked with it is neither written nor read.
using System;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonIgnoreAttribute : Attribute
    {
    }
}
