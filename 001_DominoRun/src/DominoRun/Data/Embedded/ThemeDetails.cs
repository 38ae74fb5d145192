/*
 * Builds a Theme from a ThemeData row and its detail rows. The details are copied into a new list.
 * Each row typed ParallaxLayer becomes a ParallaxLayerThemeDetail whose layer settings come from
 * parsing that row's Properties text. The Name of the first Music row becomes the playlist.
 */
using System.Collections.Generic;
using System.Linq;
using Taldaza;

namespace DominoRun.Data.Embedded
{
	public class ParallaxLayerThemeDetailProperties : BaseProperties
	{
		public ParallaxLayerThemeDetailProperties()
		{
		}

		public int Layer { get; set; }
		public string Resource { get; set; }
		public float ScrollingSpeedFactorX { get; set; }
		public float ScrollingSpeedFactorY { get; set; }
		public int AutoScrolling{get;set;}
		public float AutoScrollingSpeed{get;set;}
	}

	public class ParallaxLayerThemeDetail : ParallaxLayerThemeDetailProperties
	{
		/// <summary>
		/// Parse runs first on the Properties text; the row's ID, ThemeID, Type and raw Properties
		/// are then copied into properties with private setters.
		/// </summary>
		public ParallaxLayerThemeDetail(ThemeDetailData detail)
		{
			Parse(detail.Properties);
			ID = detail.ID;
			ThemeID = detail.ThemeID;
			Type = detail.Type;
			Properties = detail.Properties;

		}

		public long ID { get; private set; }
		public long ThemeID { get; private set; }
		public int Type { get; private set; }
		public string Properties { get; private set; }
	}

    public class Theme : ThemeData
    {
		public Theme(ThemeData theme, IList<ThemeDetailData> details) : base()
		{
			// Only ID, Background, Logo and Name are copied from the source theme.
			ID = theme.ID;
			Background = theme.Background;
			Logo = theme.Logo;
			Name = theme.Name;

            // Copying into a fresh list keeps later changes to the caller's list out of the theme.
            // A null details list throws in AddRange.
            Details = new List<ThemeDetailData>();
            Details.AddRange(details);

			ParallaxLayerDetails = new List<ParallaxLayerThemeDetail> ();
			ParallaxLayerDetails.AddRange (Details.Where (d => d.Type == (int)ThemeDetailType.ParallaxLayer).Select (d => new ParallaxLayerThemeDetail(d)));

			var playlistDetailData = Details.FirstOrDefault (d => d.Type == (int)ThemeDetailType.Music);
			// Only the first Music row counts. With no Music row the playlist is the empty string,
			// never null.
			Playlist = playlistDetailData != null ? playlistDetailData.Name : string.Empty;
		}

		public List<ThemeDetailData> Details { get; private set; }

		public List<ParallaxLayerThemeDetail> ParallaxLayerDetails { get; private set; }

		public string Playlist { get; set; }
    }
}
