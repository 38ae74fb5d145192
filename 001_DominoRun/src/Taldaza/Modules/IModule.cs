/*
 * Module contract with a Guid ID, a name and a list of dependency Guids.
 */
using System;
using System.Collections.Generic;


namespace Taldaza.Modules
{
	public interface IModule
	{
		Guid ID
		{
			get;
		}
		string Name
		{
			get;
		}
		IList<Guid> Dependencies
		{
			get;
		}
	}
}
