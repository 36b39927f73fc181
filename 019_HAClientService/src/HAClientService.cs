/*
 * Hosts a Windows service that builds a ClientServiceController on a background task at start and
 * stops it at service stop.
 */
using HAClientService.Controller;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace HAClientService
{
  public class HAClientService : ServiceBase
  {
    private IContainer components;
    private ClientServiceController controller;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ServiceName = "HA Client Service";
    }

    public HAClientService()
    {
      InitializeComponent();
    }

    protected override void OnStart(string[] args)
    {
      // OnStart returns without waiting for the controller to be built, so OnStop can run while
      // the field is still null.
      Task.Factory.StartNew(() =>
      {
        this.controller = new ClientServiceController();
      });
    }

    protected override void OnStop()
    {
      // The local copy keeps the null check and the Stop call on the same reference.
      ClientServiceController current = this.controller;
      if (current != null)
      {
        current.Stop();
      }
    }
  }
}
