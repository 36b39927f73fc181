using System.Threading.Tasks;
using Quartz;

namespace DllWebService
{
    /// <summary>
    /// Every 5 s (START_SERVICE): reports this unit (Type, UID, Name, Address from the job data)
    /// to the SM's monitoring API through the WebService that scheduled it.
    /// </summary>
    public class ResourceJob : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {
            JobDataMap data = context.JobDetail.JobDataMap;
            WebService webService = (WebService)data["WebService"];
            ResourceInfoList list = new ResourceInfoList();
            list.ResourceInfo.Add(new ResourceInfo
            {
                Type = (int)data["Type"],
                UID = (int)data["UID"],
                Name = (string)data["Name"],
                Address = (string)data["Address"]
            });
            webService.INSERT_RESOURCE(list, false);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Every 5 s after a user login: refreshes the session; when the SM refuses it, the session
    /// login's event callback gets the status.
    /// </summary>
    public class HeartBeatJob : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {
            JobDataMap data = context.JobDetail.JobDataMap;
            WebService webService = (WebService)data["WebService"];
            int nStatus = webService.PUT_SESSION((bool)data["Type"]);
            if (nStatus != 200)
            {
                Event onEvent = data["OnEvent"] as Event;
                if (onEvent != null)
                    onEvent(nStatus);
            }
            return Task.CompletedTask;
        }
    }
}
