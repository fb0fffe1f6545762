using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CyleRex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LoadUpdateInfo();

            // Each form sets the page that follows it; closing a form without doing so ends the program.
            while (Common.NextPage != PageIndex.Close)
            {
                PageIndex page = Common.NextPage;
                Common.NextPage = PageIndex.Close;
                if (page == PageIndex.FormUpdateFW)
                {
                    Application.Run(new FormUpdateFW());
                }
                else if (page == PageIndex.FormCongratulation)
                {
                    Application.Run(new FormCongratulation());
                }
            }
        }

        /// <summary>
        /// Reads the product from UpdateInfo.xml beside the exe.
        /// </summary>
        internal static void LoadUpdateInfo()
        {
            using (FileStream fs = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateInfo.xml")))
            {
                Common.updateInfo = (UpdateInfo)new XmlSerializer(typeof(UpdateInfo)).Deserialize(fs);
            }
        }
    }
}
