namespace CyleRex.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CyleRex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string anupdaterequired {
            get {
                return ResourceManager.GetString("anupdaterequired", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap blank {
            get {
                object obj = ResourceManager.GetObject("blank", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_cancel_clicked {
            get {
                object obj = ResourceManager.GetObject("button_cancel_clicked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_cancel_disabled {
            get {
                object obj = ResourceManager.GetObject("button_cancel_disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_cancel_hover {
            get {
                object obj = ResourceManager.GetObject("button_cancel_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_cancel_normal {
            get {
                object obj = ResourceManager.GetObject("button_cancel_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_update_click {
            get {
                object obj = ResourceManager.GetObject("button_update_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_update_disabled {
            get {
                object obj = ResourceManager.GetObject("button_update_disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_update_hover {
            get {
                object obj = ResourceManager.GetObject("button_update_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_update_normal {
            get {
                object obj = ResourceManager.GetObject("button_update_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }

        internal static string checkverfail {
            get {
                return ResourceManager.GetString("checkverfail", resourceCulture);
            }
        }

        internal static string close {
            get {
                return ResourceManager.GetString("close", resourceCulture);
            }
        }

        internal static string closeaffectapp {
            get {
                return ResourceManager.GetString("closeaffectapp", resourceCulture);
            }
        }

        internal static string closesynapse {
            get {
                return ResourceManager.GetString("closesynapse", resourceCulture);
            }
        }

        internal static string closesynapseandotherapp {
            get {
                return ResourceManager.GetString("closesynapseandotherapp", resourceCulture);
            }
        }

        internal static string congratulations {
            get {
                return ResourceManager.GetString("congratulations", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap connheadset {
            get {
                object obj = ResourceManager.GetObject("connheadset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ConnHeadsetbychargingcable {
            get {
                return ResourceManager.GetString("ConnHeadsetbychargingcable", resourceCulture);
            }
        }

        internal static string devicever {
            get {
                return ResourceManager.GetString("devicever", resourceCulture);
            }
        }

        internal static string devicewithnewver {
            get {
                return ResourceManager.GetString("devicewithnewver", resourceCulture);
            }
        }

        internal static string docknoupdate {
            get {
                return ResourceManager.GetString("docknoupdate", resourceCulture);
            }
        }

        internal static string enterbootloadering {
            get {
                return ResourceManager.GetString("enterbootloadering", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap fwupdaterBackground {
            get {
                object obj = ResourceManager.GetObject("fwupdaterBackground", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string guidemessage {
            get {
                return ResourceManager.GetString("guidemessage", resourceCulture);
            }
        }

        internal static string headsetupdatefail {
            get {
                return ResourceManager.GetString("headsetupdatefail", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Kraken_Kitty_black {
            get {
                object obj = ResourceManager.GetObject("Kraken_Kitty_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Kraken_Kitty_quartz {
            get {
                object obj = ResourceManager.GetObject("Kraken_Kitty_quartz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Kraken_TE_USB {
            get {
                object obj = ResourceManager.GetObject("Kraken_TE_USB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Kraken_Ult {
            get {
                object obj = ResourceManager.GetObject("Kraken_Ult", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Kraken_X_USB {
            get {
                object obj = ResourceManager.GetObject("Kraken_X_USB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap KrakenTE_background {
            get {
                object obj = ResourceManager.GetObject("KrakenTE_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap KrakenTEReplug {
            get {
                object obj = ResourceManager.GetObject("KrakenTEReplug", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Dravadex_T2_Hypersense {
            get {
                object obj = ResourceManager.GetObject("Dravadex_T2_Hypersense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Dravadex_T2C {
            get {
                object obj = ResourceManager.GetObject("Dravadex_T2C", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string laptoppower {
            get {
                return ResourceManager.GetString("laptoppower", resourceCulture);
            }
        }

        internal static string lowbattery {
            get {
                return ResourceManager.GetString("lowbattery", resourceCulture);
            }
        }

        internal static string newver {
            get {
                return ResourceManager.GetString("newver", resourceCulture);
            }
        }

        internal static string next {
            get {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }

        internal static string Nounplug {
            get {
                return ResourceManager.GetString("Nounplug", resourceCulture);
            }
        }

        internal static string noupdaterequired {
            get {
                return ResourceManager.GetString("noupdaterequired", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap odessat2 {
            get {
                object obj = ResourceManager.GetObject("odessat2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string pleasenote {
            get {
                return ResourceManager.GetString("pleasenote", resourceCulture);
            }
        }

        internal static string plugdongle {
            get {
                return ResourceManager.GetString("plugdongle", resourceCulture);
            }
        }

        internal static string pluginheadset {
            get {
                return ResourceManager.GetString("pluginheadset", resourceCulture);
            }
        }

        internal static string pluginusbaudiocontroller {
            get {
                return ResourceManager.GetString("pluginusbaudiocontroller", resourceCulture);
            }
        }

        internal static string reconnectaudiocontroller {
            get {
                return ResourceManager.GetString("reconnectaudiocontroller", resourceCulture);
            }
        }

        internal static string reconnectdev {
            get {
                return ResourceManager.GetString("reconnectdev", resourceCulture);
            }
        }

        internal static string reconnectdongle {
            get {
                return ResourceManager.GetString("reconnectdongle", resourceCulture);
            }
        }

        internal static string reconnectheadphones {
            get {
                return ResourceManager.GetString("reconnectheadphones", resourceCulture);
            }
        }

        internal static string reconnectheadset {
            get {
                return ResourceManager.GetString("reconnectheadset", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap removethenconn {
            get {
                object obj = ResourceManager.GetObject("removethenconn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string shutdownrazerapps {
            get {
                return ResourceManager.GetString("shutdownrazerapps", resourceCulture);
            }
        }

        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        internal static string tryagain {
            get {
                return ResourceManager.GetString("tryagain", resourceCulture);
            }
        }

        internal static string update {
            get {
                return ResourceManager.GetString("update", resourceCulture);
            }
        }

        internal static string updatefail {
            get {
                return ResourceManager.GetString("updatefail", resourceCulture);
            }
        }

        internal static string updatefailnoretry {
            get {
                return ResourceManager.GetString("updatefailnoretry", resourceCulture);
            }
        }

        internal static string updatefw {
            get {
                return ResourceManager.GetString("updatefw", resourceCulture);
            }
        }

        internal static string updatestep {
            get {
                return ResourceManager.GetString("updatestep", resourceCulture);
            }
        }
    }
}
