/*
 * Parses the hall "ad_control" reply into an ad control setting and a list of ad downloads. Each
 * download holds its media URLs, checksum, timing and a link whose parameters Json.NET fills from
 * nested JSON. Either key may be missing, in which case the defaults set on the fields stay.
 */
using System.Collections.Generic;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class AdControlResult : MsgResultBase
    {
        public static string Cmd = "hall";
        public static string Action = "ad_control";

        public AdControl adControl = new AdControl();
        public AdDownload[] adDownload = System.Array.Empty<AdDownload>();

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            // Each sub-object is turned back into JSON text and deserialized by Json.NET, which
            // matches its keys to these field names.
            if (JsonResult["adControl"] != null)
            {
                adControl = JsonConvert.DeserializeObject<AdControl>(JsonResult["adControl"].ToString());
            }

            if (JsonResult["adDownload"] != null)
            {
                adDownload = JsonConvert.DeserializeObject<AdDownload[]>(JsonResult["adDownload"].ToString());
            }
        }
    }

    public class AdControl
    {
        public int ad_control_type;
        public int ad_control_value;
    }

    public class AdDownload
    {
        public int adType;
        public string adIndex = "";
        /// <summary>
        /// Starts non-null, so an ad whose JSON has no link key still yields an AdLink.
        /// </summary>
        public AdLink link = new AdLink();
        public string md5 = "";
        public string picUrl = "";
        public string videoUrl = "";
        public int duration;
        public int allowSkip;
    }

    public class AdLink
    {
        public string action = "";
        public string typeId = "";
        /// <summary>
        /// The JSON name "params" is mapped onto params_.
        /// </summary>
        [JsonProperty("params")]
        public AdLinkParams params_ = new AdLinkParams();
    }

    public class AdLinkParams
    {
        public Dictionary<string, string> enter_param = new Dictionary<string, string>();
        public int gameId;
        public int delay;
    }
}
