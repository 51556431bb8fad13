// Stand-in for the ERP's automation API (InsERT / Interop.InsERT): only the members that
// ZAMOWIENIE.MM_MoveSubiekt calls. It is no ERP: Zapisz() writes the move into the ERP database
// named by the server, user, password and database it was given, one dok__Dokument row for the
// move and one dok_Pozycja row per position, and nothing more.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Interop.InsERT
{
}

namespace InsERT
{
	public enum ProduktEnum { gtaProduktSubiekt = 1 }

	public enum AutentykacjaEnum { gtaAutentykacjaWindows = 1, gtaAutentykacjaMieszana = 2 }

	public interface GT
	{
		ProduktEnum Produkt { get; set; }
		string Serwer { get; set; }
		AutentykacjaEnum Autentykacja { get; set; }
		string Uzytkownik { get; set; }
		string UzytkownikHaslo { get; set; }
		string Baza { get; set; }
		string Operator { get; set; }
		string OperatorHaslo { get; set; }
		object Uruchom(int dopasuj, int tryb);
	}

	public class GTClass : GT
	{
		public ProduktEnum Produkt { get; set; }
		public string Serwer { get; set; }
		public AutentykacjaEnum Autentykacja { get; set; }
		public string Uzytkownik { get; set; }
		public string UzytkownikHaslo { get; set; }
		public string Baza { get; set; }
		public string Operator { get; set; }
		public string OperatorHaslo { get; set; }

		/// <summary>
		/// This stub ignores both arguments, the authentication kind and the operator login, and
		/// only builds a SQL Server login string from the server, database, user and password. The
		/// real call starts the ERP itself and logs the operator in.
		/// </summary>
		public object Uruchom(int dopasuj, int tryb)
		{
			return new Subiekt("Server=" + Serwer + ";Database=" + Baza + ";User ID=" + Uzytkownik + ";Password=" + UzytkownikHaslo + ";");
		}
	}

	public class Okno
	{
		public bool Widoczne { get; set; }
	}

	public class Subiekt
	{
		internal readonly string polaczenie;
		public Okno Okno { get; private set; }
		public SuDokumentyManager SuDokumentyManager { get; private set; }

		internal Subiekt(string polaczenie)
		{
			this.polaczenie = polaczenie;
			Okno = new Okno();
			SuDokumentyManager = new SuDokumentyManager(this);
		}
	}

	public class SuDokumentyManager
	{
		private readonly Subiekt subiekt;

		internal SuDokumentyManager(Subiekt subiekt)
		{
			this.subiekt = subiekt;
		}

		/// <summary>A new warehouse move (MM, dok_Typ 13).</summary>
		public SuDokument DodajMM()
		{
			return new SuDokument(subiekt.polaczenie, 13);
		}
	}

	public class SuPozycje
	{
		internal readonly List<SuPozycja> lista = new List<SuPozycja>();

		public object Dodaj(int towarId)
		{
			SuPozycja p = new SuPozycja(towarId);
			lista.Add(p);
			return p;
		}
	}

	public class SuPozycja
	{
		public int TowarId { get; private set; }
		public object IloscJm { get; set; }

		internal SuPozycja(int towarId)
		{
			TowarId = towarId;
		}
	}

	public class SuDokument
	{
		private readonly string polaczenie;
		private readonly int typ;

		public DateTime DataMagazynowa { get; set; }
		public DateTime DataOtrzymania { get; set; }
		public DateTime DataWystawienia { get; set; }
		public string MiejsceWystawienia { get; set; }
		public string Uwagi { get; set; }
		public int MagazynNadawczyId { get; set; }
		public int MagazynOdbiorczyId { get; set; }
		public SuPozycje Pozycje { get; private set; }

		internal SuDokument(string polaczenie, int typ)
		{
			this.polaczenie = polaczenie;
			this.typ = typ;
			Pozycje = new SuPozycje();
		}

		/// <summary>Writes the document and its positions; failures throw.</summary>
		public void Zapisz()
		{
			using (SqlConnection c = new SqlConnection(polaczenie))
			{
				c.Open();
				int dokId = NastepneId(c, "dok__Dokument");
				SqlCommand d = new SqlCommand("INSERT INTO dok__Dokument(dok_Id,dok_Typ,dok_MagId,dok_DoMagId,dok_Uwagi,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_DataOtrzym) VALUES(@id,@typ,@mag,@domag,@uwagi,@msc,@wyst,@magd,@otrz)", c);
				d.Parameters.AddWithValue("@id", dokId);
				d.Parameters.AddWithValue("@typ", typ);
				d.Parameters.AddWithValue("@mag", MagazynNadawczyId);
				d.Parameters.AddWithValue("@domag", MagazynOdbiorczyId);
				d.Parameters.AddWithValue("@uwagi", Uwagi ?? "");
				d.Parameters.AddWithValue("@msc", MiejsceWystawienia ?? "");
				d.Parameters.AddWithValue("@wyst", DataWystawienia);
				d.Parameters.AddWithValue("@magd", DataMagazynowa);
				d.Parameters.AddWithValue("@otrz", DataOtrzymania);
				d.ExecuteNonQuery();
				int lp = 0;
				foreach (SuPozycja p in Pozycje.lista)
				{
					SqlCommand q = new SqlCommand("INSERT INTO dok_Pozycja(ob_Id,ob_DokHanId,ob_DokMagId,ob_TowId,ob_Ilosc,ob_IloscMag,ob_DokHanLp) VALUES(@id,@dok,@dok,@tow,@il,@il,@lp)", c);
					q.Parameters.AddWithValue("@id", NastepneId(c, "dok_Pozycja"));
					q.Parameters.AddWithValue("@dok", dokId);
					q.Parameters.AddWithValue("@tow", p.TowarId);
					q.Parameters.AddWithValue("@il", Convert.ToDouble(p.IloscJm));
					q.Parameters.AddWithValue("@lp", ++lp);
					q.ExecuteNonQuery();
				}
			}
		}

		/// <summary>The next id from the ERP's counters (ins_ident), which it advances.</summary>
		private static int NastepneId(SqlConnection c, string tabela)
		{
			SqlCommand s = new SqlCommand("SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa=@n", c);
			s.Parameters.AddWithValue("@n", tabela);
			int id = Convert.ToInt32(s.ExecuteScalar());
			SqlCommand u = new SqlCommand("UPDATE ins_ident SET ido_wartosc=@w WHERE ido_nazwa=@n", c);
			u.Parameters.AddWithValue("@w", id + 1);
			u.Parameters.AddWithValue("@n", tabela);
			u.ExecuteNonQuery();
			return id;
		}
	}
}
