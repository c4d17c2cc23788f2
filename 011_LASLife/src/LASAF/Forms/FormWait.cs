/*
 * Shows an always-on-top, centred wait window with no control box, whose only content is a label
 * filling the form. The caller passes the message to Show for a non-blocking window, or to
 * ShowDialog, which blocks until other code closes the form.
 */
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASAF.Forms
{
    public class FormWait : Form
    {

        public FormWait()
        {
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            TopMost = true;
            Height = 150;
            StartPosition = FormStartPosition.CenterScreen;

            _Label.TextAlign = ContentAlignment.MiddleCenter;
            _Label.Font = VelmeTro.General.FontHelper.GetUniversB67Font(10f, FontStyle.Bold);
            _Label.Dock = DockStyle.Fill;
            Controls.Add(_Label);
        }


        private LMSLabel _Label = new LMSLabel();

        /// <summary>
        /// Only the getter is overridden, so an assigned colour goes to the base setter but reads
        /// always return the fixed theme colour.
        /// </summary>
        public override Color BackColor
        {
            get { return VelmeTro.General.LMSColor.GrayWhite; }
        }


        public override Color ForeColor
        {
            get { return VelmeTro.General.LMSColor.TextColor; }
        }


        public override System.Drawing.Font Font
        {
            get { return GUIRender.GetFont(base.Font); }
        }


        public void Show(string Text)
        {
            _Label.Text = Text;
            base.Show();
        }


        public void ShowDialog(string Text)
        {
            _Label.Text = Text;
            base.ShowDialog();
        }

    }
}
