/*
 * Maps levels between the server shape, Webservice.LevelData, and the local embedded shape.
 * Downloading copies the shared fields, keeps the server ID as ReferenceID and refills block,
 * platform and special-object lists that the caller owns. Uploading copies the fields back,
 * restores the server ID from ReferenceID and attaches the given lists. Best times, scores, medals
 * and win and loss counts are reset on download and are not sent on upload.
 */
using System.Collections.Generic;
using DominoRun.Data.Embedded;
using DominoRun.Data.Webservice;
using UnityEngine;
using LevelData = DominoRun.Data.Webservice.LevelData;

namespace DominoRun.Data {
	public class WebserviceToLocalLevelConverter
	{
		#region Public methods

		/// <summary>
		/// The three lists are cleared and then filled from the server level, so anything they held
		/// before is lost. The new local record gets ID 0, Medal.None and empty Properties.
		/// </summary>
		public static DominoRun.Data.Embedded.LevelData Convert(DominoRun.Data.Webservice.LevelData levelData, ref List<BlockData> blocks, ref List<PlatformTileData> platforms, ref List<SpecialObjectData> specialObjects)
		{
			var res = new DominoRun.Data.Embedded.LevelData {
				ID = 0,
				AimMoves = levelData.AimMoves,
				AimTime = levelData.AimTime,
				Author = levelData.Author,
				BestMoves = 0,
				BestTime = 0,
				Description = levelData.Description,
				IsUnlocked = levelData.IsUnlocked,
				LostCount = 0,
				MaxPushes = levelData.MaxPushes,
				Name = levelData.Name,
				Medal = (int) Medal.None,
				OrderID = levelData.OrderID,
				Properties = string.Empty,
				ReferenceID = levelData.ID,
				Score = 0,
				SizeX = levelData.SizeX,
				SizeY = levelData.SizeY,
				ThemeID = levelData.ThemeID,
				WinCount = 0,
				WorldID = levelData.WorldID,
				Version = levelData.Version,
				Revision = levelData.Revision
			};

			blocks.Clear();
			blocks.AddRange(levelData.Blocks);

			platforms.Clear();
			platforms.AddRange(levelData.Platforms);

			specialObjects.Clear();
			specialObjects.AddRange(levelData.SpecialObjects);

			return res;
		}

		/// <summary>
		/// WorldID comes from serverWorldID rather than from the local record. A null Description
		/// is sent as an empty string, ratings start at 0 and IsVisible is always true.
		/// </summary>
		public static LevelData Convert(DominoRun.Data.Embedded.LevelData levelData, List<BlockData> blocks, List<PlatformTileData> platforms, List<SpecialObjectData> specialObjects, long serverWorldID)
		{
			var res = new LevelData {
				ID = levelData.ReferenceID,
				AimMoves = levelData.AimMoves,
				AimTime = levelData.AimTime,
				Author = levelData.Author,
				AverageRating = 0,
				Description = levelData.Description ?? string.Empty,
				IsUnlocked = levelData.IsUnlocked,
				MaxPushes = levelData.MaxPushes,
				Name = levelData.Name,
				OrderID = levelData.OrderID,
				RatingVotes = 0,
				SizeX = levelData.SizeX,
				SizeY = levelData.SizeY,
				ThemeID = levelData.ThemeID,
				WorldID = serverWorldID,
				IsVisible = true,
				Version = levelData.Version,
				Revision = levelData.Revision
			};

			res.Blocks.AddRange(blocks);
			res.Platforms.AddRange(platforms);
			res.SpecialObjects.AddRange(specialObjects);

			Debug.LogWarning("BlockCount>>>> " + res.Blocks.Count);

			return res;
		}

		#endregion
	}
}
