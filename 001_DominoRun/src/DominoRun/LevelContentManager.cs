/*
 * Loads and saves a level with its blocks, platform tiles and special objects, through data
 * providers resolved from the service manager at construction. Load fills a new LevelContent for
 * the given level from the three item providers and leaves Theme unset. Save replaces the stored
 * content: inside a session opened from the level provider, it deletes the existing items of a
 * level that already has an id, writes the level, then stamps each item with the level id and
 * writes the items.
 */
using System;
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza;
using Taldaza.Data;

namespace DominoRun
{
	public class LevelContentManager
	{
		private ILevelDataProvider LevelDataProvider { get; set; }

		private IBlockDataProvider BlockDataProvider { get; set; }

		private IPlatformTilesDataProvider PlatformTilesDataProvider { get; set; }

		private ISpecialObjectsDataProvider SpecialObjectsDataProvider { get; set; }

		private IThemesDataProvider ThemesDataProvider { get; set; }

		public LevelContentManager()
		{
			LevelDataProvider = Singleton<ServiceManager>.Instance.Resolve<ILevelDataProvider>();
			BlockDataProvider = Singleton<ServiceManager>.Instance.Resolve<IBlockDataProvider>();
			PlatformTilesDataProvider = Singleton<ServiceManager>.Instance.Resolve<IPlatformTilesDataProvider>();
			SpecialObjectsDataProvider = Singleton<ServiceManager>.Instance.Resolve<ISpecialObjectsDataProvider>();
			ThemesDataProvider = Singleton<ServiceManager>.Instance.Resolve<IThemesDataProvider>();
		}

		public LevelContent Load(LevelData levelData)
		{
			// Only the level is checked for null; the lists are filled with whatever each
			// provider's GetAll returns.
			if (levelData == null) throw new ArgumentNullException("levelData");
			LevelContent levelContent = new LevelContent();
			levelContent.Level = levelData;
			levelContent.Blocks.AddRange(BlockDataProvider.GetAll(levelData));
			levelContent.PlatformTiles.AddRange(PlatformTilesDataProvider.GetAll(levelData));
			levelContent.SpecialObjects.AddRange(SpecialObjectsDataProvider.GetAll(levelData));

			return levelContent;
		}

		public void Save(LevelContent levelContent)
		{
			if (levelContent == null) throw new ArgumentNullException("levelContent");
			
			// Saves under levelContent.Level, so that property must be set, or the other overload
			// throws for a null level.
			Save(levelContent.Level, levelContent);
		}
		public void Save(LevelData levelData, LevelContent levelContent)
		{
			if (levelData == null) throw new ArgumentNullException("levelData");
			if (levelContent == null) throw new ArgumentNullException("levelContent");

			using (var session = LevelDataProvider.OpenSession())
			{
				// An id above 0 marks a level that is already stored, so its old items are deleted
				// before the new set is written. A level without an id skips deletion.
				if (levelData.ID > 0)
				{
					PlatformTilesDataProvider.DeleteByLevel(levelData);
					BlockDataProvider.DeleteByLevel(levelData);
					SpecialObjectsDataProvider.DeleteByLevel(levelData);
				}

				LevelDataProvider.AddOrUpdate(levelData);

				// The id is checked again after AddOrUpdate, so items are written only if the
				// level then has a positive id. Each item is stamped with that id before it is
				// written, which replaces whatever LevelID it carried.
				if (levelData.ID > 0)
				{
					levelContent.Blocks.ForEach(b => b.LevelID = levelData.ID);
					BlockDataProvider.AddOrUpdateRange(levelContent.Blocks);
					
					levelContent.PlatformTiles.ForEach(p => p.LevelID = levelData.ID);
					PlatformTilesDataProvider.AddOrUpdateRange(levelContent.PlatformTiles);

					levelContent.SpecialObjects.ForEach(s => s.LevelID = levelData.ID);
					SpecialObjectsDataProvider.AddOrUpdateRange(levelContent.SpecialObjects);
				}
			}
		}
	}
}
