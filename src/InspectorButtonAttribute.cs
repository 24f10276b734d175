using System;

/// <summary>
/// Shows a button in the editor that calls the named method; it does nothing at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class InspectorButtonAttribute : Attribute
{
	public InspectorButtonAttribute(string methodName)
	{
	}
}
