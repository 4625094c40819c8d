/*
 * Declares three inspector property attributes: one carries a Type, one carries no data, and one
 * carries a display name string for property drawers to read.
 */
using UnityEngine;
using System;

public class BitMaskAttribute : PropertyAttribute
{
    public Type propType;

    public BitMaskAttribute(Type aType)
    {
        propType = aType;
    }
}

public class EnumFlagsAttribute : PropertyAttribute
{
    public EnumFlagsAttribute()
    {
    }
}

public class FieldNameAttribute : PropertyAttribute
{
	public string DisplayName { get; private set; }
	
	public FieldNameAttribute (string displayName)
	{
		DisplayName = displayName;
	}
}
