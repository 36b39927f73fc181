/*
 * Holds a list of recording file entries and hands them out one per Pop call, taking each from the
 * front.
 */
using System;
using log4net;
using HAUtility.DataDefinition;

namespace HARecFileRecoveryService
{
    [Serializable]
    public class RecFileListManager
    {
        private RecFileInfoList fileList = null;

        public RecFileListManager()
        {
        }

        public void SetList(RecFileInfoList list)
        {
            fileList = null;
            fileList = list;
        }

        public bool IsNull()
        {
            if (null == fileList)
            {
                return true;
            }

            return false;
        }

        public int GetCount()
        {
            if (null == fileList)
            {
                // -1 means no list has been set, which lets callers tell it apart from an empty
                // list, which returns 0.
                return -1;
            }

            return fileList.Count;
        }

        public RecFileInfo Pop()
        {
            if (null == fileList)
            {
                return null;
            }

            // Pop returns null both when no list is set and when the list is used up. Otherwise it
            // takes index 0, so entries come out in list order.
            if (0 >= fileList.Count)
            {
                return null;
            }

            RecFileInfo recFileInfo = fileList[0];
            fileList.RemoveAt(0);

            return recFileInfo;
        }
    }
}
