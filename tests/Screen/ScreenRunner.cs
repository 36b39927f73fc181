using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommonLib;
using XScreenCtrl;

namespace Tests.ScreenCtrl
{
    /// <summary>
    /// Puts an XScreen on a form on its own STA thread (under Xvfb), initialises it as a
    /// viewer does, runs `act` on the UI thread, then closes the form. Bounded in time.
    /// </summary>
    internal static class ScreenRunner
    {
        public static void Run(int nMaxTiles, Action<XScreen> act, SCREEN_TYPE nScreenType = SCREEN_TYPE.eST_Normal, int ms = 15000)
        {
            Exception error = null;
            Form form = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    form = new Form { ClientSize = new Size(800, 600), ShowInTaskbar = false };
                    XScreen screen = new XScreen { Dock = DockStyle.Fill };
                    form.Controls.Add(screen);
                    form.Shown += (s, e) =>
                    {
                        try
                        {
                            screen.Initialize(1, 0, Request, nMaxTiles, nScreenType, MAN_TYPE.CMS_LIVE_XHD,
                                              (icon, buttons, a, b, c, d, f, scr) => true);
                            act(screen);
                        }
                        catch (Exception ex) { error = ex; }
                        finally
                        {
                            form.Close();
                        }
                    };
                    Application.Run(form);
                }
                catch (Exception ex) { error = error ?? ex; }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!ui.Join(ms))
            {
                try { form?.BeginInvoke(new MethodInvoker(form.Close)); } catch { }
                ui.Join(2000);
                throw new TimeoutException("the screen stayed open");
            }
            if (error != null)
                throw new Exception("screen failed", error);
        }

        private static int Request(ref RequestObj obj) { return 0; }

        public static T Field<T>(XScreen screen, string name)
        {
            return (T)typeof(XScreen).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
        }

        public static TileCenter Tiles(XScreen screen)
        {
            return (TileCenter)typeof(XScreen).GetField("m_TileCenter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
        }
    }
}
