/*
 * Pairs a stock code and bin code with a stock quantity and a default flag, and builds display
 * text from them.
 */
using DPI.DPIFac.Mobile.Common.AppHelpers;

namespace GarlaRio.Models;

public class CasierQuStock
{
	public string CodeStock { get; set; } = null!;
	public string CodeCasier { get; set; } = null!;
	public bool IsDefault { get; set; }
	public decimal QuStock { get; set; }
	public string CasierText => FormatHelper.CasierText(CodeStock, CodeCasier);
	/// <summary>
	/// Unlike CasierText, this also passes IsDefault to the formatter; both are recomputed on every
	/// read.
	/// </summary>
	public string CasierTextFull => FormatHelper.CasierText(CodeStock, CodeCasier, IsDefault);
}
