/*
 * Disposable database that exposes an IOrm and is configured by filename, with an optional path.
 */
using System;
using Taldaza.Data;


namespace Taldaza.Unity.DataProviders.Orm
{
	public interface IDatabase : IDisposable
	{
		IOrm Orm
		{
			get;
		}

		void Configure(string filename);
		void Configure(string filename, string path);
	}
}
