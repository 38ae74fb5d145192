/*
 * Base for the game's database updates. OnPrepare takes the shared ORM instance, which the SQL
 * helpers need, so they work only after preparation. Scripts can be run from a Unity text resource
 * or as a string, each in its own ORM session.
 */
using System;
using Taldaza.Data;
using UnityEngine;

namespace DominoRun.Updates
{
	public abstract class BaseUpdate : Taldaza.Updates.BaseUpdate
	{
		protected Taldaza.Data.IOrm Orm
		{
			get;
			private set;
		}


		protected override void OnPrepare()
		{
			base.OnPrepare();

			// Orm stays null until this runs, so ExecuteSql cannot be used before OnPrepare.
			Orm = OrmHelperSingleton.Instance.Orm;
		}


		protected void ExecuteSqlFromResource(string resourceName)
		{
			if (String.IsNullOrEmpty(resourceName))
			{
				throw new ArgumentException("Input cannot be null or empty.", "resourceName");
			}

			TextAsset textAsset = Resources.Load<TextAsset>(resourceName);

			if (textAsset == null)
			{
				throw new InvalidOperationException("Resource could not be found.");
			}

			ExecuteSql(textAsset.text);
		}

		protected void ExecuteSql(string sql)
		{
			// Each call opens its own session and disposes it when the SQL has run.
			using (ISession session = Orm.SessionManager.OpenSession())
			{
				session.ExecuteSql(sql);
			}
		}
	}
}
