/*
 * Shared UI enums plus the ModalHandler delegate; the static import of TitleType lets this file
 * name Info, Warning, Error and Confirm without the TitleType prefix.
 */
using Xamarin.Forms;

using Wellevel.Lib.CustomControls;

using static Wellevel.Lib.Helpers.TitleType;

namespace Wellevel.Lib.Helpers
{
    #region Event Handler

    public enum CancelType { Ok, Cancel }

    public enum TitleType { Info, Warning, Error, Confirm }

    /// <summary>
    /// Carries a text and an untyped value, the same pair IFormModal.SetModalResult receives.
    /// </summary>
    public delegate void ModalHandler(object sender, string text, object value);

    public enum Icon
    {
        Aktivite, Analiz, Arama, Banka, Butce, Cagri, Depo, Fabrika, Fatura, Gorev, Kasa, Musteriler,
        Paracikis, Paragiris, Personel, Rapor, Satis, Stok, Tahsilat, Takvim, Uretim
    }
    public enum IconColor { Dark, White }
    public enum IconType { Normal, Background }

    #endregion
}
