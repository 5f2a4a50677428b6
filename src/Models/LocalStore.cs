/*
 * Holds the articles and bin chosen so far in public fields, shared app-wide through its singleton
 * registration.
 */
using DPI.DPIFac.Mobile.Common.Models;

namespace GarlaRio.Models;

public class LocalStore
{
	public IList<StorageItem>? ArtCasiers;
	public StorageItem? ArtCasier;
	public CasierQuStock? Casier;

	#region public properties

	/// <summary>
	/// The lifted comparison is false when ArtCasiers is null or empty.
	/// </summary>
	public bool HasArtCasiers => ArtCasiers?.Count > 0;

	#endregion


	#region public methods

	/// <summary>
	/// The returned bin is flagged as default, and its QuStock stays at 0.
	/// </summary>
	public CasierQuStock CreateCasierDef(StorageItem artCasier)
		=> new() { CodeStock = artCasier.CodeStockDef, CodeCasier = artCasier.CodeCasierDef, IsDefault = true };

	#endregion

}
