using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyleRex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyleRex.Tests
{
    /// <summary>
    /// Runs the program's forms on a UI thread of their own against the device stand-in, whose
    /// state file HEADSET_STUB names.
    /// </summary>
    static class Harness
    {
        public static readonly string Dir;
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// The program appends file names to its base folder, which ends in a separator beside an
        /// exe; the test host's domain names it without one, so it is given one here (Mono).
        /// </summary>
        static Harness()
        {
            PropertyInfo setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance);
            Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            ((AppDomainSetup)setup.GetValue(AppDomain.CurrentDomain)).ApplicationBase = Dir;

            Thread ui = new Thread(() =>
            {
                foreach (Action body in work.GetConsumingEnumerable())
                {
                    body();
                }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>Plugs in (or unplugs) the stand-in device with these versions.</summary>
        public static void Device(string mode, string cxver = "0105", string stm32ver = "1.01.00", int hwid = 0, string pid = "0527")
        {
            File.WriteAllText(Environment.GetEnvironmentVariable("HEADSET_STUB"),
                $"mode={mode}\nvid=1A2B\npid={pid}\nromvid=1A2B\nrompid=0C27\ncxver={cxver}\nstm32ver={stm32ver}\nhwid={hwid}\n");
            // Lets the stand-in's watcher see the change before the next form registers its window.
            Thread.Sleep(300);
        }

        public static string State()
        {
            return File.ReadAllText(Environment.GetEnvironmentVariable("HEADSET_STUB"));
        }

        /// <summary>The program's start: the sample product and the first page.</summary>
        public static void Start()
        {
            Program.LoadUpdateInfo();
            Common.deviceconnected = false;
            Common.romdevconnected = false;
            Common.CXFWNeedUpdate = true;
            Common.STM32FWNeedUpdate = false;
            Common.devhwid = 0;
            Common.NextPage = PageIndex.FormUpdateFW;
            File.Delete(Dir + "CXFW.ptc");
            File.Delete(Dir + "CXFW.sfs");
        }

        /// <summary>
        /// Runs body on the one UI thread that every test shares, and rethrows what it throws: Mono
        /// delivers worker completions to the first thread that made a form, for the whole run.
        /// </summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            done.WaitOne();
            if (error != null)
            {
                throw new Exception("UI thread failed", error);
            }
        }

        /// <summary>Shows the updater and pumps its messages until it has checked the device.</summary>
        public static FormUpdateFW ShowUpdater()
        {
            FormUpdateFW form = new FormUpdateFW();
            form.Show();
            Pump(() => Common.deviceconnected ? Control(form, "labelCurFWver").Visible : true, 15);
            return form;
        }

        /// <summary>Pumps the UI thread's messages until done() holds; fails after the timeout.</summary>
        public static void Pump(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting on the form");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static Control Control(Form form, string name)
        {
            return form.Controls[name];
        }

        /// <summary>
        /// Answers the next message box with the given button once it shows: first runs meanwhile,
        /// then the answer waits until ready holds. The result tells whether a box showed.
        /// </summary>
        public static Func<bool> Answer(DialogResult button, Action meanwhile = null, Func<bool> ready = null)
        {
            bool shown = false;
            int waited = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.GetType().Name != "MessageBoxForm")
                    {
                        continue;
                    }
                    if (!shown)
                    {
                        shown = true;
                        meanwhile?.Invoke();
                    }
                    // Answers after 30 s all the same, so that a test fails rather than hangs.
                    if (ready == null || ready() || ++waited > 300)
                    {
                        timer.Stop();
                        open.DialogResult = button;
                    }
                    return;
                }
            };
            timer.Start();
            return () => shown;
        }

        public static void Click(Form form, string button)
        {
            ((Button)Control(form, button)).PerformClick();
        }
    }
}
