/*
 * Shows an always-on-top, centred message with an OK button that closes the form; the text comes
 * in through Show or ShowDialog. AutoSize with GrowAndShrink fits the form to its children: a 350
 * by 200 panel holding a label that fills it, and the button below the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;

namespace LASAF.Forms
{
    public class FormWaitwithOK : Form
    {

        public FormWaitwithOK()
        {
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;

            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            AutoSize = true;
            _Panel.Location = new Point(0, 0);
            _Panel.Size = new Size(350, 200);

            _Label.TextAlign = ContentAlignment.MiddleCenter;
            _Label.Font = FontHelper.GetUniversB67Font(12f, FontStyle.Bold);
            _Label.Dock = DockStyle.Fill;
            _Panel.Controls.Add(_Label);

            _ButtonOK.CornerType = RoundedCorner.Corner56;
            _ButtonOK.FixAlignment = true;
            _ButtonOK.FixButtonSize = ButtonSize.Fix50;
            _ButtonOK.Font = new Font("UniversCond", 8);
            _ButtonOK.Size = new Size(100, 20);
            // Centred under the panel: x = 350 / 2 - 100 / 2 = 125 and y = panel bottom 200 + 20 =
            // 220. AutoSize then grows the form to enclose the button.
            _ButtonOK.Location = new Point(_Panel.Width / 2 - _ButtonOK.Width / 2, _Panel.Bottom + 20);
            _ButtonOK.Text = "OK";
            _ButtonOK.Enabled = true;
            _ButtonOK.Visible = true;
            _ButtonOK.Click += new System.EventHandler(_ButtonOK_Click);
            this.Controls.Add(_Panel);

            Controls.Add(_ButtonOK);
        }

        private RALVONOPanel _Panel = new RALVONOPanel();
        private LMSLabel _Label = new LMSLabel();
        private LMSButton _ButtonOK = new LMSButton();

        /// <summary>
        /// Event: Click on OK Button
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event args</param>
        private void _ButtonOK_Click(object sender, EventArgs e)
        {
            Close();
        }



        /// <summary>
        /// Getter-only override: an assignment reaches the base property, but reads always return
        /// the fixed theme colour.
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


        /// <summary>
        /// Blocks the caller until the OK button closes the form.
        /// </summary>
        public void ShowDialog(string Text)
        {
            _Label.Text = Text;
            base.ShowDialog();
        }

    }
}
