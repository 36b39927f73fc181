/*
 * Runs as a Windows service named "HA Server Service" that owns a ServerServiceController. OnStart
 * builds the controller, and OnStop asks it to stop. The controller field is the state the two
 * callbacks share. It stays null until construction finishes on the background task.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading.Tasks;
using HAServerService.Controller;

namespace HAServerService
{
    public class HAServerService : ServiceBase
    {
        private IContainer components;

        /// <summary>
        /// Assigned from the background task started in OnStart. It is null until construction
        /// completes, and it stays null if construction threw.
        /// </summary>
        private ServerServiceController controller;

        public HAServerService()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.ServiceName = "HA Server Service";
        }

        protected override void OnStart(string[] args)
        {
            // The controller is built on a background task so OnStart returns at once to the
            // service control manager. Construction errors are written to the event log and the
            // service is stopped.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    this.controller = new ServerServiceController();
                }
                catch (Exception ex)
                {
                    this.EventLog.WriteEntry("Controller construction failed: " + ex, EventLogEntryType.Error);
                    // Stop is called from the background task, so a failed construction ends the
                    // service after OnStart has already returned.
                    this.Stop();
                }
            });
        }

        protected override void OnStop()
        {
            try
            {
                // Any exception from stopping is swallowed, including one raised while the
                // controller is still null, so OnStop returns normally to the service control
                // manager.
                this.controller.Stop(true);
            }
            catch (Exception)
            {

            }
        }
    }
}
