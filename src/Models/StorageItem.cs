/*
 * Represents an article with its references, breakdown codes, serial and lot numbers, unit,
 * quantity and default storage location. Read-only properties turn these raw fields into display
 * text through FormatHelper, computing it again on each read.
 */
using DPI.DPIFac.Mobile.Common.AppHelpers;
using DPI.DPIFac.Mobile.Common.Models;

namespace GarlaRio.Models;

public class StorageItem : IRefArticle, IVentilation, ISerialLot
{
	#region Article

	public string RefArticle { get; set; } = null!;
	public Guid? IdGroupeVentil { get; set; }
	public bool NumSerieRequis { get; set; }
	public bool NumLotRequis { get; set; }
	public string? CodeVentil1 { get; set; }
	public string? CodeVentil2 { get; set; }
	public string? CodeVentil3 { get; set; }
	public string? NumSerie { get; set; }
	public string? NumLot { get; set; }
	public string? RefArtFou { get; set; }
	public string? RefArtFab { get; set; }
	public string? Libelle { get; set; }
	public string? ImageUrl { get; set; }
	public string? Unite { get; set; }

	#endregion

	#region Casier & Quantity

	public decimal QuCas { get; set; }
	public string? CodeStockDef { get; set; }
	public string? CodeCasierDef { get; set; }

	#endregion

	#region Custom

	/// <summary>
	/// True whenever a breakdown group id is present, whatever the codes hold.
	/// </summary>
	public bool IsVentil => IdGroupeVentil.HasValue;
	/// <summary>
	/// Merges the internal, supplier and manufacturer references into one text.
	/// </summary>
	public string? References => FormatHelper.References(RefArticle, RefArtFou, RefArtFab);
	public string? LibelleVtl => FormatHelper.LibelleAndVentilText(Libelle, CodeVentil1, CodeVentil2, CodeVentil3);
	public string? LotSerialText => FormatHelper.SerialLotText(NumLot, NumSerie, false);
	public string CasierDefText => FormatHelper.CasierText(CodeStockDef, CodeCasierDef);
	/// <summary>
	/// The quantity uses "n0", which rounds to whole units with group separators in the current
	/// culture, so 1234 shows as "1,234" in en-US.
	/// </summary>
	public string UniteQuText => FormatHelper.LabelData(Unite, QuCas.ToString("n0"));

	#endregion
}
