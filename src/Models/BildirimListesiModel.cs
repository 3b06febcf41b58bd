/*
 * Holds one notification row and derives display values from it: a relative publish-time label,
 * full media URLs and a status color tied to the read flag. Every derived property is recomputed
 * on each read from the stored fields and the current clock.
 */
using System;

namespace Wellevel.Models
{
    public class BildirimListesiModel
    {
        public int pb_id { get; set; }
        public int pbh_id { get; set; }
        public string baslik { get; set; }
        public string aciklama { get; set; }
        public string detay { get; set; }
        public string baglanti { get; set; }
        public string medya_icerik { get; set; }
        public string medya_banner { get; set; }
        public DateTime yayin_tarihi { get; set; }
        public bool okundu { get; set; }
        public string yayin_tarihi_str
        {
            get
            {
                var str = "";
                // Dates are compared as current-culture short date strings, so the branches work
                // on calendar days, not elapsed hours: published 23:50 yesterday and viewed at
                // 00:10 gives "Dün" although only 20 minutes passed. Days one to seven back get
                // fixed labels; any other day falls through to dd.MM.yyyy.
                if (yayin_tarihi.Date.ToShortDateString() != DateTime.Now.ToShortDateString())
                {
                    if (DateTime.Now.AddDays(-1).ToShortDateString() == yayin_tarihi.Date.ToShortDateString())
                    {
                        str = "Dün";
                    }
                    else if (DateTime.Now.AddDays(-2).ToShortDateString() == yayin_tarihi.Date.ToShortDateString())
                    {
                        str = "2 gün önce";
                    }
                    else if (DateTime.Now.AddDays(-3).ToShortDateString() == yayin_tarihi.Date.ToShortDateString())
                    {
                        str = "3 gün önce";
                    }
                    else if (DateTime.Now.AddDays(-4).ToShortDateString() == yayin_tarihi.Date.ToShortDateString())
                    {
                        str = "4 gün önce";
                    }
                    else if (DateTime.Now.AddDays(-5).ToShortDateString() == yayin_tarihi.Date.ToShortDateString())
                    {
                        str = "5 gün önce";
                    }
                    else if (DateTime.Now.AddDays(-6).ToShortDateString() == yayin_tarihi.Date.ToShortDateString())
                    {
                        str = "6 gün önce";
                    }
                    else if (DateTime.Now.AddDays(-7).ToShortDateString() == yayin_tarihi.Date.ToShortDateString())
                    {
                        str = "7 gün önce";
                    }
                    else
                    {
                        str = yayin_tarihi.ToString("dd.MM.yyyy");
                    }
                }
                else
                {
                    // On the same day the elapsed time picks the unit and is truncated: published
                    // 09:00 and viewed 11:45 is 2.75 hours, shown as "2 saat önce"; 45 seconds
                    // gives "45 sn önce".
                    var span = DateTime.Now - yayin_tarihi;

                    if (span.TotalSeconds < 60)
                    {
                        str = ((int)span.TotalSeconds).ToString() + " sn önce";
                    }
                    else if (span.TotalMinutes < 60)
                    {
                        str = ((int)span.TotalMinutes).ToString() + " dk önce";
                    }
                    else
                    {
                        str = ((int)span.TotalHours).ToString() + " saat önce";
                    }
                }
                return str;
            }
        }

        public string medya_icerik_file
        {
            get
            {
                // Appends the stored file name to a fixed upload folder URL; a null name
                // concatenates as empty, leaving just the folder URL.
                return "http://panel.notify-host.example/Upload/Bildirim/" + medya_icerik;
            }
        }

        public string medya_banner_file
        {
            get
            {
                return "http://panel.notify-host.example/Upload/Bildirim/" + medya_banner;
            }
        }

        public string durum_renk
        {
            get
            {
                var str = "";
                // Read rows get a light grey hex color and unread rows a distinct highlight color,
                // both as hex strings.
                if (okundu)
                {
                    str = "#cccccc";
                }
                else
                {
                    str = "#fbbc05";
                }
                return str;
            }
        }
    }
}
