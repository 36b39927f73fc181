namespace VMM
{
	public partial class LayoutManagement
	{
		/// <summary>After the wall-layout tree is rebuilt, selects again the layout that was selected before.</summary>
		private void RetainSelectedItemBeforeRedraw(WallLayoutNodeItem nodeItem)
		{
			if (nodeItem == null || nodeItem.wallLayout == null) return;
			foreach (WallLayoutNodeItem item in WallLayoutNodeCollection)
			{
				if (item.wallLayout != null && item.wallLayout.Uuid == nodeItem.wallLayout.Uuid)
				{
					item.IsSelected = true;
					selectedWallLayoutNodeItem = item;
					return;
				}
			}
		}
	}
}
