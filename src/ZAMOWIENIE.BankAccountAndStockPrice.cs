/*
 * Looks up an object's primary bank account id and prices a stock quantity from warehouse movement
 * rows. DOK_POZ_obCenaMag uses up the requested quantity row by row and sums quantity times price.
 */
namespace LanveRen
{
    public partial class ZAMOWIENIE
    {
        /// <summary>
        /// Any exception from the query or from int.Parse is caught, including a result that does
        /// not parse, and the method then returns 0.
        /// </summary>
        public int RACH_BANKOWY(int id_Obiektu) {
            int rb_Id = 0;
            try
            {
                rb_Id = int.Parse(dbase.SO("rb_Id", "rb__RachBankowy", "rb_Podstawowy=1 and rb_IdObiektu=" + id_Obiektu.ToString() + "").ToString());
            }
            catch 
            { 
                rb_Id = 0; 
            }
            return rb_Id;
        }
        //--------------------------------------------------------------------------------------------
        //DOK_POZ_obCenaMag

        private double DOK_POZ_obCenaMag(int qty, int itemid, int what)
        {
            double dok_res = 0;
            double temp_price = 0;
            double ile_zabrano = 0;
            double ile_pozostalo = 0;
            double sum_price = 0;
            double res = 0;


            double ilosc = qty;

            // The condition asks only for rows with mr_Pozostalo above zero, ordered by mr_PozId,
            // so earlier positions are used up first.
            dbase.SA("dok_MagRuch", "mr_MagId>0 and mr_Towid=" + itemid + " and mr_Pozostalo>0 order by mr_PozId");

            int rowCount = dbase.GET_ROWS_COUNT();
            for (int x = 0; x < rowCount; x++)
            {

                dok_res = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[x]["mr_Pozostalo"].ToString());
                temp_price = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[x]["mr_Cena"].ToString());
                int temp_mr_Id = int.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[x]["mr_Id"].ToString());

                {
                    if (qty > 0)
                    {
                        // Each row gives up the smaller of the remaining qty and the row's stock.
                        // Example: qty 5, with rows of 3 at 10 and 4 at 12, gives 3*10 + 2*12 =
                        // 54. After that qty is -2, so later rows add nothing.
                        if (checked(int.Parse(dok_res.ToString()) - qty) >= 0)
                        {
                            ile_zabrano = qty;
                        }
                        if (qty >= int.Parse(dok_res.ToString()))
                        {
                            ile_pozostalo = 0;
                            qty = checked(qty - int.Parse(dok_res.ToString()));
                            ile_zabrano = int.Parse(dok_res.ToString());

                        }
                        else
                        {
                            ile_pozostalo = dok_res - qty;
                            qty = checked(qty - int.Parse(dok_res.ToString()));
                        }
                        sum_price = sum_price + (temp_price * ile_zabrano);

                    }
                }
		
            }
            // With the example above, what 0 gives 54/5 = 10.8 and what 1 gives 54. Any other
            // value of what returns 0.
            switch (what)
            {
                case 0:
                    //Cena średnia ważona
                    res = sum_price / ilosc;
                    break;
                case 1:
                    //Całkowita wartość towaru
                    res = sum_price;
                    break;
            } 

            return res;
        }

    }
}
