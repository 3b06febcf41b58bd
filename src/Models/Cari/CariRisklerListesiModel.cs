/*
 * Risk row; tutar_doviz renders 1234.5 with "TL" as "1,234.50 TL", separators following the
 * current culture.
 */
namespace Wellevel.Models.Cari
{
    public class CariRisklerListesiModel
    {
        public string risk { get; set; }
        public double tutar { get; set; }
        public string doviz { get; set; }
        public string tutar_doviz {
            get
            {
                return tutar.ToString("#,0.00") + " " + doviz;
            }
        }
    }
}
