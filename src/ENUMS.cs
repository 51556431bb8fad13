namespace LanveRen
{
	/// <summary>Document types (dok_Typ) and the document kinds of typ_dokumentu.</summary>
	public enum dok
	{
		zamowienie_brutto = 0,
		rachunek = 1,
		paragon = 21
	}

	/// <summary>Document subtypes (dok_Podtyp).</summary>
	public enum pdt
	{
		retail = 1
	}

	/// <summary>Price kinds of a document (dok_CenyTyp).</summary>
	public enum ctpd
	{
		ceny_sprzedazy = 0
	}

	/// <summary>Category groups (NOWA_KAT).</summary>
	public enum dt
	{
		ee_dokumenty_kategoria = 0
	}

	/// <summary>VAT operation kinds (dok_RodzajOperacjiVat).</summary>
	public enum opvat
	{
		sprzedaz_krajowa = 0
	}

	/// <summary>Currency settings of a document.</summary>
	public enum subiekt
	{
		laczny_przelicznik_pol_iloczyn = 1,
		kurs_dzienny = 1
	}
}
