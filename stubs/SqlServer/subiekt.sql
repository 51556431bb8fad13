-- The ERP database of the SQL Server stand-in, in its plainest working form: only the tables and
-- columns that LanveRen uses (column types as SQL Server declares them), and a small sample data set.
-- LanveRen creates its own ElreLor_* tables and triggers itself (DBASE.CREATE_TRIGGER_TWTOWAR).

CREATE TABLE dok__Dokument(
  dok_Id int,
  dok_Algorytm int,
  dok_CenyDataKursu datetime,
  dok_CenyIdBanku int,
  dok_CenyKurs money,
  dok_CenyLiczbaJednostek int,
  dok_CenyNarzut money,
  dok_CenyPoziom int,
  dok_CenyRodzajKursu int,
  dok_CenyTyp int,
  dok_DataMag datetime,
  dok_DataWyst datetime,
  dok_DataZakonczenia datetime,
  dok_DoDokDataWyst datetime,
  dok_DoDokId int,
  dok_DoDokNrPelny varchar(255),
  dok_JestRuchMag bit,
  dok_JestVatAuto bit,
  dok_JestZmianaDatyDokKas bit,
  dok_KatId int,
  dok_KwDoZaplaty money,
  dok_KwGotowka money,
  dok_KwKarta money,
  dok_KwKredyt money,
  dok_KwReszta money,
  dok_KwWartosc money,
  dok_MagId int,
  dok_MscWyst varchar(255),
  dok_Nr int,
  dok_NrPelny varchar(255),
  dok_NrPelnyOryg varchar(255),
  dok_NrRoz bit,
  dok_OdbiorcaAdreshId int,
  dok_OdbiorcaId int,
  dok_PersonelId int,
  dok_PlatTermin datetime,
  dok_PlatnikAdreshId int,
  dok_PlatnikId int,
  dok_Podtyp int,
  dok_Podtytul varchar(255),
  dok_RabatProc money,
  dok_RodzajOperacjiVat int,
  dok_Rozliczony bit,
  dok_Status int,
  dok_StatusEx int,
  dok_StatusFiskal int,
  dok_StatusKsieg int,
  dok_TerminRealizacji datetime,
  dok_Typ int,
  dok_Tytul varchar(255),
  dok_Uwagi varchar(500),
  dok_Waluta varchar(255),
  dok_WalutaDataKursu datetime,
  dok_WalutaIdBanku int,
  dok_WalutaKurs money,
  dok_WalutaLiczbaJednostek int,
  dok_WalutaRodzajKursu int,
  dok_WartBrutto money,
  dok_WartMag money,
  dok_WartMagP money,
  dok_WartMagR money,
  dok_WartNetto money,
  dok_WartOpWyd money,
  dok_WartOpZwr money,
  dok_WartTwBrutto money,
  dok_WartTwNetto money,
  dok_WartUsBrutto money,
  dok_WartUsNetto money,
  dok_WartVat money,
  dok_Wystawil int,
  dok_DoMagId int,
  dok_DataOtrzym datetime,
  dok_Uzytkownik varchar(255)
);
CREATE TABLE dok_Pozycja(
  ob_Id int,
  ob_CenaBrutto money,
  ob_CenaMag money,
  ob_CenaNetto money,
  ob_CenaWaluta money,
  ob_DokHanId int,
  ob_DokHanLp int,
  ob_DokMagId int,
  ob_DokMagLp int,
  ob_Ilosc money,
  ob_IloscMag money,
  ob_KategoriaId int,
  ob_MagId int,
  ob_NumerSeryjny varchar(255),
  ob_Opis varchar(255),
  ob_Rabat money,
  ob_TowId int,
  ob_TowRodzaj int,
  ob_VatId int,
  ob_VatProc money,
  ob_WartBrutto money,
  ob_WartMag money,
  ob_WartNetto money,
  ob_WartVat money,
  ob_Znak int,
  ob_jm varchar(255)
);
CREATE TABLE dok_MagRuch(
  mr_Id int,
  mr_Cena money,
  mr_Data datetime,
  mr_DoId int,
  mr_Ilosc money,
  mr_MagId int,
  mr_PozId int,
  mr_Pozostalo money,
  mr_SeriaId int,
  mr_TowId int
);
CREATE TABLE dok_vat(
  vt_Id int,
  vt_DokId int,
  vt_VatId int,
  vt_VatProc money,
  vt_WartBrutto money,
  vt_WartNetto money,
  vt_WartVat money
);
CREATE TABLE nz__Finanse(
  nzf_Id int,
  nzf_Data datetime,
  nzf_DataOstatniejSplaty datetime,
  nzf_DlaNieznany bit,
  nzf_GenerujTytulem bit,
  nzf_IdAdresu int,
  nzf_IdDokumentAuto int,
  nzf_IdHistoriiAdresu int,
  nzf_IdKasy int,
  nzf_IdKategorii int,
  nzf_IdObiektu int,
  nzf_IdRachObiekt int,
  nzf_IdRachunku int,
  nzf_IdRachunkuHist int,
  nzf_IdWaluty varchar(3),
  nzf_IdWystawil int,
  nzf_Import bit,
  nzf_Kurs money,
  nzf_LiczbaJednostek int,
  nzf_Numer int,
  nzf_NumerPelny varchar(255),
  nzf_Podtyp int,
  nzf_Program int,
  nzf_RodzajKursu int,
  nzf_Splata money,
  nzf_SplataWaluta money,
  nzf_Status int,
  nzf_StopaOdsetek money,
  nzf_TerminPlatnosci datetime,
  nzf_Typ int,
  nzf_TypObiektu int,
  nzf_TypOdsetek int,
  nzf_TypPrzelewu varchar(255),
  nzf_Tytulem varchar(255),
  nzf_Wartosc money,
  nzf_WartoscPierwotna money,
  nzf_WartoscPierwotnaWaluta money,
  nzf_WartoscWaluta money,
  nzf_Wystawil int,
  nzf_Zaliczka bit,
  nzf_Zrodlo int
);
CREATE TABLE nz_FinanseSplata(
  nzs_Id int,
  nzs_Auto bit,
  nzs_Data datetime,
  nzs_IdDlugu int,
  nzs_IdSplaty int,
  nzs_IdWaluty varchar(3),
  nzs_IdWalutyDlugu varchar(3),
  nzs_Typ int,
  nzs_WartoscWaluta money,
  nzs_WartoscWalutaDlugu money
);
CREATE TABLE tw__Towar(
  tw_Id int,
  tw_Charakter text,
  tw_CzasDostawy int,
  tw_DostSymbol varchar(255),
  tw_IdGrupa int,
  tw_IdKrajuPochodzenia int,
  tw_IdOpakowanie int,
  tw_IdProducenta int,
  tw_IdVatSp int,
  tw_JednMiary varchar(255),
  tw_JednMiarySprz int,
  tw_Masa money,
  tw_Nazwa varchar(255),
  tw_PKWiU varchar(255),
  tw_PodstKodKresk varchar(255),
  tw_Pole1 varchar(255),
  tw_Pole2 varchar(255),
  tw_Pole3 varchar(255),
  tw_Pole4 varchar(255),
  tw_Pole5 varchar(255),
  tw_Pole6 varchar(255),
  tw_Pole7 varchar(255),
  tw_Pole8 varchar(255),
  tw_Rodzaj int,
  tw_SWW varchar(255),
  tw_SklepInternet bit,
  tw_Symbol varchar(255),
  tw_Uwagi text,
  tw_WWW varchar(255),
  tw_opis text,
  tw_zablokowany bit
);
CREATE TABLE tw_Cena(
  tc_IdTowar int,
  tc_CenaNetto0 money,
  tc_CenaNetto1 money,
  tc_CenaNetto2 money,
  tc_CenaNetto3 money,
  tc_CenaNetto4 money,
  tc_CenaNetto5 money,
  tc_CenaNetto6 money,
  tc_CenaNetto7 money,
  tc_CenaNetto8 money,
  tc_CenaNetto9 money,
  tc_CenaNetto10 money,
  tc_CenaBrutto0 money,
  tc_CenaBrutto1 money,
  tc_CenaBrutto2 money,
  tc_CenaBrutto3 money,
  tc_CenaBrutto4 money,
  tc_CenaBrutto5 money,
  tc_CenaBrutto6 money,
  tc_CenaBrutto7 money,
  tc_CenaBrutto8 money,
  tc_CenaBrutto9 money,
  tc_CenaBrutto10 money
);
CREATE TABLE tw_Stan(
  st_TowId int,
  st_MagId int,
  st_Stan money,
  st_StanRez money
);
CREATE TABLE tw_ZdjecieTw(
  zd_Id int,
  zd_Glowne bit,
  zd_IdTowar int,
  zd_Zdjecie image
);
CREATE TABLE tw_Parametr(
  twp_Id int,
  twp_Nazwa1 varchar(255),
  twp_Nazwa2 varchar(255),
  twp_Nazwa3 varchar(255),
  twp_Nazwa4 varchar(255),
  twp_Nazwa5 varchar(255),
  twp_Nazwa6 varchar(255),
  twp_Nazwa7 varchar(255),
  twp_Nazwa8 varchar(255),
  twp_NazwaCeny1 varchar(255),
  twp_NazwaCeny2 varchar(255),
  twp_NazwaCeny3 varchar(255),
  twp_NazwaCeny4 varchar(255),
  twp_NazwaCeny5 varchar(255),
  twp_NazwaCeny6 varchar(255),
  twp_NazwaCeny7 varchar(255),
  twp_NazwaCeny8 varchar(255),
  twp_NazwaCeny9 varchar(255),
  twp_NazwaCeny10 varchar(255)
);
CREATE TABLE tw_CechaTw(
  cht_IdTowar int,
  cht_IdCecha int
);
CREATE TABLE sl_CechaTw(
  ctw_Id int,
  ctw_Nazwa varchar(255)
);
CREATE TABLE sl_GrupaTw(
  grt_Id int,
  grt_Nazwa varchar(255)
);
CREATE TABLE sl_GrupaKh(
  grk_Id int,
  grk_Nazwa varchar(255)
);
CREATE TABLE sl_StawkaVAT(
  vat_Id int,
  vat_Stawka money,
  vat_Nazwa varchar(255)
);
CREATE TABLE sl_Magazyn(
  mag_Id int,
  mag_Glowny bit,
  mag_Nazwa varchar(255),
  mag_Opis varchar(255),
  mag_Symbol varchar(255)
);
CREATE TABLE sl_Wojewodztwo(
  woj_Id int,
  woj_Nazwa varchar(255)
);
CREATE TABLE sl_Panstwo(
  pa_Id int,
  pa_KodPanstwaUE varchar(255),
  pa_Nazwa varchar(255)
);
CREATE TABLE sl_KrajPochodzenia(
  krp_Id int,
  krp_Nazwa varchar(255)
);
CREATE TABLE sl_Kategoria(
  kat_Id int,
  kat_Nazwa varchar(255),
  kat_Podtytul varchar(255),
  kat_Typ int
);
CREATE TABLE kh__Kontrahent(
  kh_Id int,
  kh_EMail varchar(255),
  kh_IdGrupa int,
  kh_Imie varchar(255),
  kh_Nazwisko varchar(255),
  kh_OdbDet bit,
  kh_Osoba bit,
  kh_REGON varchar(255),
  kh_Rodzaj int,
  kh_Symbol varchar(255),
  kh_Zablokowany bit
);
CREATE TABLE adr__Ewid(
  adr_Id int,
  adr_Adres varchar(255),
  adr_Faks varchar(255),
  adr_IdObiektu int,
  adr_IdPanstwo int,
  adr_IdWojewodztwo int,
  adr_Kod varchar(255),
  adr_Miejscowosc varchar(255),
  adr_NIP varchar(255),
  adr_Nazwa varchar(255),
  adr_NazwaPelna varchar(255),
  adr_NrDomu varchar(255),
  adr_NrLokalu varchar(255),
  adr_Symbol varchar(255),
  adr_Telefon varchar(255),
  adr_TypAdresu int,
  adr_Ulica varchar(255)
);
CREATE TABLE adr_Historia(
  adrh_Id int,
  adrh_IdAdresu int,
  adrh_Nazwa varchar(255),
  adrh_NazwaPelna varchar(255),
  adrh_Ulica varchar(255),
  adrh_NrDomu varchar(255),
  adrh_NrLokalu varchar(255),
  adrh_Kod varchar(255),
  adrh_Miejscowosc varchar(255),
  adrh_NIP varchar(255)
);
CREATE TABLE rb__RachBankowy(
  rb_Id int,
  rb_IdObiektu int,
  rb_Podstawowy bit
);
CREATE TABLE dks_Kasa(
  ks_Id int,
  ks_Symbol varchar(255),
  ks_Nazwa varchar(255)
);
CREATE TABLE nr_Parametr(
  np_NrMiesiac bit,
  np_NrRok bit,
  np_NrRoz bit,
  np_NrSymbolRej bit,
  np_Typ int
);
CREATE TABLE dok_Parametr(
  dkp_KasaKatId int,
  dkp_Podtyp int,
  dkp_Typ int,
  dkp_WZKatId int
);
CREATE TABLE su_Parametr(
  su_Id int,
  su_Algorytm int
);
CREATE TABLE ins_ident(
  ido_nazwa varchar(255),
  ido_wartosc int
);
CREATE TABLE pw_Dane(
  pwd_Id int,
  pwd_IdObiektu int,
  pwd_TypObiektu int,
  pwd_Data01 datetime,
  pwd_Data02 datetime,
  pwd_Data03 datetime,
  pwd_Data04 datetime,
  pwd_Data05 datetime,
  pwd_Data06 datetime,
  pwd_Data07 datetime,
  pwd_Data08 datetime,
  pwd_Data09 datetime,
  pwd_Data10 datetime,
  pwd_Liczba1 money,
  pwd_Liczba2 money,
  pwd_Liczba3 money,
  pwd_Liczba4 money,
  pwd_Liczba5 money,
  pwd_Liczba6 money,
  pwd_Liczba7 money,
  pwd_Liczba8 money,
  pwd_Liczba9 money,
  pwd_Liczba10 money,
  pwd_Tekst1 varchar(255),
  pwd_Tekst2 varchar(255),
  pwd_Tekst3 varchar(255),
  pwd_Tekst4 varchar(255),
  pwd_Tekst5 varchar(255),
  pwd_Tekst6 varchar(255),
  pwd_Tekst7 varchar(255),
  pwd_Tekst8 varchar(255),
  pwd_Tekst9 varchar(255),
  pwd_Tekst10 varchar(255),
  pwd_Kwota1 money,
  pwd_Kwota2 money,
  pwd_Kwota3 money,
  pwd_Kwota4 money,
  pwd_Kwota5 money,
  pwd_Kwota6 money,
  pwd_Kwota7 money,
  pwd_Kwota8 money,
  pwd_Kwota9 money,
  pwd_Kwota10 money,
  pwd_Fk1 int,
  pwd_Fk2 int,
  pwd_Fk3 int,
  pwd_Fk4 int,
  pwd_Fk5 int,
  pwd_Fk6 int,
  pwd_Fk7 int,
  pwd_Fk8 int,
  pwd_Fk9 int,
  pwd_Fk10 int
);
CREATE TABLE pw_Pole(
  pwp_Pole varchar(255),
  pwp_Select text,
  pwp_Typ int,
  pwp_TypObiektu int
);

INSERT INTO sl_Magazyn(mag_Id,mag_Symbol,mag_Nazwa,mag_Glowny,mag_Opis) VALUES(1,'MAG','Magazyn główny',1,'Magazyn główny firmy'),(2,'SKL','Magazyn sklepowy',0,'Magazyn przy sklepie');
INSERT INTO sl_StawkaVAT(vat_Id,vat_Stawka,vat_Nazwa) VALUES(100,23,'23%'),(101,8,'8%'),(102,5,'5%'),(103,0,'0%');
INSERT INTO sl_GrupaTw(grt_Id,grt_Nazwa) VALUES(1,'Podstawowa'),(2,'Elektronika'),(3,'Usługi');
INSERT INTO sl_GrupaKh(grk_Id,grk_Nazwa) VALUES(1,'Podstawowa');
INSERT INTO sl_CechaTw(ctw_Id,ctw_Nazwa) VALUES(1,'Nowość'),(2,'Promocja');
INSERT INTO sl_Wojewodztwo(woj_Id,woj_Nazwa) VALUES(1,'dolnośląskie'),(7,'mazowieckie'),(16,'zachodniopomorskie');
INSERT INTO sl_Panstwo(pa_Id,pa_Nazwa,pa_KodPanstwaUE) VALUES(1,'Polska','PL'),(2,'Niemcy','DE');
INSERT INTO sl_KrajPochodzenia(krp_Id,krp_Nazwa) VALUES(1,'Polska');
INSERT INTO dks_Kasa(ks_Id,ks_Symbol,ks_Nazwa) VALUES(1,'KG','Kasa główna');
INSERT INTO nr_Parametr(np_Typ,np_NrRoz,np_NrSymbolRej,np_NrMiesiac,np_NrRok) VALUES(10,0,0,0,1),(11,0,0,0,1),(13,0,0,0,1),(15,0,0,0,1),(16,0,0,0,1),(17,0,0,0,1),(21,0,0,0,1),(39,0,0,0,1);
INSERT INTO su_Parametr(su_Id,su_Algorytm) VALUES(1,0);
INSERT INTO tw_Parametr(twp_Id,twp_Nazwa1,twp_Nazwa2,twp_Nazwa3,twp_Nazwa4,twp_Nazwa5,twp_Nazwa6,twp_Nazwa7,twp_Nazwa8,twp_NazwaCeny1,twp_NazwaCeny2,twp_NazwaCeny3,twp_NazwaCeny4,twp_NazwaCeny5,twp_NazwaCeny6,twp_NazwaCeny7,twp_NazwaCeny8,twp_NazwaCeny9,twp_NazwaCeny10)
  VALUES(1,'Kolor','Rozmiar','Materiał','Pole 4','Pole 5','Pole 6','Pole 7','Pole 8','Detaliczna','Hurtowa','Specjalna','Cena 4','Cena 5','Cena 6','Cena 7','Cena 8','Cena 9','Cena 10');
INSERT INTO sl_Kategoria(kat_Id,kat_Nazwa,kat_Typ,kat_Podtytul) VALUES(1,'Sprzedaż',2,'');
INSERT INTO dok_Parametr(dkp_Typ,dkp_Podtyp,dkp_WZKatId,dkp_KasaKatId) VALUES(21,0,1,1);

-- a producer and two customers with their main addresses (adr_TypAdresu 1), the warehouses' addresses (7)
INSERT INTO kh__Kontrahent(kh_Id,kh_Symbol,kh_Rodzaj,kh_REGON,kh_EMail,kh_IdGrupa,kh_Imie,kh_Nazwisko,kh_OdbDet,kh_Osoba,kh_Zablokowany)
  VALUES(1,'PRODUCENT',0,'','',1,'','',0,0,0),(2,'KOWALSKI','0','','jan.kowalski@example.com',1,'Jan','Kowalski',0,1,0),(3,'BIURO-NOWAK',0,'123456789','biuro@nowak.example.com',1,'','',0,0,0);
INSERT INTO adr__Ewid(adr_Id,adr_IdObiektu,adr_TypAdresu,adr_Symbol,adr_Nazwa,adr_NazwaPelna,adr_Telefon,adr_Faks,adr_Ulica,adr_NrDomu,adr_NrLokalu,adr_Adres,adr_Kod,adr_Miejscowosc,adr_IdWojewodztwo,adr_IdPanstwo,adr_NIP)
  VALUES(1,1,1,'PRODUCENT','Fabryka Mebli','Fabryka Mebli Sp. z o.o.','','','Przemysłowa','5','','Przemysłowa 5','70-001','Szczecin',16,1,'8510000001'),
        (2,2,1,'KOWALSKI','Jan Kowalski','Jan Kowalski','600100200','','Długa','10','2','Długa 10/2','00-001','Warszawa',7,1,'5260000002'),
        (3,3,1,'BIURO-NOWAK','Biuro Nowak','Biuro Rachunkowe Nowak','914000000','914000001','Krótka','3','','Krótka 3','50-001','Wrocław',1,1,'8970000003'),
        (4,1,7,'MAG','Magazyn główny','','','','Portowa','1','','Portowa 1','70-002','Szczecin',16,1,''),
        (5,2,7,'SKL','Magazyn sklepowy','','','','Rynek','2','','Rynek 2','70-003','Szczecin',16,1,'');
INSERT INTO adr_Historia(adrh_Id,adrh_IdAdresu,adrh_Nazwa,adrh_NazwaPelna,adrh_Ulica,adrh_NrDomu,adrh_NrLokalu,adrh_Kod,adrh_Miejscowosc,adrh_NIP)
  VALUES(1,1,'Fabryka Mebli','Fabryka Mebli Sp. z o.o.','Przemysłowa','5','','70-001','Szczecin','8510000001'),
        (2,2,'Jan Kowalski','Jan Kowalski','Długa','10','2','00-001','Warszawa','5260000002'),
        (3,3,'Biuro Nowak','Biuro Rachunkowe Nowak','Krótka','3','','50-001','Wrocław','8970000003');

-- three goods (tw_Rodzaj 1) and one service (tw_Rodzaj 2), their prices, stock and lots
INSERT INTO tw__Towar(tw_Id,tw_Symbol,tw_Nazwa,tw_Rodzaj,tw_SklepInternet,tw_zablokowany,tw_opis,tw_PKWiU,tw_SWW,tw_IdGrupa,tw_IdVatSp,tw_Masa,tw_IdProducenta,tw_Pole1,tw_Pole2,tw_Pole3,tw_Pole4,tw_Pole5,tw_Pole6,tw_Pole7,tw_Pole8,tw_DostSymbol,tw_JednMiary,tw_JednMiarySprz,tw_IdOpakowanie,tw_IdKrajuPochodzenia,tw_CzasDostawy,tw_PodstKodKresk,tw_Uwagi,tw_Charakter,tw_WWW)
  VALUES(1,'KRZ-001','Krzesło dębowe',1,1,0,'Krzesło z litego drewna','','',1,100,6.5,1,'brązowy','standard','dąb','','','','','','D-KRZ-001','szt.',1,0,1,3,'5900000000011','','<p>Krzesło dębowe, lakierowane.</p>',''),
        (2,'STO-002','Stół rozkładany',1,1,0,'Stół 120-160 cm','','',1,100,25,1,'biały','duży','buk','','','','','','D-STO-002','szt.',1,0,1,7,'5900000000028','','<p>Stół rozkładany.</p>',''),
        (3,'LAM-003','Lampka biurkowa',1,1,0,'Lampka LED','','',2,101,0.8,1,'czarny','mały','metal','','','','','','D-LAM-003','szt.',1,0,1,2,'5900000000035','','',''),
        (4,'USL-MONT','Montaż mebli',2,1,0,'Usługa montażu','','',3,100,0,1,'','','','','','','','','','usł.',1,0,1,0,'','','','');
INSERT INTO tw_Cena(tc_IdTowar,tc_CenaNetto0,tc_CenaNetto1,tc_CenaNetto2,tc_CenaNetto3,tc_CenaNetto4,tc_CenaNetto5,tc_CenaNetto6,tc_CenaNetto7,tc_CenaNetto8,tc_CenaNetto9,tc_CenaNetto10,tc_CenaBrutto0,tc_CenaBrutto1,tc_CenaBrutto2,tc_CenaBrutto3,tc_CenaBrutto4,tc_CenaBrutto5,tc_CenaBrutto6,tc_CenaBrutto7,tc_CenaBrutto8,tc_CenaBrutto9,tc_CenaBrutto10)
  VALUES(1,0,100,90,0,0,0,0,0,0,0,0,0,123,110.7,0,0,0,0,0,0,0,0),
        (2,0,400,380,0,0,0,0,0,0,0,0,0,492,467.4,0,0,0,0,0,0,0,0),
        (3,0,50,45,0,0,0,0,0,0,0,0,0,54,48.6,0,0,0,0,0,0,0,0),
        (4,0,80,80,0,0,0,0,0,0,0,0,0,98.4,98.4,0,0,0,0,0,0,0,0);
INSERT INTO tw_Stan(st_TowId,st_MagId,st_Stan,st_StanRez) VALUES(1,1,10,0),(1,2,0,0),(2,1,5,0),(2,2,2,0),(3,1,0,0),(3,2,4,0),(4,1,0,0);
INSERT INTO dok_MagRuch(mr_Id,mr_PozId,mr_MagId,mr_TowId,mr_Data,mr_Ilosc,mr_Pozostalo,mr_Cena,mr_DoId,mr_SeriaId)
  VALUES(1,1,1,1,'2026-01-10 00:00:00',6,6,60,0,0),(2,2,1,1,'2026-02-10 00:00:00',4,4,65,0,0),(3,3,1,2,'2026-01-10 00:00:00',5,5,250,0,0),
        (4,4,2,2,'2026-01-10 00:00:00',2,2,250,0,0),(5,5,2,3,'2026-01-10 00:00:00',4,4,30,0,0);
INSERT INTO tw_CechaTw(cht_IdTowar,cht_IdCecha) VALUES(1,1),(2,2),(3,1),(4,1);
INSERT INTO tw_ZdjecieTw(zd_Id,zd_IdTowar,zd_Glowne,zd_Zdjecie) VALUES(1,1,1,X'FFD8FFE000104A46494600010100000100010000FFD9');

-- next free ids, as the ERP keeps them
INSERT INTO ins_ident(ido_nazwa,ido_wartosc) VALUES('dok__Dokument',1),('dok_Pozycja',1),('dok_magruch',6),('dok_vat',1),('nz__Finanse',1),('nz_FinanseSplata',1),('sl_Kategoria',2),
  ('kh__Kontrahent',4),('adr__Ewid',6),('adr_Historia',4),('sl_GrupaKh',2);
