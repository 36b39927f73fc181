/*
 * Command naming a camera, a list of preset indexes and a duration per preset, default 10; none of
 * its fields carry message or JSON attributes.
 */
using System;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Json;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace CommonLib.Control
{
    [Serializable]
    public class PresetGroupCtrl : BaseCommand
    {
        public Guid m_CamUuid = Guid.Empty;
        public List<int> m_lstPresetIdx = new List<int>();
        public int m_nPresetDuration = 10;

        public PresetGroupCtrl()
        {
        }
    }
}
