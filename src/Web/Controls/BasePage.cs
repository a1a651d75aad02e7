using System;
using System.IO;
using System.Web.UI;

using ZalroLor.Core.Helpers;
using ZalroLor.Core.BussinessLogic.Settings;
using ZalroLor.Core.BussinessLogic.Themes;

namespace ZalroLor.Core.Web.Controls
{
    /// <summary>
    /// Dalberio BasePage sınıfı
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        // Dalberio ViewState Key değeri
        private const string ViewStateKey = "__DalberioViewState";

        // Session için kullanılacak ViewState Key bilgisi oluşturuluyor.
        private string GetViewStateSessionKey()
        {
            // There is one slot per session and page path. Two open copies of the same page share
            // it, and the later save replaces the earlier one.
            return string.Format("SessionID:{0}_Page:{1}_DalberioViewState:{2}", this.Session.SessionID, this.AppRelativeVirtualPath, ViewStateKey);
        }

        public BasePage()
        {
            // Bu mesajı görebiliyorsanız dalberio çalışmıyor sanırım.
            this.Title = "This message from basepage class!!";
        }

        /// <summary>
        /// OnPreInit override'ı
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);

            // şuan için hardcode bir şekilde temamızı seçiyoruz.
            string theme = "unembellished";
            // MasterPageFile can be changed only up to PreInit. Setting it later throws
            // InvalidOperationException.
            string themePath = "~/Themes/" + theme;

            // Temamıza ait master page dosyası sistemimize yükleniyor.
            this.MasterPageFile = themePath + "/" + "MasterPage.master";

            // temamızdaki info.xml'i yükleyelim.
            BaseMasterPage page = (BaseMasterPage)this.Master;
            // Reading Master loads the theme's master page. The cast throws InvalidCastException
            // unless that page derives from BaseMasterPage.
            page.ThemeInfo = ThemeManager.GetInfo(System.Web.HttpContext.Current.Server.MapPath(themePath + "/info.xml"));
        }

        /// <summary>
        /// Oturum bilgilerinden ViewState değeri
        /// </summary>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            // Sıkıştırma onay durumunu konrol içn setting değerinden bilgi alıyoruz.
            if (SettingManager.GetBooleanValue("ViewState.Compress"))
            {
                // Load and save must see the same ViewState.Compress and ViewState.MoveInSession
                // values. Changing either between a render and its postback makes the lookup fail
                // or hands the wrong format to the formatter.
                string viewStateValue;

                // ViewState sıkıştırmada oturum bilgileri kullanılıyorsa onaylanıyor.
                if (SettingManager.GetBooleanValue("ViewState.MoveInSession"))
                {
                    // Session içerisinde ViewState verisi bulunamazsa hata döndürülüyor.
                    if (this.Session[GetViewStateSessionKey()] == null)
                        throw new Exception("Dalberio ViewState not found in current session");

                    // Session içerisindeki ViewState verisi alınıyor.
                    viewStateValue = Convert.ToString(this.Session[GetViewStateSessionKey()]);
                }
                else
                {
                    // İstek içerisinde ViewState verisi bulunamazsa hata döndürülüyor.
                    if (this.Request.Form[ViewStateKey] == null)
                        throw new Exception("Dalberio ViewState not found in current request");

                    // İstek içerisindeki ViewState verisi alınıyor.
                    viewStateValue = this.Request.Form[ViewStateKey];
                }

                // Boş ViewState (Mono'da hiç durumu olmayan sayfa) durum yok olarak yükleniyor.
                if (viewStateValue.Length == 0)
                    return null;

                // İstek içerisindeki ViewState verisi String'den Byte'a çevrilip daha sonra
                // ViewState verisi çözülüyor. Bu işlem ViewState'i sıkıştırırken yaşanıyor.
                byte[] viewStateData = CompressHelper.Decompress(Convert.FromBase64String(viewStateValue));

                // ViewState'i binary formatter ile deserialize edemedim. Bunun yerine hazır LosFormatter ile
                // deserialize ediyoruz.
                LosFormatter formatter = new LosFormatter(true, ViewStateKey);
                // This reverses the save steps: base64 text to bytes, decompress, then back to
                // base64, because LosFormatter reads its own base64 string. Both sides use a MAC
                // with ViewStateKey as modifier, so the key must match on save and load.
                return formatter.Deserialize(Convert.ToBase64String(viewStateData));
            }
            else
            {
                // İstek içerisindeki ViewState verisi alınıyor.
                return base.LoadPageStateFromPersistenceMedium();
            }
        }

        /// <summary>
        /// Oturum bilgilerine ViewState değeri
        /// </summary>
        /// <param name="viewState"></param>
        protected override void SavePageStateToPersistenceMedium(object viewState)
        {
            // Sıkıştırma onay durumunu konrol içn setting değerinden bilgi alıyoruz.
            if (SettingManager.GetBooleanValue("ViewState.Compress"))
            {
                LosFormatter formatter = new LosFormatter(true, ViewStateKey);
                StringWriter strWriter = new StringWriter();

                // Serialize viewState and write to the StringWriter
                formatter.Serialize(strWriter, viewState);

                // LosFormatter writes base64 text. It is decoded to raw bytes so compression works
                // on bytes, then encoded again once for storage.
                byte[] viewStateData = Convert.FromBase64String(strWriter.ToString());

                viewStateData = CompressHelper.Compress(viewStateData);

                // ViewState sıkıştırmada oturum bilgileri kullanılıyorsa onaylanıyor.
                if (SettingManager.GetBooleanValue("ViewState.MoveInSession"))
                {
                    // In session mode no page state goes to the browser. It stays on the server
                    // until this slot is overwritten or the session ends.
                    this.Session[GetViewStateSessionKey()] = Convert.ToBase64String(viewStateData);
                }
                else
                {
                    // ViewState verisi kaydedilirken "__DalberioViewState" hidden input olarak
                    // kayıt ediliyor. Daha sonra kullanılmak üzere.
                    ClientScript.RegisterHiddenField(ViewStateKey, Convert.ToBase64String(viewStateData));
                }
            }
            // Sayfa Viewstate verisini sıkıştırmaya ihtiyaç yoksa
            else
            {
                // ViewState verisi default olarak kaydediliyor.
                base.SavePageStateToPersistenceMedium(viewState);
            }
        }
    }
}
