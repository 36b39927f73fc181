// Stand-in for Microsoft ReportViewer (Microsoft.Reporting.WinForms): the viewer control, its local
// report with named data sources, and the page-count mode. The report layout (.rdlc) is not
// rendered: RefreshReport lists, for each data source in order, every row of its data with each
// public property's name and value, so the report's data is what the viewer shows.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum PageCountMode
    {
        Estimate = 0,
        Actual = 1
    }

    /// <summary>A named data set of the report; Value is a BindingSource, a list or one object.</summary>
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name]
        {
            get
            {
                foreach (ReportDataSource source in this)
                    if (string.Equals(source.Name, name, StringComparison.OrdinalIgnoreCase))
                        return source;
                return null;
            }
        }
    }

    public sealed class LocalReport
    {
        private readonly ReportDataSourceCollection m_DataSources = new ReportDataSourceCollection();

        public ReportDataSourceCollection DataSources
        {
            get { return m_DataSources; }
        }

        /// <summary>The layout's resource name; kept and shown, not rendered.</summary>
        public string ReportEmbeddedResource { get; set; }

        public string ReportPath { get; set; }
    }

    public class ReportViewer : UserControl
    {
        private readonly LocalReport m_LocalReport = new LocalReport();
        private readonly Label m_lblReport = new Label();
        private readonly ListView m_lvData = new ListView();

        public ReportViewer()
        {
            m_lblReport.Dock = DockStyle.Top;
            m_lblReport.Height = 20;
            m_lvData.Dock = DockStyle.Fill;
            m_lvData.View = View.Details;
            m_lvData.FullRowSelect = true;
            m_lvData.Columns.Add("Data set", 120);
            m_lvData.Columns.Add("Row", 40);
            m_lvData.Columns.Add("Field", 220);
            m_lvData.Columns.Add("Value", 200);
            Controls.Add(m_lvData);
            Controls.Add(m_lblReport);
        }

        public LocalReport LocalReport
        {
            get { return m_LocalReport; }
        }

        public PageCountMode PageCountMode { get; set; }

        /// <summary>The rows now shown: data set name, row number, field name and value text.</summary>
        public ListView.ListViewItemCollection ReportItems
        {
            get { return m_lvData.Items; }
        }

        public void RefreshReport()
        {
            m_lblReport.Text = m_LocalReport.ReportEmbeddedResource ?? m_LocalReport.ReportPath ?? "";
            m_lvData.BeginUpdate();
            m_lvData.Items.Clear();
            foreach (ReportDataSource source in m_LocalReport.DataSources)
            {
                int row = 0;
                foreach (object item in Rows(source.Value))
                {
                    if (item == null)
                        continue;
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
                    {
                        object value;
                        try { value = property.GetValue(item); }
                        catch (Exception ex) { value = ex.GetBaseException().Message; }
                        m_lvData.Items.Add(new ListViewItem(new[] { source.Name, row.ToString(), property.Name, Convert.ToString(value) }));
                    }
                    row++;
                }
            }
            m_lvData.EndUpdate();
        }

        private static IEnumerable Rows(object value)
        {
            BindingSource binding = value as BindingSource;
            if (binding != null)
                return binding.List;
            IListSource listSource = value as IListSource;
            if (listSource != null)
                return listSource.GetList();
            if (value is IEnumerable && !(value is string))
                return (IEnumerable)value;
            return new[] { value };
        }
    }
}
