/*
 * Exposes the stored cash document number and looks up the id of an object's bank account flagged
 * rb_Podstawowy=1.
 */
namespace LanveRen
{
    public partial class PARAGON
    {
        private int NZ_FINANSE_NUM()
        {
            return this.numer_dok_kasowego;
            
        }



        public int RACH_BANKOWY(int id_Obiektu)
        {
            int res = 0;

            // Any exception from the query or parse, such as a non-numeric result, is swallowed,
            // so 0 is returned.
            try
            { res = int.Parse(dbase.SO("rb_Id", "rb__RachBankowy", "rb_Podstawowy=1 and rb_IdObiektu=" + id_Obiektu + "").ToString()); }
            catch
            { res = 0; }

            return res;
        }

  
    }
}
