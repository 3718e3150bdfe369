/*
 * Shows the dialog's MetersPath records in a list view, with a name column followed by one column
 * per sensor (Data.WMsCount of them), and lets the user edit, add, remove and fill down cells.
 * Initialize must run before anything else: it loads the records from parent.Session ordered by
 * ItemNr, records each loaded name in OriName, hooks the click events, builds hidden editors and
 * draws the rows. UpdateOne writes a row's texts back onto its entity. When saving,
 * GetWarningsBeforeSaving compares OriName with the current names and with removed items to build
 * a warning text and an old-to-new name map, UpdateRelatedItems applies that map to Test rows, and
 * OkBtnClicked deletes removed records, saves the rest and stores the column widths.
 */
using System;
using System.Collections.Generic;
using NHibernate.Criterion;
using MELSAVIA.UI.Shared;
using MELSAVIA.Rig.GenericDevices;
using Config.Entities;
using System.Windows.Forms;
using Common.Forms;
using System.Drawing;
using Common;
using log4net;
using MELSAVIA.Resources;

using NHibernate;
using MELSAVIA.UI;
using System.Linq;

namespace MELSAVIA.UI.Bench.Paths
{
    public class PathsMetersCtrl : BaseWithListViewEx<MetersPath>, ITabWithListViewEx
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PathsMetersCtrl));
        /// <summary>
        /// Name is 0 and FixedColumnsCount is 1, so this is 1 and the sensor columns start at index
        /// 1.
        /// </summary>
        readonly int fixedColumnsCount = (int)Column.FixedColumnsCount;
        enum Column : int
        {
            Name,
            FixedColumnsCount
        };
        private PathsDlg parent;
        private Control parentControl;
        private Control[] editors;

        public PathsMetersCtrl()
        {
        }

        public void Initialize(PathsDlg parent, Control parentControl)
        {
            this.parent = parent;
            this.parentControl = parentControl;
            try
            {
                // If the query fails, the error is logged and the list starts empty, so the
                // control is still built.
                MyItems = parent.Session.QueryOver<MetersPath>().OrderBy(x => x.ItemNr).Asc.List();
            }
            catch (System.Exception exc)
            {
                log.ErrorFormat("QueryOver<MetersPath>() failed ... {0}", exc.Message);
                MyItems = new List<MetersPath>();
            }

            foreach (MetersPath oneItem in MyItems)
            {
                // OriName holds the name as loaded, and GetWarningsBeforeSaving uses it to spot
                // renames; items created later by AddOne are not given one here.
                oneItem.OriName = oneItem.Name;
            }

            SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            // Only components that implement IRegReader can be picked for a sensor.
            var registerReaders = new List<MELSAVIA.Rig.GenericDevices.IRegReader>();
            foreach (var oneDev in parent.MelsaviaComponents)
            {
                if (oneDev is MELSAVIA.Rig.GenericDevices.IRegReader)
                {
                    registerReaders.Add(oneDev as MELSAVIA.Rig.GenericDevices.IRegReader);
                }
            }

            LocalSettings ls = Program.LocalSettings;

            // A saved width is used only if enough widths were stored. Otherwise the default of 60
            // is scaled by parent.Dpi / Constants.Dpi100pct; the multiply runs first, so with Dpi
            // twice Dpi100pct the width becomes 120.
            Columns.Add(Strings.Name, ls.MetersColumnCount > 0 ? ls.MetersColumnWidths[0] : 60 * parent.Dpi / Constants.Dpi100pct);
            int columnIx = 1;
            for (int i = 0; i < Data.WMsCount; i++)
            {
                // columnIx is the settings index, so sensor i reads width i + 1. If only 3 widths
                // were saved, sensors 3 and onward fall back to the scaled default of 50.
                Columns.Add($"{Strings.Sensor} {i + 1}", ls.MetersColumnCount > columnIx ? ls.MetersColumnWidths[columnIx] : 50 * parent.Dpi / Constants.Dpi100pct);
                columnIx++;
            }

            // Editors are indexed by column: slot 0 is the name TextBox and slot fixedColumnsCount
            // + i is the combo for sensor i. Every combo lists the same register readers found in
            // MelsaviaComponents.
            editors = new Control[fixedColumnsCount + Data.WMsCount];

            editors[0] = new TextBox();
            for (int i = 0; i < Data.WMsCount; i++)
            {
                ComboBox cbo = new ComboBox();
                foreach (var oneReg in registerReaders)
                {
                    cbo.Items.Add(oneReg.Cfg.Name);
                }
                editors[fixedColumnsCount + i] = cbo;
            }

            for (int i = 0; i < editors.Length; i++)
            {
                // Editors start hidden and are added to the parent dialog rather than to this list
                // view.
                editors[i].Visible = false;
                parent.Controls.Add(editors[i]);
            }

            RedrawAll();
        }

        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // Editing works only while Unlocked. Editors cover every column, so the index check
            // only skips clicks outside the known columns.
            if (!Unlocked) return;
            if (e.SubItem >= this.editors.Length) return;

            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!Unlocked) return;
            if (e.SubItem >= this.editors.Length) return;

            if (DialogResult.Yes == MessageBox.Show(
                Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                Strings.Confirmation,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question))
            {
                // copyStr stays null until the walk over Items reaches the clicked row, so rows
                // above it are left alone. On the clicked row the else branch takes its text and
                // colour. Each later row that has this column then gets both, so a right-click on
                // row 2 of 5 fills rows 3 to 5.
                string copyStr = null;
                int col = e.SubItem;
                Color col0 = Color.White;
                foreach (ListViewItem lvi in Items)
                {
                    if (copyStr != null && lvi.SubItems.Count > col)
                    {
                        lvi.SubItems[col].Text = copyStr;
                        lvi.SubItems[col].BackColor = col0;
                    }
                    else if (lvi == e.Item)
                    {
                        copyStr = lvi.SubItems[col].Text;
                        col0 = lvi.SubItems[col].BackColor;
                    }
                }
            }
        }

        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
        }

        public override void DrawOne(object myItem)
        {
            MetersPath dbMetersPath = (MetersPath)myItem;

            // The runtime MetersPath resolves the stored sensors against MelsaviaComponents. Each
            // column shows the resolved reader's name, or "---" when the reader list or that entry
            // is null.
            MELSAVIA.Rig.MetersPath metersPath = new MELSAVIA.Rig.MetersPath(dbMetersPath, parent.MelsaviaComponents);
            ListViewItem lvi = new ListViewItem(dbMetersPath.Name);
            for (int i = 0; i < Data.WMsCount; i++)
            {
                if (metersPath.RegisterReaders != null && metersPath.RegisterReaders[i] != null)
                    lvi.SubItems.Add(metersPath.RegisterReaders[i].Cfg.Name);
                else
                    lvi.SubItems.Add("---");
            }

            // Tag keeps the database entity so UpdateOne and the save paths can map a row back to
            // it.
            lvi.Tag = dbMetersPath;
            Items.Add(lvi);
        }

        public override void UpdateOne(ListViewItem lvi, object myItem)
        {
            MetersPath metersPath = (MetersPath)myItem;
            // Column 0 holds the name and sensor i comes from sub-item fixedColumnsCount + i. A
            // "---" text is passed to SetSensor as it stands.
            metersPath.Name = lvi.Text;

            for (int i = 0; i < Data.WMsCount; i++)
            {
                metersPath.SetSensor(i, lvi.SubItems[fixedColumnsCount + i].Text);
            }
        }

        public void AddOne()
        {
            string newName;
            int i = 1;
            // Picks the lowest free numeric suffix: if names ending in 1 and 2 exist, it picks 3.
            // The check is an exact, case-sensitive string comparison.
            while (true)
            {
                newName = Strings.New_sensors_path_name + i.ToString();
                bool ok = true;
                foreach (MetersPath oneMt in MyItems)
                {
                    if (oneMt.Name.Equals(newName))
                        ok = false;
                }
                if (ok) break;
                i++;
            }
            MetersPath newMetersPath = new MetersPath(newName, MyItems.Count);
            AddOne(newMetersPath);
        }

        public void RemoveSelected()
        {
            // The buttons are reset to the no-selection state only when the base class reports
            // that something was removed.
            if (base.RemoveSelected())
            {
                if (parent != null)
                    parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }

        /// <summary>
        /// renmInfo maps each old name to its new name, and an empty string means the path was
        /// removed. Dictionary.Add throws on a repeated key, so OriName values must not repeat
        /// across removed and renamed items.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            // base.OkBtnClicked runs before ToBeRemovedItems and MyItems are read.
            base.OkBtnClicked();
            string rslt = string.Empty;
            foreach (MetersPath oneMPath in ToBeRemovedItems)
            {
                if (oneMPath.OriName != null && oneMPath.OriName != string.Empty)//if user added and removed new item, ignore it
                {
                    // Only paths that at least one test references by their original name are
                    // reported and added to the map.
                    int count = 0;
                    foreach (Test t in parent.Tests)
                    {
                        if (t.MetersPath != null && t.MetersPath != string.Empty && t.MetersPath.Equals(oneMPath.OriName))
                            count++;
                    }
                    if (count > 0)
                    {
                        rslt += string.Format(Strings._0_path_1_used_by_2_tests_will_be_removed_3,
                            Strings.MetersTabPageTitle, oneMPath.Name, count, Environment.NewLine);
                        renmInfo.Add(oneMPath.OriName, string.Empty);
                    }
                }
            }

            foreach (MetersPath oneMPath in MyItems)
            {
                // An item counts as renamed when it has a loaded OriName that differs from its
                // current Name.
                if (oneMPath.OriName != null && oneMPath.OriName != string.Empty
                    && oneMPath.OriName != oneMPath.Name)
                {
                    int count = 0;
                    foreach (Test t in parent.Tests)
                    {
                        if (t.MetersPath != null && t.MetersPath != string.Empty && t.MetersPath.Equals(oneMPath.OriName))
                            count++;
                    }
                    if (count > 0)
                    {
                        rslt += string.Format(Strings._0_path_1_used_by_2_tests_will_be_renamed_to_3_4,
                            Strings.MetersTabPageTitle, oneMPath.OriName, count, oneMPath.Name, Environment.NewLine);
                        renmInfo.Add(oneMPath.OriName, oneMPath.Name);
                    }
                }
            }
            return rslt;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
            // Every query runs before any Test is changed. With a map such as A to B and B to
            // empty, the tests just moved to B are therefore not matched again by the B query and
            // cleared.
            var pending = new List<KeyValuePair<Test, string>>();
            foreach (var ri in renameInfo)
            {
                var tests = parent.Session.QueryOver<Test>().Where(x => x.MetersPath == ri.Key).List();
                foreach (Test e in tests)
                {
                    pending.Add(new KeyValuePair<Test, string>(e, ri.Value));
                }
            }
            foreach (var p in pending)
            {
                // Removed paths get an empty MetersPath, because their map value is string.Empty.
                p.Key.MetersPath = p.Value;
                parent.Session.Update(p.Key);
            }
        }

        public void OkBtnClicked()
        {
            base.OkBtnClicked();
            // Deletes and saves are only queued on the parent's session; committing them is left
            // to the caller.
            foreach (var oneItem in ToBeRemovedItems)
            {
                parent.Session.Delete(oneItem);
            }
            foreach (var oneItem in MyItems)
            {
                parent.Session.SaveOrUpdate(oneItem);
            }

            SaveUISettings();
        }

        private void SaveUISettings()
        {
            LocalSettings ls = Program.LocalSettings;
            bool colWidthChanged = false;
            // Widths are written only when the column count differs from the saved one or any
            // single width differs, so an unchanged layout does not trigger ls.Save.
            if (Columns.Count != ls.MetersColumnCount)
            {
                colWidthChanged = true;
            }
            else
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].Width != ls.MetersColumnWidths[i])
                    {
                        colWidthChanged = true;
                        break;
                    }
                }
            }

            if (colWidthChanged)
            {
                // The whole width array is replaced, so MetersColumnCount can then reflect the
                // current column count on the next load.
                ls.MetersColumnWidths = new int[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    ls.MetersColumnWidths[i] = Columns[i].Width;
                }
                ls.Save();
            }
        }
    }
}
