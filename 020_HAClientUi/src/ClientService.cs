using System;
using System.Collections.Generic;
using System.Collections;
using HAUtility.DataDefinition;
using log4net;
using HAClientUi.Handler;
using System.ServiceProcess;

namespace HAClientUi
{
	/// <summary>
	/// Sorts ListView rows by the ordinal-culture string text of one column; both items must have a
	/// sub-item at that index.
	/// </summary>
	internal class ListViewItemComparer : IComparer 
	{
        private int col;

		public ListViewItemComparer()
		{
			this.col = 0;
		}

		public ListViewItemComparer(int column)
		{
			col = column;
		}

		public int Compare(object x, object y)
		{
			return String.Compare(((System.Windows.Forms.ListViewItem)x).SubItems[col].Text, ((System.Windows.Forms.ListViewItem)y).SubItems[col].Text);
		}
	}

	/**
	 * ½½·¹µå°£ °øÀ¯ µ¥ÀÌÅ¸¸¦ Á¶ÀýÇÏ±â À§ÇÑ stub class
	 */ 
	public static class ClientServiceData
	{
		/// <summary>
		/// Shared between threads; setTargetServiceList replaces the contents under a lock, and the
		/// getter returns a copy taken under the same lock.
		/// </summary>
		private static List<string> targetServiceList = new List<string>();

		public static List<string> getTargetServiceList()
		{
			lock (typeof(ClientServiceData))
			{
				return new List<string>(targetServiceList);
			}
		}

		public static void setTargetServiceList(List<string> serviceList)
		{
			// Clear and refill happen under one lock so no other locked writer sees a half-filled
			// list.
			lock (typeof(ClientServiceData))
			{
				targetServiceList.Clear();
				foreach (string each in serviceList)
				{
					targetServiceList.Add(each);
				}
			}
		}
	}
}
