using System;
using CommonLib;

namespace CommonLib.Control
{
    //[NTCIP] PowerCtrl. 장치 강제 리셋. 장치 Upgrade 진행 중에는 reset deny됨
    [Serializable]
    public class PowerCtrl : BaseCommand
    {
    }
}
