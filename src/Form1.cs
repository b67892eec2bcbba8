using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace MetroProvider
{
    /// <summary>
    /// The search window: each change of the query lists the installed apps that match it, and
    /// activating a row launches that app.
    /// </summary>
    class Form1 : Form
    {
        private MetroPackageManager m_packageManager;
        private TextBox m_queryBox;
        private ListView m_resultList;

        public Form1()
        {
            m_packageManager = new MetroPackageManager();

            Text = "Metro Apps";
            m_queryBox = new TextBox();
            m_queryBox.Dock = DockStyle.Top;
            m_queryBox.TextChanged += queryBox_TextChanged;

            m_resultList = new ListView();
            m_resultList.Dock = DockStyle.Fill;
            m_resultList.View = View.List;
            m_resultList.SmallImageList = new ImageList();
            m_resultList.ItemActivate += resultList_ItemActivate;

            Controls.Add(m_resultList);
            Controls.Add(m_queryBox);
        }

        private void queryBox_TextChanged(object sender, EventArgs e)
        {
            m_resultList.Items.Clear();
            m_packageManager.QueryByString(m_queryBox.Text, this);
        }

        /// <summary>
        /// Adds a row for one hit. Its icon is keyed by szIconPath, so each file is read once.
        /// </summary>
        public void onNewItem(MetroApp theApp, string szIconPath)
        {
            if (!m_resultList.SmallImageList.Images.ContainsKey(szIconPath))
                m_resultList.SmallImageList.Images.Add(szIconPath, Icon.ExtractAssociatedIcon(szIconPath));
            m_resultList.Items.Add(theApp.Caption, szIconPath).Tag = theApp;
        }

        /// <summary>
        /// Launches the app from a new copy of this program, since the launcher waits for a line
        /// of input.
        /// </summary>
        private void resultList_ItemActivate(object sender, EventArgs e)
        {
            foreach (ListViewItem theItem in m_resultList.SelectedItems)
                Process.Start(ProgramHelper.ExecutablePath, "/launch_metro_app " + ((MetroApp)theItem.Tag).Identifier);
        }
    }
}
