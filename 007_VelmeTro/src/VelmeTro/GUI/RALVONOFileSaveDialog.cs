/*
 * A designer-droppable component that wraps a RALVONOFileSaveDialogForm, forwards its settings
 * through properties and shows it modally. It passes the form a preview callback. If a
 * DelegateCreateImage was supplied, that delegate produces the image and receives this component
 * as its argument. Otherwise the image is loaded from the form's current PathName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
    /// <summary>
    /// A Component so it can be dropped onto a form in the designer. The toolbox icon comes from
    /// the embedded RALVONOFileSaveDialog.bmp resource.
    /// </summary>
    [
    ToolboxBitmap(typeof(RALVONOFileSaveDialog), "RALVONOFileSaveDialog.bmp"),
    ToolboxItem(true)
    ]
    public class RALVONOFileSaveDialog : System.ComponentModel.Component
    {

        
        #region delegate
        /// <summary>
        /// Signature for a caller-supplied preview image factory.
        /// </summary>
        public delegate System.Drawing.Image DelegateCreateImage(object AObject);
        #endregion

        /// <summary>
        /// Stays null when the parameterless constructor is used, which makes previews fall back to
        /// loading the file from disk.
        /// </summary>
        private DelegateCreateImage m_DelegateCreateImage;
        protected RALVONOFileSaveDialogForm m_TheFileDialog;
        public RALVONOFileSaveDialog(DelegateCreateImage CallCreateImage)
        {
            m_DelegateCreateImage = CallCreateImage;
            // The form gets CallCreatePreviewImage, not the user delegate directly, so the
            // fallback logic always sits in between.
            m_TheFileDialog = new RALVONOFileSaveDialogForm(CallCreatePreviewImage);
        }
        public RALVONOFileSaveDialog()
        {
            m_TheFileDialog = new RALVONOFileSaveDialogForm(CallCreatePreviewImage);
        }
        public System.Windows.Forms.DialogResult ShowDialog()
        {
            // Recreates the form if it has been cleared, so a call here always has a form to show.
            if (m_TheFileDialog == null)
                m_TheFileDialog = new RALVONOFileSaveDialogForm(CallCreatePreviewImage);
            m_TheFileDialog.BringToFront();
            m_TheFileDialog.ShowDialog();
            // The form's DialogResult is read after the modal call returns, so it holds the button
            // that closed it.
            return m_TheFileDialog.DialogResult;
        }
        private System.Drawing.Image CallCreatePreviewImage(object Object)
        {
            if (m_DelegateCreateImage == null)
            {
                // Only the fallback path uses the argument, and it must be the form itself, or the
                // cast throws InvalidCastException.
                RALVONOFileSaveDialogForm fileForm = (RALVONOFileSaveDialogForm)Object;
                return CreateImage(fileForm.PathName);
            }
            // The custom delegate receives this component rather than the form, so it can read
            // PathName or FileName through the wrapper properties.
            return m_DelegateCreateImage(this);
        }
        private System.Drawing.Image CreateImage(string pathName)
        {
            Image img = null;
            try
            {
                // Image.FromFile throws for missing files or data that is not a supported image
                // format. Any such exception ends up as a null preview.
                img = Image.FromFile(pathName);
                return img;
            }
            catch (System.Exception ex)
            {
                string source = ex.Source;
                return null;
            }
        }
        #region Property
        [
        Category("Misc"),
        Browsable(false)
        ]
        public string PathName
        {
            // Every property reads or writes the wrapped form directly, so values set before
            // ShowDialog are the ones the form displays.
            get { return m_TheFileDialog.PathName; }
            set { m_TheFileDialog.PathName = value; }
        }

        [
        Browsable(true),
        Category("Misc")
        ]
        public string FileName
        {
            get { return m_TheFileDialog.FileName; }
            set { m_TheFileDialog.FileName = value; }
        }
        [
        Category("Misc"),
        Browsable(true)
        ]
        public string DefaultExt
        {
            get { return m_TheFileDialog.DefaultExt; }
            set { m_TheFileDialog.DefaultExt = value; }
        }
        [
        Category("Misc"),
        Browsable(false)
        ]
        public System.Collections.ArrayList FileNames
        {
            // Read-only here: selection results come from the form after the dialog has run.
            get { return m_TheFileDialog.FileNames; }
        }
        [
        Browsable(false),
        Category("Misc")
        ]
        public System.Collections.ArrayList PathNames
        {
            get { return m_TheFileDialog.PathNames; }
        }

        [
        Browsable(true),
        Category("Misc")
        ]
        public string Filter
        {
            get { return m_TheFileDialog.Filter; }
            set
            {
                // The form's Filter is only reassigned when the new value differs from the current
                // one.
                if (value != m_TheFileDialog.Filter)
                {
                    m_TheFileDialog.Filter = value;
                }
            }
        }
        [
        Browsable(true),
        Category("Misc")
        ]
        public string InitialDirectory
        {
            get { return m_TheFileDialog.InitialDirectory; }
            set { m_TheFileDialog.InitialDirectory = value; }
        }

        [
        Category("Misc"),
        Browsable(true)
        ]
        public bool Multiselect
        {
            get { return m_TheFileDialog.Multiselect; }
            set { m_TheFileDialog.Multiselect = value; }
        }
        [
        Browsable(true),
        Category("Misc")
        ]
        public bool CheckFileExists
        {
            get { return m_TheFileDialog.CheckFileExists; }
            set { m_TheFileDialog.CheckFileExists = value; }
        }
        [
        Browsable(true),
        Category("Misc")
        ]
        public bool CheckPathExists
        {
            get { return m_TheFileDialog.CheckPathExists; }
            set { m_TheFileDialog.CheckPathExists = value; }
        }

        [
        Category("Misc"),
        Browsable(true)
        ]
        public bool AddExtension
        {
            get { return m_TheFileDialog.AddExtension; }
            set { m_TheFileDialog.AddExtension = value; }
        }

        #endregion

    }
}
