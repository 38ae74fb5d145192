/*
 * Database update for version 1.0, which runs the main SQL resource and then the tutorials SQL
 * resource, in that order.
 */
using System;
using Taldaza.Data;
using Taldaza.Updates;

namespace DominoRun.Updates
{
	public class Update_v1_0_0_0 : BaseUpdate
	{
		VersionInfo _version = new VersionInfo(1, 0);


		public override VersionInfo Version
		{
			get
			{
				return _version;
			}
		}


		protected override void OnApply()
		{
			ExecuteSqlFromResource("Database/v1.0.0.0.sql");
			ExecuteSqlFromResource("Database/v1.0.0.0_Tutorials.sql");
		}
	}
}
