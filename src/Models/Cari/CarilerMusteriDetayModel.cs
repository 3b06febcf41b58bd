/*
 * Plain property bag for an account's details: titles, email, tax office fields, three byte-typed
 * fields, contact person names, and address and phone parts, with no logic or validation.
 */
namespace Wellevel.Models.Cari
{
    public class CarilerMusteriDetayModel
    {
        public string cari_unvan1 { get; set; }
        public string cari_unvan2 { get; set; }
        public string cari_email { get; set; }
        public string cari_vergi_daire_adi { get; set; }
        public string cari_vergi_daire_no { get; set; }
        /// <summary>
        /// Typed as byte, so each of these three holds only 0 to 255; any wider value must be
        /// converted before it is assigned.
        /// </summary>
        public byte cari_doviz_cinsi1 { get; set; }
        public byte cari_doviz_cinsi2 { get; set; }
        public byte cari_doviz_cinsi3 { get; set; }
        public string yetkili_adi { get; set; }
        public string yetkili_soyadi { get; set; }
        public string yetkili_email { get; set; }
        public string adres_ulke { get; set; }
        public string adres_il { get; set; }
        public string adres_ilce { get; set; }
        public string adres_1 { get; set; }
        public string adres_2 { get; set; }
        public string adres_telefon_ulke_kodu { get; set; }
        public string adres_telefon_bolge_kodu { get; set; }
        public string adres_telefon1 { get; set; }
        public string adres_telefon2 { get; set; }
    }
}
