/*
 * Holds a video output byte buffer and its start index, both public.
 */
using System;
using LogLib;

namespace XTile
{
	/// <summary>
	/// 画像付きの字幕用のビデオの出力バッファのクラス実装
	/// </summary>
	public class VideoOutBuffer
	{
		public Int32	m_nVideoBufStartIdx;

		public Byte[]	m_btVideoBuf = new Byte[0];
	}
}
