/*
 * Empty marker attribute; any meaning comes from code that reads it through reflection.
 */
using System;

public class TSServerAttribute : Attribute
{
	public TSServerAttribute()
	{}
}
