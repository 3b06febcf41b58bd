/*
 * Plain data classes for an account record, a reduced account view, sign-up and reminder payloads,
 * and per-account permission entries; none of them has behavior. Account carries every property of
 * AccountInfo under the same names, plus adi, numeric company, branch and depot fields, the
 * *_serino strings and two permission lists. The lists are typed with AccountPluginAuth and
 * AccountSettingAuth, the same types IAppHelper stores and returns. No class inherits from
 * another, so moving data between Account and AccountInfo means copying each matching property.
 */
using System.Collections.Generic;

namespace Wellevel.Dal.Model.Account
{
    /// <summary>
    /// The only class here that holds both permission lists and the numeric firma_no, sube_no and
    /// depo1 to depo3 values.
    /// </summary>
    public class Account
    {
        public int id { get; set; }
        public string adi { get; set; }
        public string guid { get; set; }
        public string mail { get; set; }
        public bool admin { get; set; }
        public bool master { get; set; }
        public bool yetkili_genel { get; set; }
        public bool yetkili_departman { get; set; }
        public string cari_personel { get; set; }
        public string personel { get; set; }
        public string cari { get; set; }
        public string cari_adres { get; set; }
        public string cari_yetkili { get; set; }
        public string departman { get; set; }
        public string proje { get; set; }
        public string sorumluluk_merkezi { get; set; }
        public string sorumlu_cari_personeller { get; set; }
        public string bagli_cari_personeller { get; set; }
        public int firma_no { get; set; }
        public int sube_no { get; set; }
        public int depo1 { get; set; }
        public int depo2 { get; set; }
        public int depo3 { get; set; }
        public string verilenteklif_serino { get; set; }
        public string alinanteklif_serino { get; set; }
        public string alinansiparis_serino { get; set; }
        public string verilensiparis_serino { get; set; }
        public string satisirsaliyesi_serino { get; set; }
        public string alisirsaliyesi_serino { get; set; }
        public string satisfaturasi_serino { get; set; }
        public string alisfaturasi_serino { get; set; }
        public string satinalmatalebi_serino { get; set; }
        public string depolararasisiparis_serino { get; set; }
        public string depolararasisevk_serino { get; set; }
        public string firma_guid { get; set; }
        public int grup { get; set; }
        /// <summary>
        /// Neither list has an initializer, so both start as null until assigned, and code
        /// iterating them must handle that case.
        /// </summary>
        public List<AccountPluginAuth> pluginYetkileri { get; set; }
        public List<AccountSettingAuth> yetkiAyarlari { get; set; }
    }

    /// <summary>
    /// Has the same-named properties as Account except adi, the numeric company, branch and depot
    /// fields, the *_serino strings and the permission lists.
    /// </summary>
    public class AccountInfo
    {
        public int id { get; set; }
        public string guid { get; set; }
        public string mail { get; set; }
        public bool admin { get; set; }
        public bool master { get; set; }
        public bool yetkili_genel { get; set; }
        public bool yetkili_departman { get; set; }
        public string cari_personel { get; set; }
        public string personel { get; set; }
        public string cari { get; set; }
        public string cari_adres { get; set; }
        public string cari_yetkili { get; set; }
        public string departman { get; set; }
        public string proje { get; set; }
        public string sorumluluk_merkezi { get; set; }
        public string sorumlu_cari_personeller { get; set; }
        public string bagli_cari_personeller { get; set; }
        public string firma_guid { get; set; }
        public int grup { get; set; }
    }

    /// <summary>
    /// One permission row keyed by tip and plugin_no, with four independent flags; nothing here
    /// stops two rows for the same pair.
    /// </summary>
    public class AccountPluginAuth
    {
        public int tip { get; set; }
        public int plugin_no { get; set; }
        public bool okuma { get; set; }
        public bool onaylama { get; set; }
        public bool silme { get; set; }
        public bool yazma { get; set; }
    }

    /// <summary>
    /// Adds guid to the single mail field of AccountRememberPost.
    /// </summary>
    public class AccountRemember
    {
        public string guid { get; set; }
        public string mail { get; set; }
    }

    public class AccountRememberPost
    {
        public string mail { get; set; }
    }

    /// <summary>
    /// A list of these acts as a key-to-boolean map, but a List allows the same key more than once.
    /// </summary>
    public class AccountSettingAuth
    {
        public string key { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// A narrow form holding only guid, mail and password, unlike the wider AccountSignupPost.
    /// </summary>
    public class AccountSignup
    {
        public string guid { get; set; }
        public string mail { get; set; }
        public string password { get; set; }
    }

    public class AccountSignupPost
    {
        /// <summary>
        /// iscompany sits beside both vkn/company_name and name/surname; this class does not decide
        /// which set applies.
        /// </summary>
        public bool iscompany { get; set; }
        public string vkn { get; set; }
        public string company_name { get; set; }
        public string name { get; set; }
        public string surname { get; set; }
        public string phone { get; set; }
        public string mail { get; set; }
        public string password { get; set; }
        public string device_id { get; set; }
        public string device_name { get; set; }
        public string device_type { get; set; }
    }

    /// <summary>
    /// Holds three display strings only and has no id or guid, so it cannot identify an account by
    /// itself.
    /// </summary>
    public class AccountUserInfo
    {
        public string cari_unvan { get; set; }
        public string cari_yetkili_adi { get; set; }
        public string cari_personel_adi { get; set; }
    }
}
