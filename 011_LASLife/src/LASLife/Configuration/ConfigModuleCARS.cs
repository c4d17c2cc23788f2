/*
 * Keeps a list of CARS compound entries (wavenumber, vibrational mode, compound name) in a
 * three-column CSV file in the user data folder, and lets the user browse, add, edit and delete
 * them. _Compounds and the combo box items run in parallel: entry i of the list is shown as item i
 * of the combo. Selecting an item fills the three text boxes. Editing the boxes enables Save and
 * Discard. Save and Delete rewrite the whole file from the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using VelmeTro.GUI;
using CommonDataStructures;

namespace LASLife.Configuration
{
    /// <summary>
    /// Module to enter wavenumbers for CARS compounds
    /// </summary>
    public class ConfigModuleCARS : ConfigBaseModule
    {
        /// <summary>
        /// The controls are built before loading so LoadCompounds can fill the combo box. Selecting
        /// index 0 afterwards fires cboCompounds_SelectedIndexChanged, which fills the text boxes
        /// with the first entry. With no file or no entries, nothing is selected and the boxes stay
        /// empty.
        /// </summary>
        public ConfigModuleCARS()
        {
            // RelocateTabControls restores this same 500 height. The form height follows the tab
            // control's bottom plus 40.
            m_TabControl.Size = new System.Drawing.Size(m_TabControl.Size.Width, 500);
            Height = m_TabControl.Bottom + 40;
            Text = "CARS";
            InitControls();
            LoadCompounds();
            if (_cboCompounds.Items.Count > 0)
                _cboCompounds.SelectedIndex = 0;
        }
        /// <summary>
        /// Holds one array per compound: [0] wavenumber, [1] vibrational mode, [2] compound name.
        /// Index i here matches item i of _cboCompounds, so every insert or removal must be done on
        /// both lists at the same index.
        /// </summary>
        private List<string[]> _Compounds = new List<string[]>();

        private void LoadCompounds()
        {
            try
            {
                // A missing file is not an error; the list simply starts empty.
                string FileName = AppEnvironment.GetUserDataPath() + @"\CARS Wavenumbers.csv";
                if (!File.Exists(FileName))
                    return;
                using (StreamReader sr = new StreamReader(FileName))
                {
                    string Line = null;
                    while ((Line = sr.ReadLine()) != null)
                    {
                        // Plain comma split with no quoting, into three fields at most: the name
                        // comes last, so a comma in it stays in the name. A line with fewer than
                        // three fields throws, which ends loading, and lines read before it stay
                        // loaded.
                        string[] Items = Line.Split(new char[] { ',' }, 3);
                        // The combo and the list are filled in the same order, which keeps them
                        // parallel.
                        _cboCompounds.Items.Add(Items[2]);
                        _Compounds.Add(Items);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure while reading, including a short line, is shown in the form caption
                // instead of being raised.
                Text = Ex.Message;
            }
        }
        /// <summary>
        /// Rewrites the whole file from _Compounds in list order, one comma-joined line per entry,
        /// so after Save or Delete the file matches the list.
        /// </summary>
        private void SaveCompounds()
        {
            StreamWriter Writer = new StreamWriter(AppEnvironment.GetUserDataPath() + @"\CARS Wavenumbers.csv");
            foreach (string[] Items in _Compounds)
                Writer.WriteLine(Items[0] + "," + Items[1] + "," + Items[2]);
            Writer.Close();
        }
        private LMSControlPanel _PanelCompound = new LMSControlPanel();
        private LMSComboBox _cboCompounds = new LMSComboBox();
        private LMSLabel _lblWavenumber = new LMSLabel();
        private RALVONOTextBox _txtWavenumber = new RALVONOTextBox();
        private LMSLabel _lblVibrationalMode = new LMSLabel();
        private RALVONOTextBox _txtVibrationalMode = new RALVONOTextBox();
        private LMSLabel _lblCompound = new LMSLabel();
        private RALVONOTextBox _txtCompound = new RALVONOTextBox();
        private LMSButton _btnNew = new LMSButton();
        private LMSButton _btnDelete = new LMSButton();
        private LMSButton _btnSave = new LMSButton();
        private LMSButton _btnDiscard = new LMSButton();
        /// <summary>
        /// Lays out one panel that holds the compound selector, three edit boxes and four buttons.
        /// Every edit box reports its changes to TextHasChanged.
        /// </summary>
        private void InitControls()
        {
            _PanelCompound.Text = "Compounds";
            AddControl(m_TabPageBlank, _PanelCompound, 20, 10, 290, 210);

            _cboCompounds.SelectedIndexChanged += new EventHandler(cboCompounds_SelectedIndexChanged);
            AddControl(_PanelCompound, _cboCompounds, 20, 30, 250, 20);

            _lblWavenumber.Text = "Wavenumber:";
            AddControl(_PanelCompound, _lblWavenumber, 20, 72, 80, 20);
            _txtWavenumber.TextAlign = HorizontalAlignment.Right;
            _txtWavenumber.TextChanged += new EventHandler(TextHasChanged);
            AddControl(_PanelCompound, _txtWavenumber, 105, 70, 40, 20);

            _lblVibrationalMode.Text = "Vibrational Mode:";
            AddControl(_PanelCompound, _lblVibrationalMode, 20, 102, 84, 20);
            _txtVibrationalMode.TextChanged += new EventHandler(TextHasChanged);
            AddControl(_PanelCompound, _txtVibrationalMode, 105, 100, 150, 20);

            _lblCompound.Text = "Compound:";
            AddControl(_PanelCompound, _lblCompound, 20, 132, 80, 20);
            _txtCompound.TextChanged += new EventHandler(TextHasChanged);
            AddControl(_PanelCompound, _txtCompound, 105, 130, 150, 20);

            _btnNew.Text = "New";
            _btnNew.Click += new EventHandler(btnNew_Click);
            AddControl(_PanelCompound, _btnNew, 20, 170, 60, 20);

            _btnDelete.Text = "Delete";
            _btnDelete.Click += new EventHandler(btnDelete_Click);
            AddControl(_PanelCompound, _btnDelete, 80, 170, 60, 20);

            _btnSave.Text = "Save";
            _btnSave.Click += new EventHandler(btnSave_Click);
            AddControl(_PanelCompound, _btnSave, 155, 170, 60, 20);

            _btnDiscard.Text = "Discard";
            _btnDiscard.Click += new EventHandler(btnDiscard_Click);
            AddControl(_PanelCompound, _btnDiscard, 215, 170, 60, 20);
        }
        /// <summary>
        /// Set to true while cboCompounds_SelectedIndexChanged fills the text boxes, so those
        /// changes are not taken for user edits.
        /// </summary>
        private bool _CalledByCode;
        /// <summary>
        /// Any user edit enables Save and Discard; the _CalledByCode guard skips changes made by
        /// code.
        /// </summary>
        private void TextHasChanged(object sender, EventArgs e)
        {
            if (_CalledByCode)
                return;
            _btnSave.Enabled = true;
            _btnDiscard.Enabled = true;
        }
        /// <summary>
        /// btnSave_Click reads empty combo text as a new entry. Clearing the boxes here goes
        /// through TextHasChanged without the guard, so it can enable Save and Discard.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            _cboCompounds.Text = "";
            _txtWavenumber.Clear();
            _txtVibrationalMode.Clear();
            _txtCompound.Clear();
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A new entry (empty combo text, after New) or no selection has no stored entry to delete.
            if (_cboCompounds.Text.Length == 0 || _cboCompounds.SelectedIndex < 0)
                return;
            if (RALVONOMessageBox.Show("Delete compound '" + _txtCompound.Text + "'?",
               Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            // The list entry is removed first, while SelectedIndex still points at it. Removing
            // the combo item first would change the selection before the list removal used it.
            _Compounds.RemoveAt(_cboCompounds.SelectedIndex);
            _cboCompounds.Items.RemoveAt(_cboCompounds.SelectedIndex);
            // Reselecting the first item refills the text boxes. If the list is now empty, the
            // boxes keep the deleted entry's text.
            if (_cboCompounds.Items.Count > 0)
                _cboCompounds.SelectedIndex = 0;
            SaveCompounds();
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Empty combo text means a new entry (see btnNew_Click). Otherwise the selected entry
            // is overwritten in place.
            if (_cboCompounds.Text.Length == 0)
            {
                bool bInserted = false;
                // The new entry goes in before the first stored name whose CompareTo with the new
                // name returns 1. Example: with names [Ethanol, Nitrogen] and a new 'Methane',
                // Ethanol gives a negative value and Nitrogen gives 1, so the entry goes in at
                // index 1. An equal name gives 0, so a duplicate is placed after it.
                for (int i = 0; i < _Compounds.Count; i++)
                    if (_Compounds[i][2].CompareTo(_txtCompound.Text) == 1)
                    {
                        string[] Items = new string[3];
                        Items[0] = _txtWavenumber.Text;
                        Items[1] = _txtVibrationalMode.Text;
                        Items[2] = _txtCompound.Text;

                        _Compounds.Insert(i, Items);
                        _cboCompounds.Items.Insert(i, Items[2]);
                        // Setting SelectedIndex fires cboCompounds_SelectedIndexChanged, which
                        // reloads the boxes from the stored entry and disables Save and Discard.
                        _cboCompounds.SelectedIndex = i;
                        bInserted = true;
                        break;
                    }
                // If no stored name sorts after the new one, the entry is appended. Items.Add
                // returns the new item's index, which is then selected.
                if (!bInserted)
                {
                    string[] Items = new string[3];
                    Items[0] = _txtWavenumber.Text;
                    Items[1] = _txtVibrationalMode.Text;
                    Items[2] = _txtCompound.Text;

                    _Compounds.Add(Items);
                    _cboCompounds.SelectedIndex = _cboCompounds.Items.Add(Items[2]);
                }
            }
            else
            {
                string[] Items = new string[3];
                Items[0] = _txtWavenumber.Text;
                Items[1] = _txtVibrationalMode.Text;
                Items[2] = _txtCompound.Text;

                // Replaces the whole array and updates the combo label at the same index, so a
                // renamed compound shows its new name.
                _Compounds[_cboCompounds.SelectedIndex] = Items;
                _cboCompounds.Items[_cboCompounds.SelectedIndex] = Items[2];
            }
            SaveCompounds();
            _btnSave.Enabled = false;
            _btnDiscard.Enabled = false;
        }
        /// <summary>
        /// Reverts the edits. With no selection it clears the boxes as New does; otherwise it puts
        /// the stored name back in the combo and reloads the boxes from the stored entry.
        /// </summary>
        private void btnDiscard_Click(object sender, EventArgs e)
        {
            if (_cboCompounds.SelectedIndex < 0)
                btnNew_Click(null, null);
            else
            {
                _cboCompounds.Text = _Compounds[_cboCompounds.SelectedIndex][2];
                cboCompounds_SelectedIndexChanged(null, null);
            }
            _btnSave.Enabled = false;
            _btnDiscard.Enabled = false;
        }
        private void cboCompounds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Needs a valid SelectedIndex, because it indexes _Compounds directly.
            string[] Compound = _Compounds[_cboCompounds.SelectedIndex];
            _CalledByCode = true;
            _txtWavenumber.Text = Compound[0];
            _txtVibrationalMode.Text = Compound[1];
            _txtCompound.Text = Compound[2];
            _CalledByCode = false;
            // The freshly loaded values match the stored entry, so there is nothing to save or
            // discard.
            _btnSave.Enabled = false;
            _btnDiscard.Enabled = false;
        }
        /// <summary>
        /// Sets the bounds in pixels relative to the container, then adds the control to it.
        /// </summary>
        private void AddControl(Control Container, Control Control, int nLeft, int nTop, int nWidth, int nHeight)
        {
            Control.Left = nLeft;
            Control.Top = nTop;
            Control.Width = nWidth;
            Control.Height = nHeight;
            Container.Controls.Add(Control);
        }
        /// <summary>
        /// Keeps the tab control at the 500 height set in the constructor; it resizes only when the
        /// height differs.
        /// </summary>
        protected override void RelocateTabControls()
        {
            if (m_TabControl.Height != 500)
                m_TabControl.Size = new System.Drawing.Size(m_TabControl.Size.Width, 500);
        }
    }
}
