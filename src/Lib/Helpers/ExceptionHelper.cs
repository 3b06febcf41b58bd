/*
 * Maps an error text to an Exceptions record holding an error flag and a user message, using a
 * fixed lookup table. Exception compares the input with each entry's code by exact, case-sensitive
 * equality and returns the first match. Callers receive the shared table object itself, so
 * changing it alters later lookups.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wellevel.Lib.Helpers
{
    public class ExceptionHelper
    {
        static List<Exceptions> list = new List<Exceptions>
        {
            new Exceptions{isError=false,code="A task was canceled.",message="Bir önceki işlem iptal edildi"},
            new Exceptions{isError=true,code="Error: ConnectFailure (Connection refused)",message="İnternet bağlantısı yok yada api sunucu yanıt vermiyor"},
            new Exceptions{isError=true,code="-2146233088",message="Erişmeye çalışılan adres bulunamadı"},
            new Exceptions{isError=true,code="401 (Unauthorized)",message="Hatalı giriş, lütfen tekrar deneyiniz"},
            new Exceptions{isError=true,code="The request URI must either be an absolute URI or BaseAddress must be set",message="Geçersiz api url"},
            new Exceptions{isError=true,code="500 (Internal Server Error)",message="Adres bulunamadı"},
            new Exceptions{isError=true,code="404 (Not Found)",message="Adres bulunamadı"},
            new Exceptions{isError=true,code="An error occurred while sending the request",message="Sunucu bulunamadı"}
        };
        public static Exceptions Exception(string errCode)
        {
            var err = list.FirstOrDefault(x => x.code == errCode);
            // Unknown text, including null or text with extra wording around a known code, gets a
            // fresh record flagged as an error with an empty message, so callers need their own
            // fallback text.
            if(err == null)
            {
                return new Exceptions { isError = true, code = errCode, message = "" };
            }
            else
            {
                return err;
            }
        }
    }
    public class Exceptions
    {
        public bool isError { get; set; }
        public string code { get; set; }
        public string message { get; set; }
    }
}
