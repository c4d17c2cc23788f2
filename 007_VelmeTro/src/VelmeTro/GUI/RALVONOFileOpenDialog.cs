/*
 * Wraps a RALVONOFileOpenDialogForm as a toolbox component: every property here reads or writes
 * the same-named member of that form, and ShowDialog runs it modally. The form is created in the
 * constructor, so properties can be set before it is shown. When built with an image delegate, the
 * form receives CallCreatePreviewImage, which either forwards to the caller's delegate or loads
 * the form's PathName from disk as a preview.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;

namespace VelmeTro.GUI
{
    [ToolboxBitmap(typeof(RALVONOFileOpenDialog), "RALVONOFileOpenDialog.bmp")]
    [ToolboxItem(true)]
	public class RALVONOFileOpenDialog: System.ComponentModel.Component
	{
       
        /// <summary>
        /// Signature for preview producers: takes an object and returns an image, or null when none
        /// can be made.
        /// </summary>
        public delegate System.Drawing.Image DelegateCreateImage(Object AObject);
        private DelegateCreateImage m_DelegateCreateImage = null;
        protected RALVONOFileOpenDialogForm m_TheFileDialog;
     
        /// <summary>
        /// The caller's delegate is stored rather than handed to the form; the form gets
        /// CallCreatePreviewImage instead, so m_DelegateCreateImage is invoked with this component
        /// as its argument.
        /// </summary>
        public RALVONOFileOpenDialog(DelegateCreateImage CallCreateImage)
        {
            m_DelegateCreateImage = CallCreateImage;
            m_TheFileDialog = new RALVONOFileOpenDialogForm(new DelegateCreateImage(CallCreatePreviewImage));
        }

        /// <summary>
        /// The form is built with a null delegate here, so no preview callback is passed to it.
        /// </summary>
        public RALVONOFileOpenDialog()
        {
            if (m_TheFileDialog == null)
            {
                m_TheFileDialog = new RALVONOFileOpenDialogForm(null);
            }
        }
        
        /// <summary>
        /// Blocks until the form closes, then reports the DialogResult the form was left with.
        /// </summary>
        public DialogResult ShowDialog()
        {
            
            m_TheFileDialog.BringToFront();
            m_TheFileDialog.ShowDialog();
            return m_TheFileDialog.DialogResult;

        }
        
        /// <summary>
        /// Fallback path: with no caller delegate, the argument is cast to the form and its current
        /// PathName is loaded; any other argument type throws InvalidCastException.
        /// </summary>
        private Image CallCreatePreviewImage(Object Object)
        {
            if (m_DelegateCreateImage == null)
            {
                RALVONOFileOpenDialogForm TheFileOpenDialog = (RALVONOFileOpenDialogForm) Object;
                return this.CreateImage(TheFileOpenDialog.PathName);
            }
            // Passes this component, not the form, so the caller's delegate sees this wrapper.
            return m_DelegateCreateImage(this);
        }
          
        
        /// <summary>
        /// Returns null for any failure from Image.FromFile, such as a missing file or one that is
        /// not a readable image, so callers get null instead of an exception.
        /// </summary>
        private Image CreateImage(string pathName)
        {
            Image loadedImage = null;
            try
            {
               
          
                loadedImage = Image.FromFile(pathName);
                return loadedImage;
            }
            catch (Exception e)
            {
                string s = e.Source;

                return null;
            }
        }

        #region Eigenschaften

        /// <summary>
        /// Browsable false keeps PathName and the two list properties out of the designer's
        /// property grid, so they are only reachable from code.
        /// </summary>
        [CategoryAttribute("Misc"), BrowsableAttribute(false)]
        public string PathName
        {
            get
            {
                return this.m_TheFileDialog.PathName;
            }
            set
            {
                
                    this.m_TheFileDialog.PathName = value;
                
            }
        }


        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public string FileName
        {
            get
            {
                return this.m_TheFileDialog.FileName;
                
            }
            set
            {
                
                this.m_TheFileDialog.FileName = value;   
            }
        }

        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public string DefaultExt
        {
            get
            {

                return m_TheFileDialog.DefaultExt;
            }
            set
            {
                m_TheFileDialog.DefaultExt = value;    
            }
        }

        /// <summary>
        /// Read-only: there is no setter, and the list returned is whatever the form holds.
        /// </summary>
        [CategoryAttribute("Misc"), BrowsableAttribute(false)]
        public ArrayList FileNames
        {
            get
            {
                return this.m_TheFileDialog.FileNames;
            }
        }

        [CategoryAttribute("Misc"), BrowsableAttribute(false)]
        public ArrayList PathNames
        {
            get
            {
                return this.m_TheFileDialog.PathNames;
            }
        }

        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public string Filter
        {
            get
            {
                return this.m_TheFileDialog.Filter;
            }
            set
            {
                // Assigns only when the filter text differs, so setting the same value leaves the
                // form untouched.
                if (value != m_TheFileDialog.Filter)
                {
                    m_TheFileDialog.Filter = value;
                }
            }
        }

        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public string InitialDirectory
        {
            get
            {
                return m_TheFileDialog.InitialDirectory;
            }
            set
            {
                m_TheFileDialog.InitialDirectory = value;        
            }
        }


        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public bool Multiselect
        {
            get
            {
                return m_TheFileDialog.Multiselect;               
               
            }
            set
            {
                m_TheFileDialog.Multiselect = value;
            }
        }


        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public bool CheckFileExists
        {
            get
            {
                return m_TheFileDialog.CheckFileExists;
            }
            set
            {
                m_TheFileDialog.CheckFileExists = value;
            }
        }

        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public bool CheckPathExists
        {
            get
            {
                return m_TheFileDialog.CheckPathExists;
            }
            set
            {
                m_TheFileDialog.CheckPathExists = value;
            }
        }
        #endregion

        #region Eigenschaften

        [CategoryAttribute("Misc"), BrowsableAttribute(true)]
        public bool AddExtension
        {
            get
            {
                return m_TheFileDialog.AddExtension;
            }
            set
            {
                m_TheFileDialog.AddExtension = value;
            }
        }

        #endregion	
    }
}
