/*
 * Plain string property bag with mail, konu, cc, bcc and aciklama fields and no logic.
 */
namespace Wellevel.Models
{
    public class FormGonderModel
    {
        public string mail { get; set; }
        public string konu { get; set; }
        public string cc { get; set; }
        public string bcc { get; set; }
        public string aciklama { get; set; }
    }
}
