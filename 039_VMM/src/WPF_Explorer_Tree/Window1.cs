using System;
using System.Windows;
using System.Windows.Controls;
using CommonLib;

namespace WPF_Explorer_Tree
{
    /// <summary>
    /// Browses a remote VMD's disk as a tree: a node asks for its sub-folders (GetSubFolder), the
    /// answer is laid in with SetDirTreeItem, and a double-clicked file becomes strSelectedFilePath.
    /// </summary>
    public class Window1 : Window
    {
        public delegate void GetSubFolderEventHandler(string header, object sender);
        public delegate void DoubleClickTreeItemEventHandler();
        public delegate void SetSubFolderEventHandler(IPWallDirInfo ipwallDirInfo);

        public event GetSubFolderEventHandler GetSubFolder;
        public event DoubleClickTreeItemEventHandler DoubleClickTreeItem;
        public event SetSubFolderEventHandler SetSubFolder;

        public IPWallDirInfo gIPWallDirInfo;
        public string strSelectedFilePath = "";
        public Grid ContentGrid = new Grid();
        private readonly TreeView m_Tree = new TreeView();
        private bool m_bLoaded;

        public Window1()
        {
            Title = "Explorer";
            Width = 400;
            Height = 500;
            ContentGrid.Children.Add(m_Tree);
            Content = ContentGrid;
            m_Tree.MouseDoubleClick += (s, e) =>
            {
                TreeViewItem item = m_Tree.SelectedItem as TreeViewItem;
                if (item != null && item.Tag is string && !(bool)(item.DataContext ?? false))
                {
                    strSelectedFilePath = (string)item.Tag;
                    DoubleClickTreeItem?.Invoke();
                }
            };
        }

        /// <summary>The first answer fills the root; later ones leave it.</summary>
        public void WindowLoded()
        {
            if (m_bLoaded || gIPWallDirInfo == null) return;
            m_bLoaded = true;
            m_Tree.Items.Clear();
            m_Tree.Items.Add(MakeFolder(gIPWallDirInfo.m_strPath));
        }

        /// <summary>Hands an answer to whoever listens on SetSubFolder.</summary>
        public void RaiseSetSubFolder(IPWallDirInfo info) { SetSubFolder?.Invoke(info); }

        private TreeViewItem MakeFolder(string path)
        {
            TreeViewItem item = new TreeViewItem { Header = path, Tag = path, DataContext = true };
            item.Items.Add(new TreeViewItem { Header = "..." });
            item.Expanded += (s, e) =>
            {
                if (ReferenceEquals(s, e.OriginalSource)) GetSubFolder?.Invoke(path, item);
            };
            return item;
        }

        /// <summary>Lays the folders and files of one answer under the node that asked for them.</summary>
        public void SetDirTreeItem(object sender, IPWallDirInfo info)
        {
            TreeViewItem parent = sender as TreeViewItem;
            ItemCollection items = parent != null ? parent.Items : m_Tree.Items;
            items.Clear();
            string root = info.m_strPath.EndsWith("\\") ? info.m_strPath : info.m_strPath + "\\";
            foreach (string dir in info.m_lstDirectory)
                items.Add(MakeFolder(root + dir));
            foreach (string file in info.m_lstFile)
                items.Add(new TreeViewItem { Header = file, Tag = root + file, DataContext = false });
        }
    }
}
