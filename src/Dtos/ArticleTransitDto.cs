/*
 * Carries one article line in transit: its position, references, breakdown codes, serial and lot
 * data, unit, quantity and default storage location, with flags for whether serial or lot numbers
 * are required and whether an image exists.
 */
namespace GarlaRio.Dtos;

public class ArticleTransitDto
{
	public int IdePos { get; set; }
	/// <summary>
	/// The null-forgiving initializer only silences the nullable warning, so RefArticle stays null
	/// until it is set.
	/// </summary>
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
	public bool HasImage { get; set; }
	public string? Unite { get; set; }
	public decimal QuCas { get; set; }
	public string? CodeStockDef { get; set; }
	public string? CodeCasierDef { get; set; }
}
