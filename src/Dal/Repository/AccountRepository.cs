/*
 * Calls the account endpoints of the web API and turns their JSON replies into account model
 * objects. Each call builds a URL and hands it to a new WebApiHelper that reuses the repository's
 * single WebApiAuthentication. When the reply status is "success", the method deserializes
 * result.data. On any other status, or when code inside the try throws, it shows an error box and
 * returns a newly constructed model, so callers must inspect the returned object to tell success
 * from failure. SignIn is the only call that writes shared state: for an account with a positive
 * id it copies the account into SettingsHelper.Current and passes the authorisation lists to
 * AppHelper.Current.
 */
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Wellevel.Dal.Model.Account;
using Wellevel.Lib.Helpers;
using Plugin.DeviceInfo;
using System.Text;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wellevel.Dal.Repository
{
    public class AccountRepository
    {
        /// <summary>
        /// Created once in the constructor and passed to every WebApiHelper this instance builds,
        /// so all requests share one authentication object.
        /// </summary>
        private WebApiAuthentication authentication;
        private string urlPrefix;

        public AccountRepository()
        {
            authentication = new WebApiAuthentication();
            // ApiUrl is read only here for the account endpoints, so SignIn, SignUp and UserGuid
            // keep the base address that was set when the repository was built, while
            // AccountUserInfo reads ApiUrl again on each call. The path is appended with no
            // separator, so ApiUrl is expected to end with a slash.
            urlPrefix = SettingsHelper.Current.ApiUrl + "api/AccountApi/";
        }

        /// <summary>
        /// Identifies the device to the server with a GET to SignInFromDevice and returns the
        /// account it maps to.
        /// </summary>
        public async Task<Account> SignIn()
        {
            try
            {
                // Only the device name is passed through Uri.EscapeDataString; the id, platform
                // and app version go into the query as their plain string forms.
                string url = urlPrefix + string.Format("SignInFromDevice?device_id={0}&device_name={1}&device_type={2}&app_version={3}",
                                                          CrossDeviceInfo.Current.Id,
                                                          Uri.EscapeDataString(CrossDeviceInfo.Current.DeviceName),
                                                          CrossDeviceInfo.Current.Platform,
                                                          CrossDeviceInfo.Current.AppVersion);

                WebApiHelper helper = new WebApiHelper(this.authentication, url);
                // Connect is called without a cancellation token here, unlike the other calls in
                // this class.
                WebApiResult result = await helper.Connect();
                if (result.status == "success")
                {
                    Account resultObj = JsonConvert.DeserializeObject<Account>(result.data.ToString());
                    // An account with an id of 0 or below is still returned to the caller, but the
                    // settings and authorisations from an earlier sign-in stay in place.
                    if (resultObj.id > 0)
                    {
                        // Each assignment overwrites the value stored by any previous successful
                        // sign-in.
                        SettingsHelper.Current.AI_Adi = resultObj.adi;
                        SettingsHelper.Current.AI_IsMaster = resultObj.master;
                        SettingsHelper.Current.AI_IsAdmin = resultObj.admin;
                        SettingsHelper.Current.AI_IsYetkiliGenel = resultObj.yetkili_genel;
                        SettingsHelper.Current.AI_IsYetkiliDepartman = resultObj.yetkili_departman;

                        SettingsHelper.Current.AI_CariPersonel = resultObj.cari_personel;
                        SettingsHelper.Current.AI_Personel = resultObj.personel;
                        SettingsHelper.Current.AI_Cari  = resultObj.cari;
                        SettingsHelper.Current.AI_CariAdres = resultObj.cari_adres;
                        SettingsHelper.Current.AI_CariYetkili = resultObj.cari_yetkili;
                        SettingsHelper.Current.AI_Departman = resultObj.departman;
                        SettingsHelper.Current.AI_Proje = resultObj.proje;
                        SettingsHelper.Current.AI_SorumlulukMerkezi = resultObj.sorumluluk_merkezi;
                        SettingsHelper.Current.AI_SorumluCariPersoneller = resultObj.sorumlu_cari_personeller;
                        SettingsHelper.Current.AI_BagliCariPersoneller = resultObj.bagli_cari_personeller;

                        SettingsHelper.Current.AI_FirmaGuid = resultObj.firma_guid;
                        SettingsHelper.Current.FirmaNo = resultObj.firma_no;

                        SettingsHelper.Current.AI_Grup = resultObj.grup;

                        // The plugin and setting authorisation lists are not stored in
                        // SettingsHelper; they are passed to AppHelper.Current instead.
                        AppHelper.Current.SetPluginAuths(resultObj.pluginYetkileri);
                        AppHelper.Current.SetSettingAuths(resultObj.yetkiAyarlari);
                    }

                    return resultObj;
                }
                else
                {
                    // The server's message is shown as it is, and the caller gets a default
                    // Account instead of null.
                    MessageBoxHelper.Show(TitleType.Error, result.message);
                    return new Account();
                }
            }
            catch (Exception ex)
            {
                // ExceptionHelper classifies the exception message, and a box is shown only when
                // it reports isError. Only this method falls back to the raw exception text when
                // er.message is blank; the other methods show er.message directly.
                Exceptions er = ExceptionHelper.Exception(ex.Message);
                if (er.isError)
                {
                    MessageBoxHelper.Show(TitleType.Error, string.IsNullOrWhiteSpace(er.message) ? ex.Message : er.message);
                }

                return new Account();
            }
        }


        // Kullanicinin Cari - Personel - Yetkili bilgisini getirir //

        public async Task<AccountUserInfo> AccountUserInfo(string cariKod, string cariYetkiliKod, string cariPersonelKod, int firmaId, CancellationToken ct)
        {
            try
            {
                // The three codes travel as one JSON object under the keys CARI, CARIYETKILI and
                // CARIPERSONEL, together with the TEMEL_API_ACCOUNT_INFO query code, to the
                // generic DataConnect endpoint.
                Dictionary<string, object> queryParameters = new Dictionary<string, object>();
                queryParameters.Add("CARI", cariKod);
                queryParameters.Add("CARIYETKILI", cariYetkiliKod);
                queryParameters.Add("CARIPERSONEL", cariPersonelKod);

                // The dictionary is serialized with ToJson and then escaped, so the whole object
                // fits into a single query-string value. firmaId is appended unchanged.
                string url = string.Format(SettingsHelper.Current.ApiUrl + "api/DataConnect/Get?queryKod={0}&queryParameters={1}&firmaId={2}", "TEMEL_API_ACCOUNT_INFO", Uri.EscapeDataString(queryParameters.ToJson()), firmaId);

                WebApiHelper helper = new WebApiHelper(this.authentication, url);
                // If Connect throws when the token is cancelled, the catch handles that exception
                // like any other error and a default AccountUserInfo is returned.
                WebApiResult result = await helper.Connect(ct);
                if (result.status == "success")
                {
                    // The reply is a list, and only its first row is used, so any further rows are
                    // ignored. An empty list gives a default AccountUserInfo, not null.
                    List<AccountUserInfo> resultObj = JsonConvert.DeserializeObject<List<AccountUserInfo>>(result.data.ToString());
                    if (resultObj.Count > 0)
                    {
                        return resultObj.FirstOrDefault();
                    }
                    else
                    {
                        return new AccountUserInfo();
                    }
                }
                else
                {
                    MessageBoxHelper.Show(TitleType.Error, result.message);
                    return new AccountUserInfo();
                }
            }
            catch (Exception ex)
            {
                Exceptions er = ExceptionHelper.Exception(ex.Message);
                if (er.isError)
                {
                    MessageBoxHelper.Show(TitleType.Error, er.message);
                }

                return new AccountUserInfo();
            }
        }


        // Kullanicinin Cariden Giris Islemi //

        public async Task<AccountSignup> SignUp(AccountSignupPost model, CancellationToken ct)
        {
            try
            {
                // Posts the model as a UTF-8 JSON body to SignUpFromDevice. Unlike SignIn, nothing
                // from the reply is written to settings.
                string url = urlPrefix + "SignUpFromDevice";
                WebApiHelper helper = new WebApiHelper(this.authentication, url);

                var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                WebApiResult result = await helper.PostData(content, ct);
                if (result.status == "success")
                {
                    // The deserialized reply is returned without any check on its contents.
                    AccountSignup resultObj = JsonConvert.DeserializeObject<AccountSignup>(result.data.ToString());
                    
                    return resultObj;
                }
                else
                {
                    MessageBoxHelper.Show(TitleType.Error, result.message);
                    return new AccountSignup();
                }
            }
            catch (Exception ex)
            {
                Exceptions er = ExceptionHelper.Exception(ex.Message);
                if (er.isError)
                {
                    MessageBoxHelper.Show(TitleType.Error, er.message);
                }

                return new AccountSignup();
            }
        }


        /// <summary>
        /// Posts the model as JSON to the UserGuid endpoint and returns the AccountRemember built
        /// from the reply. Cancellation and failure are handled as in SignUp.
        /// </summary>
        public async Task<AccountRemember> UserGuid(AccountRememberPost model, CancellationToken ct)
        {
            try
            {
                string url = urlPrefix + "UserGuid";
                WebApiHelper helper = new WebApiHelper(this.authentication, url);

                var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                WebApiResult result = await helper.PostData(content, ct);
                if (result.status == "success")
                {
                    AccountRemember resultObj = JsonConvert.DeserializeObject<AccountRemember>(result.data.ToString());

                    return resultObj;
                }
                else
                {
                    MessageBoxHelper.Show(TitleType.Error, result.message);
                    return new AccountRemember();
                }
            }
            catch (Exception ex)
            {
                Exceptions er = ExceptionHelper.Exception(ex.Message);
                if (er.isError)
                {
                    MessageBoxHelper.Show(TitleType.Error, er.message);
                }

                return new AccountRemember();
            }
        }

    }
}
