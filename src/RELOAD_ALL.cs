/*
 * Reloads configuration across the program: the main form and then each component re-read their
 * settings in turn, and the main form's status list is then rebuilt with rows showing the
 * application version, the Subiekt version, the chosen entity and the chosen warehouse.
 */
namespace LanveRen
{
	internal class RELOAD_ALL
	{
		public void RELOAD()
		{
			// odswiezenie konfiguracji
			MainForm.TheMainForm.READ_SETUP();

			// przeladowanie danych
			DBASE DBASE = new DBASE();
			// Each instance is discarded right after READ_SETUP; for SEND and PLAY_SOUND the
			// loaded values still take effect because they are stored in static fields.
			DBASE.READ_SETUP();

			// odswiezamy konfiguracje subiekta i klienta
			SEND SEND = new SEND();			
			SEND.READ_SETUP();

			// przeladowanie danych
			UPDATE_TOWAR TOWARY = new UPDATE_TOWAR();
			TOWARY.READ_SETUP();

			// przeladowanie wersji subiekta
			SUBIEKT_WERSJA SUBIEKT_WERSJA = new SUBIEKT_WERSJA();			
			SUBIEKT_WERSJA.READ_SETUP();

			// przeladowanie danych
			PARAGON PARAGON = new PARAGON();			
			PARAGON.READ_SETUP();

			// przeladowanie danych
			ZAMOWIENIE ZAMOWIENIE = new ZAMOWIENIE();			
			ZAMOWIENIE.READ_SETUP();

			// przeladowanie ustawien dzwieku
			PLAY_SOUND PLAY_SOUND = new PLAY_SOUND();			
			PLAY_SOUND.READ_SETUP();

			// przeladowanie danych
			SHOP_DATA SHOP_DATA = new SHOP_DATA();			
			SHOP_DATA.READ_SETUP();

			// status - przygotuj konto
			MainForm.TheMainForm.dane.prepare_list_main();
			// Rows are pipe-separated label|description|value strings, added only after
			// prepare_list_main.
			MainForm.TheMainForm.dane.LIST_ADD("Wersja aplikacji|Identyfikuje aktualną wersję programu|" + MainForm.UPDATER_VERSION);
            MainForm.TheMainForm.dane.LIST_ADD("Wersja subiekta|Ustawiona wersja programu Subiekt GT|" + MainForm.TheMainForm.INI_wersja_subiekta);
            MainForm.TheMainForm.dane.LIST_ADD("Podmiot|Wybrany domyślny podmiot|" + MainForm.TheMainForm.INI_subiekt_baza);
            MainForm.TheMainForm.dane.LIST_ADD("Magazyn|Wybrany domyślny magazyn|" + MainForm.TheMainForm.INI_subiekt_magazyn_nazwa);

		}


	}
}
