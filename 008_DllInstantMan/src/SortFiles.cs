/*
 * Orders file path strings by creation time, earliest first: the nested comparer casts each
 * argument to a path, reads its creation time, and compares the two times.
 */
using System.Collections;

namespace DllInstantMan
{
	/// <summary>
	/// 각종 정렬
	/// </summary>
	public class SortFiles
	{
		public SortFiles()
		{
		}

		/// <summary>
		/// 생성일짜순으로 정렬
		/// </summary>
		public class CompareFileByDate : IComparer
		{
			int IComparer.Compare(object date1, object date2)
			{
				// Each argument must be a string path, because a value of any other type fails
				// this cast.
				System.IO.FileInfo file1 = new System.IO.FileInfo((string)date1);
				System.IO.FileInfo file2 = new System.IO.FileInfo((string)date2);

				System.DateTime createTime1 = file1.CreationTime;
				System.DateTime createTime2 = file2.CreationTime;

				return System.DateTime.Compare(createTime1, createTime2);
			}
		}
	}
}
