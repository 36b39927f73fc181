/*
 * Fills the monitor-layout spreadsheet with camera assignments taken from a Layout, and locks or
 * unlocks wall grid cells for a selected monitor source. The label methods walk the grid cells.
 * Each one sets a cell's BackColor, stores an MLTile with the camera Guid and a 1-based tile index
 * in the cell Tag, and hands that tile to SetCellText for display. SetCustomPatternLabel2 and
 * SetMonitorLayoutInfoText read those Tags back as MLTile, so one of the Init methods must run
 * first. SetCellLock toggles the Locked flag on every cell that shares the chosen tile's source
 * index, and draws a lock icon through a MultiOptionCellType.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Timers;
using System.Collections.Generic;

using System.Runtime.Remoting;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using System.Diagnostics;
using System.Windows.Media.Effects;
using CommonLib.Channels;
using CommonLib;
using VMM.Model;
using Color = System.Drawing.Color;
using Picture = FarPoint.Win.Picture;

namespace VMM
{
  public partial class ucSpreadSheet : UserControl
  {
    /// <summary>
    /// Places a layout's cameras into a grid whose row 0 holds tiles only at columns 0 and 2, and
    /// whose regular tiles start at row 2. Any camera of this layout already shown in a top tile is
    /// cleared first. Cameras are then placed from nStartTileNo on. With nStartTileNo 1, array[0]
    /// goes to (0,0), array[1] goes to (0,2), and the grid continues from array[2]. With
    /// nStartTileNo 2, array[0] goes to (0,2) and the grid continues from array[1].
    /// </summary>
    public void SetCustomPatternLabel2(int row, int column, Layout MLinfo, uint nStartTileNo)
    {
      MLTile ml = new MLTile();
      if (MLinfo == null) return;
      Layout MLayout = MLinfo.DeepCopy();
      Guid tempCamGuid = Guid.Empty;

      // The cast needs cell (0,0) to already hold an MLTile from an earlier label init; any other
      // Tag type throws InvalidCastException.
      ml = (MLTile)m_fpSpreadWall.ActiveSheet.Cells[0, 0].Tag;
      // Clears the top-left tile only when its camera belongs to the incoming layout, so the same
      // camera is not shown twice. The break stops at the first match.
      foreach (Guid cameraUuid in MLayout.m_arrCamUuid)
      {
        if (cameraUuid == ml.CamUuid)
        {
          ml.CamUuid = Guid.Empty;
          ml.strCameraName = "";
          ml.strDeviceName = "";
          ml.strIPPort = "";
          m_fpSpreadWall.ActiveSheet.Cells[0, 0].Tag = ml.Copy();
          m_fpSpreadWall.ActiveSheet.Cells[0, 0].BackColor = Color.LightGoldenrodYellow;
          SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, 0, 0, ml);
          break;
        }
      }

      ml = (MLTile)m_fpSpreadWall.ActiveSheet.Cells[0, 2].Tag;
      foreach (Guid cameraUuid in MLayout.m_arrCamUuid)
      {
        if (cameraUuid == ml.CamUuid)
        {
          ml.CamUuid = Guid.Empty;
          ml.strCameraName = "";
          ml.strDeviceName = "";
          ml.strIPPort = "";

          m_fpSpreadWall.ActiveSheet.Cells[0, 2].Tag = ml.Copy();
          m_fpSpreadWall.ActiveSheet.Cells[0, 2].BackColor = Color.LightGoldenrodYellow;
          SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, 0, 2, ml);
          break;
        }
      }


      if (nStartTileNo == 1)
      {
        ml = (MLTile)m_fpSpreadWall.ActiveSheet.Cells[0, 0].Tag;
        // Indices 0 and 1 must exist in m_arrCamUuid for this branch.
        tempCamGuid = MLayout.m_arrCamUuid[0];
        ml.CamUuid = tempCamGuid;
        m_fpSpreadWall.ActiveSheet.Cells[0, 0].Tag = ml.Copy();
        m_fpSpreadWall.ActiveSheet.Cells[0, 0].BackColor = Color.LightGoldenrodYellow;
        SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, 0, 0, ml);

        ml = (MLTile)m_fpSpreadWall.ActiveSheet.Cells[0, 2].Tag;
        tempCamGuid = MLayout.m_arrCamUuid[1];
        ml.CamUuid = tempCamGuid;
        m_fpSpreadWall.ActiveSheet.Cells[0, 2].Tag = ml.Copy();
        m_fpSpreadWall.ActiveSheet.Cells[0, 2].BackColor = Color.LightGoldenrodYellow;
        SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, 0, 2, ml);
      }
      else if (nStartTileNo == 2)
      {
        ml = (MLTile)m_fpSpreadWall.ActiveSheet.Cells[0, 2].Tag;
        tempCamGuid = MLayout.m_arrCamUuid[0];
        ml.CamUuid = tempCamGuid;
        m_fpSpreadWall.ActiveSheet.Cells[0, 2].Tag = ml.Copy();
        m_fpSpreadWall.ActiveSheet.Cells[0, 2].BackColor = Color.LightGoldenrodYellow;
        SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, 0, 2, ml);
      }


      int nArrIndex = 0;
      // nMaxArrIndex sets how many grid tiles, counted from nStartTileNo, take a camera from the
      // layout.
      long nMaxArrIndex = GetCameraLengthExceptZero(MLayout.m_arrCamUuid);
      // Skips the array entries already used by the top tiles. Any other nStartTileNo leaves
      // nArrIndex at 0.
      if (nStartTileNo == 1)
      {
        nArrIndex = 2;
      }
      else if (nStartTileNo == 2)
      {
        nArrIndex = 1;
      }

      // Rows 0 and 1 belong to the top tiles, so the regular grid is walked from row 2 in
      // row-major order.
      for (int i = 2; i < row; i++)
      {
        for (int j = 0; j < column; j++)
        {
          m_fpSpreadWall.ActiveSheet.Cells[i, j].BackColor = Color.LightGoldenrodYellow;

          ml = (MLTile)m_fpSpreadWall.ActiveSheet.Cells[i, j].Tag;

          // Selects tiles whose nCellIndex lies in [nStartTileNo, nStartTileNo + nMaxArrIndex).
          // For example, with start 1 and nMaxArrIndex 4, tiles 1 to 4 take array[2], array[3] and
          // so on, in the order the loop visits them.
          if (ml.nCellIndex >= nStartTileNo && ml.nCellIndex < nStartTileNo + nMaxArrIndex)
          {
            tempCamGuid = MLayout.m_arrCamUuid[nArrIndex];
            ml.CamUuid = tempCamGuid;
            m_fpSpreadWall.ActiveSheet.Cells[i, j].Tag = ml.Copy();
            SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, i, j, ml.Copy());
            nArrIndex++;
            // Reads the slot after the one just used, so m_arrCamUuid must have at least one entry
            // beyond the last camera placed.
            if (MLayout.m_arrCamUuid[nArrIndex] == Guid.Empty)
            {
              continue;
            }
          }
          else
          {
            // For tiles outside the target range, a camera that also belongs to this layout is
            // blanked in the display. The scan ends at the first Guid.Empty entry, so cameras
            // after an empty slot are not matched.
            if (ml.CamUuid != Guid.Empty)
            {
              foreach (Guid cameraUuid in MLayout.m_arrCamUuid)
              {
                if (cameraUuid == ml.CamUuid)
                {
                  ml.CamUuid = Guid.Empty;
                  ml.strCameraName = string.Empty;
                  ml.strDeviceName = string.Empty;
                  ml.strIPPort = string.Empty;
                  SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, i, j, ml);
                  continue;
                }
                if (cameraUuid == Guid.Empty)
                {
                  break;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Fills the whole row by column grid in row-major order, one camera per cell from
    /// m_arrCamUuid. In the PIP1_MAP modes the grid collapses to a single gray cell labeled "MAP".
    /// Each camera is resolved through dataCenter. An unknown Guid gives an empty tile, and a tile
    /// can also be emptied by the capability and user-group check below.
    /// </summary>
    public void InitWallMonitorSheetLabel(int row, int column, Layout MLinfo)
    {


      try
      {
        MLTile ml = new MLTile();
        Layout MLayout = new Layout();

        if (MLinfo == null)
        {
          System.Diagnostics.Debug.WriteLine("[Function : InitWallMonitorSheetLabel ] MLinfo = " + MLinfo);
          return;
        }

        MLayout = MLinfo.DeepCopy();

        // Map modes show one cell only, so the loop bounds are forced to 1×1.
        if (MLayout.m_nScreenMode == SCREEN_MODE.PIP1_MAP ||
            MLayout.m_nScreenMode == SCREEN_MODE.PIP1_MAP_FULL)
        {
          row = 1;
          column = 1;
        }

        uint tempTileIndex = 0;
        string tempCamName = "";
        Guid tempCamGuid = Guid.Empty;
        for (int i = 0; i < row; i++)
        {
          for (int j = 0; j < column; j++)
          {
            if (MLinfo.m_nScreenMode == SCREEN_MODE.PIP1_MAP ||
                MLinfo.m_nScreenMode == SCREEN_MODE.PIP1_MAP_FULL)
            {
              m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = Color.LightGray;
              tempCamGuid = Guid.Empty;
              ml.strCameraName = "";
            }
            else
            {
              m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = Color.LightGoldenrodYellow;
              if (MLayout.m_arrCamUuid.Length > 0)
              {
                // tempTileIndex advances once per cell, so a non-empty array needs at least
                // row*column entries. Otherwise the index throws and the catch below ends the fill
                // early.
                tempCamGuid = MLayout.m_arrCamUuid[tempTileIndex];
              }
              else
              {
                tempCamGuid = Guid.Empty;
              }

              Camera cam = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, tempCamGuid) as Camera;
              if (cam == null)
              {
                tempCamGuid = Guid.Empty;
                tempCamName = "";
              }
              else
              {
                tempCamGuid = cam.Uuid;
                // The setting from App picks which camera name the tile shows, Name2 or Name.
                if (App.GetUseDeviceName())
                {
                  tempCamName = cam.Name2;
                }
                else
                {
                  tempCamName = cam.Name;
                }
              }

              ml.CamUuid = tempCamGuid;
              ml.strCameraName = tempCamName;

              // Pre-increment makes tile indexes 1-based: the first cell gets 1, the second gets
              // 2.
              ml.nCellIndex = ++tempTileIndex;
            }

            if (MLinfo.m_nScreenMode == SCREEN_MODE.PIP1_MAP ||
                MLinfo.m_nScreenMode == SCREEN_MODE.PIP1_MAP_FULL)
            {
              m_fpSpreadWall_Sheet1.Cells[0, 0].Value = "MAP";
            }
            else
            {
              Camera _currCam = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, ml.CamUuid) as Camera;

              if (_currCam != null)
              {
                // _carmonitr is true when the CAM_CAPA_MULTIMON bit is clear in Capability. A
                // camera with that bit set is always blanked by the test at the end of this block.
                bool _carmonitr = (!(((long)_currCam.Capability & (long)CAM_CAPA.CAM_CAPA_MULTIMON) == (long)CAM_CAPA.CAM_CAPA_MULTIMON));
                bool isMonitrUser = false;

                if (_carmonitr)
                {

                  // For a camera without the bit, the tile keeps its camera only if some user
                  // group's site table lists a CAMERA entry with the same Id. The match is by Id,
                  // not Uuid.
                  List<CommonLib.Channels.BaseConfig> userGroups = dataCenter.SelectItemList(CONFIGURATION_TYPE.USER_GROUP, "list") as List<CommonLib.Channels.BaseConfig>;

                  if (userGroups != null)
                  {
                    foreach (CommonLib.Channels.UserGroup usergroup in userGroups)
                    {

                      SiteTable _tblGroupTemp = dataCenter.GetSiteTable(usergroup.Uuid);
                      // List.Find returns null when nothing matches, so a non-null result means
                      // the camera is assigned to that group.
                      if (_tblGroupTemp.List.Find(
                              cn =>
                              cn.Type == CHANNEL_TYPE.CAMERA &&
                              cn.Id == _currCam.Id) != null)
                      {
                        isMonitrUser = true;
                        break;
                      }
                    }

                  }

                }
                if (!_carmonitr || (!isMonitrUser))
                {
                  ml.CamUuid = Guid.Empty;
                  ml.strCameraName = string.Empty;
                  ml.strDeviceName = string.Empty;
                  ml.strIPPort = string.Empty;
                }
              }


              SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, i, j, ml);
            }
            // The Tag is written in both modes, so later readers always find an MLTile in every
            // visited cell.
            m_fpSpreadWall_Sheet1.Cells[i, j].Tag = ml.Copy();

          }
        }
      }
      catch (Exception e)
      {
        // Exceptions are logged and swallowed, so cells after the failing one keep their previous
        // Tag and text.
        Debug.WriteLine("[Exception]: InitWallMonitorSheetLabel(int row, int column, Layout MLinfo)->" + e.Message);
        Debug.WriteLine(e.StackTrace);
        LogLib.LogManager.OutputDebugString("[NONE]" + "ucSpreadSheet.InitWallMonitorSheetLabel" + " - [EXCEPTION] " + e.Message, LogLib.SUB_LOG_TYPE.SEVERE);
        return;
      }
    }


    /// <summary>
    /// Lays out a pattern with one merged block. nMergedRow and nMergedCol are 1-based and
    /// converted to 0-based. The block's top-left cell gets array[0] with tile index 1. Every cell
    /// outside the block then gets the next camera in row-major order, with indexes 2, 3 and so on.
    /// For example, in a 3×3 grid with a block at (1,1) spanning 2×2, cells (0,0), (0,1), (1,0) and
    /// (1,1) are skipped, and the other five cells get array[1] to array[5].
    /// </summary>
    public void InitCustomPatternWallMonitorSheetLabel(int row, int column, Layout MLinfo, int nMergedRow, int nMergedCol, int nMergedRowSpan, int nMergedColSpan)
    {
      MLTile ml = new MLTile();
      Layout MLayout = new Layout();

      if (MLinfo == null) return;
      MLayout = MLinfo.DeepCopy();

      int cellCnt = 0;
      uint tempTileIndex = 1u;
      Guid tempCamGuid = MLayout.m_arrCamUuid[tempTileIndex - 1];
      ml.nCellIndex = tempTileIndex;
      ml.CamUuid = tempCamGuid;

      // Only the anchor cell of the merged block carries the tile data. The other covered cells
      // are skipped by the range test below.
      m_fpSpreadWall.ActiveSheet.Cells[nMergedRow - 1, nMergedCol - 1].Tag = ml.Copy();
      SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, nMergedRow - 1, nMergedCol - 1, ml.Copy());

      for (int i = 0; i < row; i++)
      {
        for (int j = 0; j < column; j++)
        {
          m_fpSpreadWall.ActiveSheet.Cells[i, j].BackColor = Color.LightGoldenrodYellow;
          cellCnt++;
          // The bounds are inclusive. The block covers rows nMergedRow-1 through
          // nMergedRow-1+nMergedRowSpan-1, and the columns in the same way.
          if (i >= nMergedRow - 1 && i <= nMergedRow - 1 + (nMergedRowSpan - 1) &&
              j >= nMergedCol - 1 && j <= nMergedCol - 1 + (nMergedColSpan - 1))
          {
            continue; //merge
          }
          else
          {
            tempCamGuid = MLayout.m_arrCamUuid[tempTileIndex];
            ml.CamUuid = tempCamGuid;
            ml.nCellIndex = ++tempTileIndex;
            m_fpSpreadWall.ActiveSheet.Cells[i, j].Tag = ml.Copy();
            SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, i, j, ml.Copy());
          }

        }
      }

    }
    /// <summary>
    /// Fixed shape with the same cell positions as SetCustomPatternLabel2. It sets (0,0) to
    /// array[0] with index 1, (0,2) to array[1] with index 2, and then fills each cell from row 2
    /// on with consecutive cameras. The array must hold at least 2 + (row-2)*column entries; for a
    /// 4×3 grid that is 8.
    /// </summary>
    public void InitCustomPatternWallMonitorSheetLabel2(int row, int column, Layout MLinfo)
    {
      MLTile ml = new MLTile();
      if (MLinfo == null) return;
      Layout MLayout = MLinfo.DeepCopy();

      uint tempTileIndex = 1u;
      Guid tempCamGuid = MLayout.m_arrCamUuid[tempTileIndex - 1];
      ml.nCellIndex = tempTileIndex;
      ml.CamUuid = tempCamGuid;

      m_fpSpreadWall.ActiveSheet.Cells[0, 0].Tag = ml.Copy();
      m_fpSpreadWall.ActiveSheet.Cells[0, 0].BackColor = Color.LightGoldenrodYellow;

      SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, 0, 0, ml);

      tempCamGuid = MLayout.m_arrCamUuid[tempTileIndex];
      ml.nCellIndex = ++tempTileIndex;
      ml.CamUuid = tempCamGuid;
      m_fpSpreadWall.ActiveSheet.Cells[0, 2].Tag = ml.Copy();
      m_fpSpreadWall.ActiveSheet.Cells[0, 2].BackColor = Color.LightGoldenrodYellow;
      SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, 0, 2, ml);
      for (int i = 2; i < row; i++)
      {
        for (int j = 0; j < column; j++)
        {
          m_fpSpreadWall.ActiveSheet.Cells[i, j].BackColor = Color.LightGoldenrodYellow;
          tempCamGuid = MLayout.m_arrCamUuid[tempTileIndex];
          ml.nCellIndex = ++tempTileIndex;
          ml.CamUuid = tempCamGuid;
          m_fpSpreadWall.ActiveSheet.Cells[i, j].Tag = ml.Copy();

          SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, i, j, ml.Copy());
        }
      }
    }

    /// <summary>
    /// Redraws every cell's text from its stored MLTile over g_nMLRow by g_nMLCol without changing
    /// any Tag.
    /// </summary>
    public void SetMonitorLayoutInfoText()
    {
      bool bUseDeviceName = App.GetUseDeviceName();
      for (int i = 0; i < g_nMLRow; i++)
      {
        for (int j = 0; j < g_nMLCol; j++)
        {
          MLTile mltile = null;
          try
          {
            // The try swallows failures reading the cell, and 'as' yields null for non-MLTile
            // tags. Such cells are skipped.
            mltile = m_fpSpreadWall.ActiveSheet.Cells[i, j].Tag as MLTile;
          }
          catch
          {

          }
          if (mltile != null)
            SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, i, j, mltile);
        }
      }
    }

    /// <summary>
    /// Reports the FarPoint Locked flag of the given cell.
    /// </summary>
    public bool GetCellLock(int nRow, int nColumn)
    {
      if (m_fpSpreadWall_Sheet1.Cells[nRow, nColumn].Locked == false)
      {
        return false;
      }
      else
      {
        return true;
      }
    }

    /// <summary>
    /// Toggles the lock on all wall cells that share the source index of the tile at cellRange().
    /// Each cell flips independently: a locked cell becomes unlocked and an unlocked one becomes
    /// locked. The selected tile must have a non-zero source index. pWallDevice must also list a
    /// monitor with that source index and a non-empty decoder Guid, or nothing changes.
    /// </summary>
    public void SetCellLock(WallLayout walllayout)
    {


      if (nSelectedRow < 0 || nSelectedColumn < 0) 
      {
        return;
      }
      MonitorTile monitortile = GetMonitorTileTag(nSelectedRow, nSelectedColumn);
      if (monitortile.nSourceIndex == 0)
      {
        return;
      }
      // Protection is switched on before any further check, so it stays on even when the method
      // returns early below.
      m_fpSpreadWall.ActiveSheet.Protect = true;
      CellRange column = cellRange();
      if (column == null) return;
      MonitorTile tile = GetMonitorTileTag(column.Row, column.Column);
      WallMonitor struWallMonitor = new WallMonitor();
      for (int j = 0; j < pWallDevice.m_lstWallMonitor.Count; j++)
      {
        if (pWallDevice.m_lstWallMonitor[j].m_nSourceIndex == tile.nSourceIndex)
        {
          struWallMonitor = pWallDevice.m_lstWallMonitor[j];
          break;
        }
      }

      if (struWallMonitor.m_DecoderUuid == Guid.Empty)
      {
        return;
      }

      for (int i = 0; i < walllayout.m_nRow; i++)
      {
        for (int k = 0; k < walllayout.m_nCol; k++)
        {
          MonitorTile mtile = GetMonitorTileTag(i, k);

          if (tile.nSourceIndex == mtile.nSourceIndex)
          {

            // Both images are loaded from the application base directory for every matching cell.
            // Image.FromFile throws if the file is missing.
            System.Drawing.Image imagecell = System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "CellLock.png");
            Picture imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png"));
            // The background icon comes from the cell's layout type. For POINT_ON_SOURCE, the
            // selected tile's item type picks among the sequence, spot, tile-spot and normal
            // icons.
            switch (mtile.nLayoutType)
            {
              case LAYOUT_TYPE.POINT_ON_SOURCE:
                if (tile.nItemType == MONITOR_ITEM_TYPE.LAYOUT_USER_FIXED)
                {
                  imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_MonitorSequence.png"));
                }
                else if (tile.nItemType == MONITOR_ITEM_TYPE.LAYOUT_SINGLE_FIXED)
                {
                  imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_MonitorSpot.png"));
                }
                else if (tile.nItemType == MONITOR_ITEM_TYPE.LAYOUT_MULTI_FIXED)
                {
                  imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_TileSpot.png"));
                }
                else
                {
                  imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_normal.png"));
                }
                break;
              case LAYOUT_TYPE.SEQUENCE_ON_SOURCE:
                imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_SVM.png"));
                break;
              case LAYOUT_TYPE.MAP_ON_SOURCE:
                imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_GIS.png"));
                break;
            }

            Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.CURRENT_MONITOR_GROUP_LAYOUT_ITEM, tile.LayoutItemUuid) as Layout;
            // A map-mode layout overrides the icon chosen above.
            if (layout != null && (layout.m_nScreenMode == SCREEN_MODE.PIP1_MAP || layout.m_nScreenMode == SCREEN_MODE.PIP1_MAP_FULL))
            {
              imageMTile = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_map_normal.png"));
            }

            // A sequence cell with no layout item falls back to the transparent image.
            if (mtile.nLayoutType == LAYOUT_TYPE.SEQUENCE_ON_SOURCE && mtile.LayoutItemUuid == Guid.Empty)
            {
              imageMTile = new Picture(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");

            }

            imageMTile.AlignVert = FarPoint.Win.VerticalAlignment.Center;
            imageMTile.AlignHorz = FarPoint.Win.HorizontalAlignment.Center;
            MultiOptionCellType cell = new MultiOptionCellType();
            cell.BackgroundImage = imageMTile;
            cell.TextAlign = FarPoint.Win.ButtonTextAlign.TextRightPictLeft;

            if (m_fpSpreadWall_Sheet1.Cells[i, k].Locked == false)
            {

              // Locking also sets bCellLocked on the selected tile and on its dicSourceMTile
              // entry, when one exists, so the lock state can be read back outside the sheet.
              m_fpSpreadWall_Sheet1.Cells[i, k].Locked = true;
              monitortile.bCellLocked = true;

              if (dicSourceMTile.ContainsKey(monitortile.nSourceIndex))
              {
                dicSourceMTile[monitortile.nSourceIndex].bCellLocked = true;
              }

              cell.Items = new string[] { mtile.strMLName };
              try
              {
                // The lock icon goes to Picture.True when strMLName parses to 0 and to
                // Picture.False otherwise. A non-numeric name throws in Convert.ToInt32 and falls
                // to Picture.False in the catch.
                if (Convert.ToInt32(mtile.strMLName) == 0)
                {
                  cell.Picture.True = imagecell;
                }
                else
                {
                  cell.Picture.False = imagecell;
                }
              }
              catch
              {
                cell.Picture.False = imagecell;

              }
            }
            else
            {
              // Unlocking uses the transparent image in the same True or False slot, which removes
              // the lock icon.
              m_fpSpreadWall_Sheet1.Cells[i, k].Locked = false;

              monitortile.bCellLocked = false;

              if (dicSourceMTile.ContainsKey(monitortile.nSourceIndex))
              {
                dicSourceMTile[monitortile.nSourceIndex].bCellLocked = false;
              }

              cell.Items = new string[] { mtile.strMLName };

              try
              {
                if (Convert.ToInt32(mtile.strMLName) == 0)
                {
                  cell.Picture.True = System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
                }
                else
                {
                  cell.Picture.False = System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
                }
              }
              catch
              {
                cell.Picture.False = System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
              }


            }

            // Replaces the cell's type, so the icon and label appear on the next repaint.
            m_fpSpreadWall_Sheet1.Cells[i, k].CellType = cell;


          }
        }
      }


    }

    /// <summary>
    /// Clears the Locked flag on every cell within walllayout's rows and columns. Icons and the
    /// bCellLocked flags on tiles are left as they are.
    /// </summary>
    public void SetCellUnlockAll(WallLayout walllayout)
    {
      MultiOptionCellType cell = new MultiOptionCellType();
      int rowCount = m_fpSpreadWall_Sheet1.RowCount;
      int colCount = m_fpSpreadWall_Sheet1.ColumnCount;

      // Returns without change when the sheet has fewer rows or columns than the layout, which
      // avoids indexing past the sheet.
      if (rowCount < walllayout.m_nRow || colCount < walllayout.m_nCol) return;


      for (int i = 0; i < walllayout.m_nRow; i++)
      {
        for (int j = 0; j < walllayout.m_nCol; j++)
        {


          m_fpSpreadWall_Sheet1.Cells[i, j].Locked = false;
        }
      }
    }
  }
}
