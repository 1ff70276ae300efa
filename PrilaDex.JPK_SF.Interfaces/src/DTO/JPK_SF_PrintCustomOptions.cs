/*
 * Serializable print settings, stored under the PrintOptions XML root, implementing
 * IJPK_SF_PrintCustomOptions with defaults for margins, orientation, paper, scale and centering.
 * Clone builds a default instance and overwrites it through CopyFrom, which accepts any
 * implementation of the interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Xml.Serialization;
using PrilaDex.JPK_SF.Interfaces.Services;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable]
    [XmlRoot("PrintOptions")]
    public class JPK_SF_PrintCustomOptions: IJPK_SF_PrintCustomOptions
	{
        /// <summary>
        /// Sheet selection stays out of XML and is not touched by CopyFrom, so a clone leaves it
        /// null.
        /// </summary>
        [XmlIgnore]
        public virtual IEnumerable<Tuple<string,bool,int>> SelectedSheets { get; set; }
        
        public bool AdjustSheetFormatToPaperWidth { get; set; } = true;

        public bool UseOptionsToAllSheets { get; set; } = true;

        /// <summary>
        /// Also kept out of XML; it defaults to an empty array, and because CopyFrom reads its
        /// length, it must not be null on the source.
        /// </summary>
        [XmlIgnore]
        public string[] SkipedColumns { get; set; } = new string[] { };

        public float LeftMargin { get; set; } = 10;
        public float TopMargin { get; set; } = 22;
        public float RightMargin { get; set; } = 10;
        public float BottomMargin { get; set; } = 22;
        public float HeaderMargin { get; set; } = 7;
        public float FooterMargin { get; set; } = 7;
        public bool PortraitOrientation { get; set; } = true;
        /// <summary>
        /// Stored as the enum member's name, A4 by default.
        /// </summary>
        public string PaperType { get; set; } = PaperKind.A4.ToString();
        public int Scale { get; set; } = 75;
        public bool CenterHorizontally { get; set; } = true;
        public bool CenterVertically { get; set; }
        /// <summary>
        /// Six empty strings by default; CopyFrom takes whatever length the source has.
        /// </summary>
        public string[] HeaderFooter { get; set; } = new string[] { "", "", "", "", "", "" };

        public JPK_SF_PrintCustomOptions()
		{
		}

		public JPK_SF_PrintCustomOptions Clone()
		{
			JPK_SF_PrintCustomOptions p = new JPK_SF_PrintCustomOptions();
			p.CopyFrom(this);
			return p;
		}

		public void CopyFrom(IJPK_SF_PrintCustomOptions src)
		{
			this.AdjustSheetFormatToPaperWidth = src.AdjustSheetFormatToPaperWidth;
			this.UseOptionsToAllSheets = src.UseOptionsToAllSheets;
			
			// Arrays are copied into new arrays, so changing a clone's entries leaves the source
			// intact.
			this.SkipedColumns = new string[src.SkipedColumns.Length];
			src.SkipedColumns.CopyTo(this.SkipedColumns, 0);
			
			this.LeftMargin = src.LeftMargin;
			this.TopMargin = src.TopMargin;
			this.RightMargin = src.RightMargin;
			this.BottomMargin = src.BottomMargin;
			this.HeaderMargin = src.HeaderMargin;
			this.FooterMargin = src.FooterMargin;
			this.PortraitOrientation = src.PortraitOrientation;
			this.PaperType = src.PaperType;
			this.Scale = src.Scale;
			this.CenterHorizontally = src.CenterHorizontally;
			this.CenterVertically = src.CenterVertically;

			this.HeaderFooter = new string[src.HeaderFooter.Length];
			src.HeaderFooter.CopyTo(this.HeaderFooter, 0);
		}
	}
}
