/*
 * Drives the library's controls through their public properties and events and checks what the
 * screens rely on. Where only a user's action would do, small subclasses or reflection call the
 * protected mouse and key handlers directly. Most tests build a control, subscribe to its events,
 * record each raised event in a list or counter, and compare that record with the expected
 * sequence. Drawing tests paint into a bitmap and probe single pixels. Tests that need window
 * handles, focus, modal loops or timers show a form or pump messages. FindFlowBar, FirstColumn and
 * AnswerNextMessageBox serve several tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.ApplicationWizard;
using VelmeTro.Collections;
using VelmeTro.General;
using VelmeTro.GUI;
using Xunit;

namespace LASAF.Tests
{
    /// <summary>
    /// The GUI control library 007_VelmeTro: its controls as the screens use them.
    /// </summary>
    public class VelmeTroTests
    {
        #region Numeric up-down

        /// <summary>
        /// Values outside Minimum..Maximum are clamped before ValueChanged fires, so 25 is reported
        /// as 10 and -3 as 0. Each of the three assignments differs from the value before it, and
        /// each yields exactly one recorded event.
        /// </summary>
        [Fact]
        public void NumericUpDownKeepsValueInRangeAndRaisesValueChanged()
        {
            LMSNumericUpDown num = new LMSNumericUpDown();
            num.Minimum = 0;
            num.Maximum = 10;
            List<decimal> changes = new List<decimal>();
            // The handler reads num.Value when the event fires, so the list holds the value after
            // clamping, not the value that was assigned.
            num.ValueChanged += delegate { changes.Add(num.Value); };

            num.Value = 25;
            num.Value = -3;
            num.Value = 4;

            Assert.Equal(new decimal[] { 10, 0, 4 }, changes.ToArray());
        }

        /// <summary>
        /// ValueWithoutEvent raises no ValueChanged but still clamps: 500 ends as Maximum 100. The
        /// single counted event comes from Value = 7.
        /// </summary>
        [Fact]
        public void NumericUpDownValueWithoutEventChangesSilently()
        {
            LMSNumericUpDown num = new LMSNumericUpDown();
            num.Maximum = 100;
            int nEvents = 0;
            num.ValueChanged += delegate { nEvents++; };

            num.ValueWithoutEvent = 500;
            num.Value = 7;

            Assert.Equal(1, nEvents);
            Assert.Equal(7, num.Value);
            num.ValueWithoutEvent = 500;
            Assert.Equal(100, num.Value);
        }

        #endregion

        #region Control panel

        /// <summary>
        /// Collapsing shrinks the panel to its caption height plus 4 pixels, and expanding restores
        /// the 150 pixels set before. ExtendedChanged fires once per state change, first with
        /// IsExtended false and then with true.
        /// </summary>
        [Fact]
        public void ControlPanelCollapsesToCaptionAndRestoresItsHeight()
        {
            LMSControlPanel panel = new LMSControlPanel();
            panel.PanelStyle = ControlPanelStyle.Collapsible;
            panel.Size = new Size(200, 150);
            List<bool> extended = new List<bool>();
            panel.ExtendedChanged += delegate(object sender, EventArgs e)
            {
                // The handler receives plain EventArgs, so it casts to ExtendedChangedArgs to read
                // IsExtended.
                extended.Add(((LMSControlPanel.ExtendedChangedArgs)e).IsExtended);
            };

            panel.PanelState = ControlPanelState.Collapsed;
            Assert.Equal(panel.CaptionHeight + 4, panel.Height);
            Assert.Equal(ControlPanelState.Collapsed, panel.PanelState);

            panel.PanelState = ControlPanelState.Expanded;
            Assert.Equal(150, panel.Height);
            Assert.Equal(new bool[] { false, true }, extended.ToArray());
        }

        /// <summary>
        /// While SetCanBeClosedState(false) is in force, SendCloseEvent raises no Close. Once
        /// closing is allowed, one call raises Close exactly once and leaves the panel invisible.
        /// </summary>
        [Fact]
        public void SendCloseEventHidesADockedPanelAndRaisesCloseUnlessClosingIsBlocked()
        {
            LMSControlPanel panel = new LMSControlPanel();
            int closed = 0;
            panel.Close += delegate { closed++; };

            panel.SetCanBeClosedState(false);
            panel.SendCloseEvent();
            Assert.Equal(0, closed);

            panel.SetCanBeClosedState(true);
            panel.SendCloseEvent();
            Assert.Equal(1, closed);
            Assert.False(panel.Visible);
        }

        /// <summary>
        /// PanelStyle is left at its default here. On such a panel Collapse changes neither the
        /// state nor the 150-pixel height.
        /// </summary>
        [Fact]
        public void NonCollapsibleControlPanelStaysExpanded()
        {
            LMSControlPanel panel = new LMSControlPanel();
            panel.Size = new Size(200, 150);

            panel.Collapse();

            Assert.Equal(ControlPanelState.Expanded, panel.PanelState);
            Assert.Equal(150, panel.Height);
        }

        /// <summary>
        /// In the container, the panel below moves up by exactly the height the upper panel loses,
        /// which keeps the 10-pixel gap between them. The expected Top is computed from upper's
        /// collapsed height, so it holds whatever the caption height is. Expand puts the lower
        /// panel back at 160.
        /// </summary>
        [Fact]
        public void ContainerMovesPanelsBelowACollapsingPanel()
        {
            RALVONOControlPanelContainer container = new RALVONOControlPanelContainer();
            container.Size = new Size(220, 600);
            LMSControlPanel upper = new LMSControlPanel();
            upper.PanelStyle = ControlPanelStyle.Collapsible;
            upper.Bounds = new Rectangle(0, 0, 200, 150);
            LMSControlPanel lower = new LMSControlPanel();
            lower.Bounds = new Rectangle(0, 160, 200, 100);
            container.Controls.Add(upper);
            container.Controls.Add(lower);

            upper.Collapse();
            Assert.Equal(160 - (150 - upper.Height), lower.Top);

            upper.Expand();
            Assert.Equal(160, lower.Top);
        }

        /// <summary>
        /// The height is read after a collapse and expand cycle. That checks the height Expand
        /// restores: ExtendedHeight 120 plus AdditionalHeight 30 gives 150.
        /// </summary>
        [Fact]
        public void AdditionalHeightCountsToTheExpandedHeight()
        {
            LMSControlPanel panel = new LMSControlPanel();
            panel.PanelStyle = ControlPanelStyle.Collapsible;
            panel.ExtendedHeight = 120;

            panel.AdditionalHeight = 30;
            panel.Collapse();
            panel.Expand();

            Assert.Equal(150, panel.Height);
        }

        #endregion

        #region Wizard

        /// <summary>
        /// Builds a wizard with two pages titled First and Second, numbered 1 and 2, and hands both
        /// pages out so callers can check which one is hosted. ShowStep, EnableStep and
        /// GetNamedPage all address pages by their StepTitle.
        /// </summary>
        private static RALVONOWizardControl CreateWizard(out StepPage first, out StepPage second)
        {
            RALVONOWizardControl wizard = new RALVONOWizardControl();
            first = new StepPage();
            first.StepTitle = "First";
            first.StepNumber = 1;
            second = new StepPage();
            second.StepTitle = "Second";
            second.StepNumber = 2;
            wizard.AddPage(first);
            wizard.AddPage(second);
            return wizard;
        }

        /// <summary>
        /// A page counts as shown while it has a parent. Showing another step unparents the
        /// previous page. StepChanged fires for every ShowStep with the step's title, and that
        /// includes the return to First.
        /// </summary>
        [Fact]
        public void WizardStepsForwardAndBack()
        {
            StepPage first, second;
            RALVONOWizardControl wizard = CreateWizard(out first, out second);
            List<string> shown = new List<string>();
            wizard.StepChanged += delegate(object sender, EventArgs e) { shown.Add(((StepChangeMessageArgs)e).StepName); };

            wizard.ShowStep("First");
            Assert.NotNull(first.Parent);
            wizard.ShowStep("Second");
            Assert.Null(first.Parent);
            Assert.NotNull(second.Parent);
            wizard.ShowStep("First");

            Assert.Same(first.Parent, wizard.GetNamedPage("First").Parent);
            Assert.Null(second.Parent);
            Assert.Equal(new string[] { "First", "Second", "First" }, shown.ToArray());
        }

        [Fact]
        public void WizardStaysOnStepWhenAListenerCancelsTheUsersChoice()
        {
            StepPage first, second;
            RALVONOWizardControl wizard = CreateWizard(out first, out second);
            wizard.Size = new Size(800, 600);
            wizard.ShowStep("First");
            wizard.EnableStep("Second", true);
            bool asked = false;
            // The listener cancels every pending change and also records that it was consulted, so
            // the test can tell a refusal apart from a click that never reached StepChanging.
            wizard.StepChanging += delegate(object sender, CancelEventArgs e) { asked = true; e.Cancel = true; };

            // the user clicks the tab of the second step
            RALVONOWizardFlowBar bar = FindFlowBar(wizard);
            // Computes each flow item's LabelRectangle now. The wizard is never shown or painted
            // here, and the rectangles are read right after this call.
            bar.CalculateItemRegions();
            // If no item carried the text, the rectangle would stay empty and the click would land
            // at (0,0).
            Rectangle tab = Rectangle.Empty;
            foreach (IFlowItem item in bar.Items)
                if (item.Text == "Second")
                    tab = item.LabelRectangle;
            // OnMouseUp is protected on Control, so reflection invokes it on the bar. The
            // arguments are a left-button release at the centre of the Second tab, which is what
            // the user's click delivers.
            typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, tab.X + tab.Width / 2, tab.Y + tab.Height / 2, 0) });

            Assert.True(asked);
            // The cancelled choice leaves First hosted and Second without a parent, exactly as
            // before the click.
            Assert.NotNull(first.Parent);
            Assert.Null(second.Parent);
        }

        /// <summary>
        /// Depth-first search of the control tree. Each child is checked first and then its own
        /// descendants, before moving on to the next sibling. The first flow bar found is returned,
        /// and null if there is none.
        /// </summary>
        private static RALVONOWizardFlowBar FindFlowBar(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                RALVONOWizardFlowBar bar = (child as RALVONOWizardFlowBar) ?? FindFlowBar(child);
                if (bar != null)
                    return bar;
            }
            return null;
        }

        /// <summary>
        /// Pages are identified by title. AddPage therefore throws ArgumentException for a second
        /// "First" page even though its step number (7) differs.
        /// </summary>
        [Fact]
        public void WizardRefusesASecondPageWithTheSameTitle()
        {
            StepPage first, second;
            RALVONOWizardControl wizard = CreateWizard(out first, out second);
            StepPage again = new StepPage();
            again.StepTitle = "First";
            again.StepNumber = 7;

            Assert.Throws<ArgumentException>(() => wizard.AddPage(again));
        }

        /// <summary>A page that refuses to let the wizard leave it while Refuse is set.</summary>
        private class RefusingPage : StepPage
        {
            public bool Refuse;

            /// <summary>
            /// Cancels the step change whenever Refuse is true and otherwise leaves e untouched, so
            /// the wizard can move on.
            /// </summary>
            public override void ConfirmStepChange(object sender, CancelEventArgs e)
            {
                if (Refuse)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Refuse is set only after First has been left and Second is shown. The click on the First
        /// tab must still succeed, because only the page being left (Second) is asked, and First
        /// ends up hosted again.
        /// </summary>
        [Fact]
        public void WizardAsksOnlyTheShownPageBeforeTheUserChangesTheStep()
        {
            RALVONOWizardControl wizard = new RALVONOWizardControl();
            wizard.Size = new Size(800, 600);
            RefusingPage first = new RefusingPage();
            first.StepTitle = "First";
            first.StepNumber = 1;
            StepPage second = new StepPage();
            second.StepTitle = "Second";
            second.StepNumber = 2;
            wizard.AddPage(first);
            wizard.AddPage(second);
            wizard.ShowStep("First");
            wizard.ShowStep("Second");
            // Enabling the First step makes its tab a valid target for the simulated click that
            // follows.
            wizard.EnableStep("First", true);
            // the first page would refuse to be left, but it is no longer shown
            first.Refuse = true;

            // the user clicks the tab of the first step
            RALVONOWizardFlowBar bar = FindFlowBar(wizard);
            bar.CalculateItemRegions();
            Rectangle tab = Rectangle.Empty;
            foreach (IFlowItem item in bar.Items)
                if (item.Text == "First")
                    tab = item.LabelRectangle;
            typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, tab.X + tab.Width / 2, tab.Y + tab.Height / 2, 0) });

            Assert.NotNull(first.Parent);
            Assert.Null(second.Parent);
        }

        /// <summary>
        /// Assigning ActiveItem its current value raises no WorkflowChanged. Of the two assignments
        /// of 1, only the first is counted.
        /// </summary>
        [Fact]
        public void WorkflowBarKeepsTheActiveStepWhenItIsChosenAgain()
        {
            RALVONOWorkflowBar bar = new RALVONOWorkflowBar();
            bar.Size = new Size(600, 40);
            foreach (string text in new string[] { "Configuration", "Acquire", "Process" })
            {
                VelmeTro.SubControls.WorkflowItem item = new VelmeTro.SubControls.WorkflowItem();
                item.Text = text;
                bar.WorkflowItems.Add(item);
            }
            int nChanges = 0;
            bar.WorkflowChanged += delegate { nChanges++; };

            bar.ActiveItem = 1;
            bar.ActiveItem = 1;

            Assert.Equal(1, bar.ActiveItem);
            Assert.Equal(1, nChanges);
        }

        /// <summary>
        /// ConnectionPoint is read before and after the last of three steps is removed. The bar
        /// lays out its remaining steps again on removal, so the point's X moves left.
        /// </summary>
        [Fact]
        public void WorkflowBarLaysItsStepsOutAgainWhenOneIsRemoved()
        {
            RALVONOWorkflowBar bar = new RALVONOWorkflowBar();
            bar.Size = new Size(600, 40);
            VelmeTro.SubControls.WorkflowItem[] items = new VelmeTro.SubControls.WorkflowItem[3];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new VelmeTro.SubControls.WorkflowItem();
                items[i].Text = "Step " + i;
                bar.WorkflowItems.Add(items[i]);
            }
            // Point is a struct, so threeSteps keeps the coordinates from before the removal.
            Point threeSteps = bar.ConnectionPoint;

            bar.WorkflowItems.Remove(items[2]);

            // One full arrow step (108) less.
            Assert.Equal(threeSteps.X - 108, bar.ConnectionPoint.X);
        }

        #endregion

        #region Message box

        /// <summary>
        /// Closes the next message box that opens with the given result, as a click on one of
        /// its buttons does.
        /// </summary>
        private static Timer AnswerNextMessageBox(DialogResult answer)
        {
            // A Windows Forms Timer ticks through the message loop of this thread. The modal loop
            // of the open message box keeps that loop running, so the tick can find the box and
            // close it. The timer polls every 100 ms.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Only a visible message box is answered. Until one appears, the timer keeps
                    // polling.
                    if (form is RALVONOMessageBox && form.Visible)
                    {
                        // The timer stops before answering, so one call to AnswerNextMessageBox
                        // closes at most one box.
                        timer.Stop();
                        // Setting DialogResult on a modal form closes it, and Show hands that
                        // result back, as the test asserts.
                        form.DialogResult = answer;
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void MessageBoxShowsAndReturnsThePressedButton()
        {
            // The timer is started before Show, which blocks until the box is closed. The using
            // block disposes the timer afterwards.
            using (Timer timer = AnswerNextMessageBox(DialogResult.No))
            {
                DialogResult result = RALVONOMessageBox.Show("Save the experiment?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                Assert.Equal(DialogResult.No, result);
            }
        }

        #endregion

        #region Colours, shapes and text

        /// <summary>
        /// LMSColor(true) yields the scheme colour 179,40,33. LMSColor(false) yields a greyer
        /// colour, measured as a smaller red-green difference. Constructing an instance also sets
        /// the state behind the static CoralRed, which therefore follows the most recently built
        /// instance.
        /// </summary>
        [Fact]
        public void DisabledColoursAreGreyedAndEnabledOnesAreTheScheme()
        {
            Color coral = new LMSColor(true).GetCoralRed();
            Color grey = new LMSColor(false).GetCoralRed();

            Assert.Equal(Color.FromArgb(179, 40, 33).ToArgb(), coral.ToArgb());
            Assert.True(Math.Abs(grey.R - grey.G) < Math.Abs(coral.R - coral.G));
            // The last instance's state also applies to the static colours.
            Assert.Equal(grey.ToArgb(), LMSColor.CoralRed.ToArgb());
            // The instance is created only for that side effect on the static colours.
            new LMSColor(true);
            Assert.Equal(coral.ToArgb(), LMSColor.CoralRed.ToArgb());
        }

        /// <summary>
        /// With RoundedCorner.Top, only the two top corners of the 100×50 rectangle are cut by the
        /// 20×20 rounding: (1,1) and (98,1) fall outside the region. The bottom-left corner (1,48)
        /// stays square, and the centre (50,25) is always inside. The last check shows that Top is
        /// the union of the TopLeft and TopRight flags.
        /// </summary>
        [Fact]
        public void RoundedRegionRoundsOnlyTheNamedCorners()
        {
            Rectangle r = new Rectangle(0, 0, 100, 50);
            Region top = Regions.RegionOfSpecialRoundedRect(r, new Size(20, 20), RoundedCorner.Top);

            Assert.False(top.IsVisible(1, 1));
            Assert.False(top.IsVisible(98, 1));
            Assert.True(top.IsVisible(1, 48));
            Assert.True(top.IsVisible(50, 25));
            Assert.Equal(RoundedCorner.Top, RoundedCorner.TopLeft | RoundedCorner.TopRight);
        }

        /// <summary>
        /// The rectangle spans x 5 to 55 and y 5 to 35. With smoothing on, the right edge at x 55,
        /// halfway down at y 20, must still be drawn in the outline colour.
        /// </summary>
        [Fact]
        public void InverseRoundedRectangleWithSmoothedCornersKeepsItsStraightEdges()
        {
            using (Bitmap bitmap = new Bitmap(60, 40))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // The returned path belongs to the caller, which disposes it.
                using (GraphicsPath path = VelmeTro.Drawing.Draw.InversRoundedRectangle(g, Color.Black, new Rectangle(5, 5, 50, 30), new Size(10, 10), true))
                {
                    Assert.True(path.PointCount > 0);
                }
                // The right edge runs straight from the top to the bottom of the rectangle.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(55, 20).ToArgb());
            }
        }

        /// <summary>
        /// Two shapes are drawn, one at y 5 to 35 and one at y 45 to 75. The right-edge pixel
        /// halfway down each one (y 20 and y 60) must be black, so both overloads draw the outline
        /// even though every corner is rounded.
        /// </summary>
        [Fact]
        public void SpecialRoundedRectangleWithAllCornersRoundedHasItsOutline()
        {
            using (Bitmap bitmap = new Bitmap(60, 80))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // Outlined with smoothed corners, and the outline alone as the fluorochrome list draws it.
                using (GraphicsPath path = VelmeTro.Drawing.Draw.OutlinedSpecialRoundedRect(g, Color.Gray, Color.Black, new Rectangle(5, 5, 50, 30), new Size(10, 10), RoundedCorner.All, true))
                {
                    Assert.True(path.PointCount > 0);
                }
                using (GraphicsPath path = VelmeTro.Drawing.Draw.SpecialRoundedRect(g, Color.Black, new Rectangle(5, 45, 50, 30), new Size(10, 10), RoundedCorner.ALL_CORNERS))
                {
                    Assert.True(path.PointCount > 0);
                }
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(55, 20).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(55, 60).ToArgb());
            }
        }

        /// <summary>
        /// With RoundedCorner.None the corners stay square: the inner pixel (30,20) has the fill
        /// colour and the top-left corner pixel (5,5) has the outline colour.
        /// </summary>
        [Fact]
        public void SpecialRoundedRectangleWithNoCornerRoundedIsFilledAndOutlined()
        {
            using (Bitmap bitmap = new Bitmap(60, 40))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // As a button with square corners draws itself.
                using (GraphicsPath path = VelmeTro.Drawing.Draw.OutlinedSpecialRoundedRect(g, Color.Gray, Color.Black, 1f, new Rectangle(5, 5, 50, 30), new Size(10, 10), RoundedCorner.None))
                {
                    Assert.True(path.PointCount > 0);
                }
                Assert.Equal(Color.Gray.ToArgb(), bitmap.GetPixel(30, 20).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
            }
        }

        /// <summary>
        /// The source pixel has alpha 128. Half of a grey of 110 over the white background gives
        /// about 182, which lies inside the 170..195 window; an opaque grey would give 110.
        /// </summary>
        [Fact]
        public void DisabledImageKeepsTheTransparencyOfItsPixels()
        {
            using (Bitmap image = new Bitmap(1, 1))
            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                image.SetPixel(0, 0, Color.FromArgb(128, 200, 200, 200));
                g.Clear(Color.White);

                VelmeTro.Drawing.Draw.DisabledImage(g, image, new Point(0, 0), Color.White);

                // Half covered by a grey of 110, the white below still shows through.
                Assert.InRange(bitmap.GetPixel(0, 0).R, 170, 195);
            }
        }

        /// <summary>
        /// Text that is too long ends in "..." and measures at most 60 in width. Text that already
        /// fits ("Ok") comes back unchanged.
        /// </summary>
        [Fact]
        public void TruncateStringCutsLongTextToTheWidth()
        {
            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                string strLong = "A rather long caption of a control panel";
                string strCut = StringHelpers.TruncateString(strLong, 60, g, font);

                Assert.EndsWith("...", strCut);
                Assert.True(g.MeasureString(strCut, font).Width <= 60);
                Assert.Equal("Ok", StringHelpers.TruncateString("Ok", 60, g, font));
            }
        }

        #endregion

        #region List view, sliders, range bar

        /// <summary>Clicks the list view like the user does.</summary>
        private class ClickableListView : LMSListView
        {
            /// <summary>
            /// Calls the list's mouse-up handler directly with a left-button release at (x, y), so
            /// no window or real mouse input is needed.
            /// </summary>
            public void ClickAt(int x, int y)
            {
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        /// <summary>
        /// Collects the first-column texts in the list's current item order, so the order left by a
        /// sort can be compared.
        /// </summary>
        private static string[] FirstColumn(LMSListView list)
        {
            List<string> texts = new List<string>();
            foreach (GLItem item in list.Items)
                texts.Add(item.Text);
            return texts.ToArray();
        }

        /// <summary>
        /// Header clicks sort the rows. The numeric column compares 495 &lt; 2575 &lt; 3050 as
        /// numbers, whereas text order would put "2575" first and "495" last. Once SortType is
        /// None, a header click leaves the order of the previous sort in place.
        /// </summary>
        [Fact]
        public void ListViewSortsItsRowsByTheClickedColumn()
        {
            ClickableListView list = new ClickableListView();
            list.Size = new Size(300, 200);
            list.SortType = SortTypes.SortOnIndex1;
            list.Columns.Add(new GLColumn("Compound"));
            GLColumn wavenumber = new GLColumn("Wavenumber");
            // NumericSort makes this column compare its texts as numbers.
            wavenumber.NumericSort = true;
            list.Columns.Add(wavenumber);
            foreach (string[] row in new string[][] { new[] { "thiols", "2575" }, new[] { "amines", "495" }, new[] { "benzenes", "3050" } })
            {
                GLItem item = new GLItem(list);
                item.Text = row[0];
                GLSubItem sub = new GLSubItem();
                sub.Text = row[1];
                item.SubItems.Add(sub);
                list.Items.Add(item);
            }

            list.ClickAt(150, 5);   // header of the numeric column: 495 < 2575 < 3050, not by text
            Assert.Equal(new[] { "amines", "thiols", "benzenes" }, FirstColumn(list));
            list.ClickAt(150, 5);   // the same header again reverses the order
            Assert.Equal(new[] { "benzenes", "thiols", "amines" }, FirstColumn(list));
            list.ClickAt(50, 5);    // another column sorts ascending first, by text
            Assert.Equal(new[] { "amines", "benzenes", "thiols" }, FirstColumn(list));

            list.SortType = SortTypes.None;
            list.ClickAt(150, 5);
            Assert.Equal(new[] { "amines", "benzenes", "thiols" }, FirstColumn(list));
        }

        /// <summary>
        /// Both slider values are clamped to the limits 470..670. Setting the top value below the
        /// bottom value pushes the bottom value down to match, and the bottom event is raised
        /// before the top one. The five expected events trace the four assignments in order.
        /// </summary>
        [Fact]
        public void SliderKeepsItsValuesInLimitsAndInOrderAndRaisesTheirEvents()
        {
            VelmeTro.Drawing.RALVONOVerticalSlider slider = new VelmeTro.Drawing.RALVONOVerticalSlider();
            slider.LimitLower = 470;
            slider.LimitUpper = 670;
            List<string> events = new List<string>();
            // The events carry plain EventArgs, so the handlers cast to SliderEventArgs to read
            // the new value.
            slider.ValueChangedBottom += delegate(object s, EventArgs e) { events.Add("bottom " + ((VelmeTro.Drawing.LMSSlider.SliderEventArgs)e).Value); };
            slider.ValueChangedTop += delegate(object s, EventArgs e) { events.Add("top " + ((VelmeTro.Drawing.LMSSlider.SliderEventArgs)e).Value); };

            slider.ValueTop = 900;      // above the limit: kept at 670
            slider.ValueBottom = 655;
            slider.ValueTop = 600;      // below the bottom value: pushes it down along
            slider.ValueBottom = 100;   // below the limit: kept at 470

            Assert.Equal(470, slider.ValueBottom);
            Assert.Equal(600, slider.ValueTop);
            Assert.Equal(new[] { "top 670", "bottom 655", "bottom 600", "top 600", "bottom 470" }, events.ToArray());
        }

        /// <summary>Drags the tracker like the user does.</summary>
        private class DraggedTrackBar : RALVONOTrackBar
        {
            /// <summary>
            /// Exposes the protected tracker rectangle, which is only meaningful after the bar has
            /// been painted.
            /// </summary>
            public Rectangle Tracker
            {
                get { return m_RectTracker; }
            }

            /// <summary>
            /// Simulates pressing the left button at (x, y) and then takes mouse capture, as a real
            /// press on the tracker would keep it. The caller releases capture when it is done.
            /// </summary>
            public void Press(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                Capture = true;
            }

            /// <summary>
            /// Moves the mouse with the left button still held (click count 0), which the bar
            /// treats as a drag.
            /// </summary>
            public void DragTo(int x, int y)
            {
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
            }
        }

        /// <summary>
        /// The tracker is grabbed 4 pixels right of its centre. Moving to the same point keeps the
        /// value at 50, so the grab offset is kept, and the value then follows only the cursor's
        /// movement from there.
        /// </summary>
        [Fact]
        public void TrackBarTrackerStaysUnderTheCursorThatGrabbedItOffCentre()
        {
            using (Form form = new Form())
            {
                DraggedTrackBar bar = new DraggedTrackBar();
                bar.Width = 220;
                bar.Minimum = 0;
                bar.Maximum = 100;
                bar.Value = 50;
                form.Controls.Add(bar);
                // The form is shown and refreshed so the bar is painted before Tracker is read.
                form.Show();
                bar.Refresh();
                Rectangle tracker = bar.Tracker;
                int x = tracker.Left + tracker.Width / 2 + 4;   // right of the tracker's centre
                int y = tracker.Top + tracker.Height / 2;

                bar.Press(x, y);
                bar.DragTo(x, y);
                int nHeld = bar.Value;
                bar.DragTo(x + 20, y);
                int nMoved = bar.Value;
                bar.Capture = false;

                Assert.Equal(50, nHeld);
                Assert.Equal(60, nMoved);   // 200 pixels of range for 100 values: 20 pixels are 10
            }
        }

        /// <summary>A frame player whose button strip can be started as the Play button does.</summary>
        private class FramePlayer : RALVONOPlayerWithTrackbar
        {
            /// <summary>
            /// Builds the horizontal variant of the player.
            /// </summary>
            public FramePlayer() : base(EnumAppearance.Horizontal) { }

            /// <summary>
            /// Exposes the protected button strip so the test can start playing and watch the Play
            /// button.
            /// </summary>
            public LMSPlayerButtons Buttons
            {
                get { return ralvonoPlayerButtons; }
            }
        }

        /// <summary>
        /// With Maximum 2 and a 10 ms interval, playing should step to frame 2 and then uncheck
        /// Play. DoEvents pumps messages so that timer ticks on this thread can run. The 5-second
        /// bound ends the loop even if playing never stops.
        /// </summary>
        [Fact]
        public void PlayingStepsTheSliderToTheLastFrameAndStopsThere()
        {
            using (FramePlayer player = new FramePlayer())
            {
                player.TrackbarWithTextbox.ImageSlider.Maximum = 2;
                player.Buttons.Interval = 10;
                player.Buttons.StartPlaying();
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                while (player.Buttons.BtnPlay.CheckState && watch.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                }

                Assert.Equal(2, player.TrackbarWithTextbox.ImageSlider.Value);
                Assert.False(player.Buttons.BtnPlay.CheckState);
            }
        }

        /// <summary>
        /// The scale runs from 400 to 800, the minimum range width is 10, and two ranges are added:
        /// 450–500 and 600–650. Ranges may not overlap and may not be narrower than 10.
        /// </summary>
        [Fact]
        public void RangeBarKeepsItsRangesInOrderAndAtLeastTheMinimumWidth()
        {
            LMSMultipleRangeBar bar = new LMSMultipleRangeBar();
            bar.Size = new Size(400, 20);
            bar.Minimum = 400;
            bar.Maximum = 800;
            bar.MinimumWorldRange = 10;
            bar.AddControl(450, 500);
            bar.AddControl(600, 650);
            bar.UpdateRangeBarMinMax(0);
            bar.UpdateRangeBarMinMax(1);
            List<double> changed = new List<double>();
            bar.EventDataChanged += delegate(object s, EventArgs e) { changed.Add(((LMSMultipleRangeBar.RangeDataArgs)e).X2); };

            // For 620..700 the upper end is cut to 600, the left end of the second range. The
            // lower end then moves down to 590, so the range keeps the minimum width of 10.
            double dMin = 620, dMax = 700;   // into the second range's room: cut at its left end
            bar.GetValidRange(0, ref dMin, ref dMax);
            Assert.Equal(590, dMin);
            Assert.Equal(600, dMax);

            // 300..305 lies left of the scale and is only 5 wide. It is moved to start at 400 and
            // widened to 410, and one EventDataChanged reports X2 = 410.
            bar.SetWorldXDataRange(0, 300, 305, true);   // left of the scale, narrower than 10
            double dLeft = 0, dRight = 0;
            bar.GetXWorldDataRange(0, ref dLeft, ref dRight);
            Assert.Equal(400, dLeft);
            Assert.Equal(410, dRight);
            Assert.Equal(new double[] { 410 }, changed.ToArray());

            // The second range may grow to 500..700 only because the first range now ends at 410.
            // This overload raises no event, so the list keeps its single entry.
            bar.SetWorldXDataRangeWithoutEvent(1, 500, 700);   // the first range now ends at 410
            bar.GetXWorldDataRange(1, ref dLeft, ref dRight);
            Assert.Equal(500, dLeft);
            Assert.Equal(700, dRight);
            Assert.Single(changed);
        }

        /// <summary>
        /// One number is read in the range of each type. 70000 fits Int32 but reads as
        /// short.MaxValue for Int16. Text beyond the Int32 range reads as int.MinValue, and text
        /// that is not a number reads as 0.
        /// </summary>
        [Fact]
        public void IntegerBoxReadsItsNumberInTheRangeOfTheType()
        {
            RALVONOIntegerBox box = new RALVONOIntegerBox();
            box.Int64Value = 70000;

            Assert.Equal(70000, box.Int32Value);
            Assert.Equal(short.MaxValue, box.Int16Value);
            box.Text = "-99999999999";
            Assert.Equal(int.MinValue, box.Int32Value);
            box.Text = "12a";
            Assert.Equal(0, box.Int32Value);
        }

        #endregion

        #region Collections

        /// <summary>
        /// Each Add, Remove and Clear raises a before/after event pair, with the index for single
        /// items. Adding the command again after removing it reports index 0 once more, because the
        /// collection was empty.
        /// </summary>
        [Fact]
        public void CollectionWithEventsReportsEachChange()
        {
            MenuCommandCollectionProbe probe = new MenuCommandCollectionProbe();
            VelmeTro.SubControls.MenuCommand command = new VelmeTro.SubControls.MenuCommand("Open");

            probe.Collection.Add(command);
            probe.Collection.Remove(command);
            probe.Collection.Add(command);
            probe.Collection.Clear();

            Assert.Equal("Inserting 0,Inserted 0,Removing 0,Removed 0,Inserting 0,Inserted 0,Clearing,Cleared", string.Join(",", probe.Log));
        }

        /// <summary>
        /// Attaches handlers to all six change events of the collection and logs each one by name,
        /// with the index where the event passes one.
        /// </summary>
        private class MenuCommandCollectionProbe
        {
            public VelmeTro.SubControls.MenuCommandCollection Collection = new VelmeTro.SubControls.MenuCommandCollection();
            public List<string> Log = new List<string>();

            public MenuCommandCollectionProbe()
            {
                Collection.Inserting += delegate(int i, object v) { Log.Add("Inserting " + i); };
                Collection.Inserted += delegate(int i, object v) { Log.Add("Inserted " + i); };
                Collection.Removing += delegate(int i, object v) { Log.Add("Removing " + i); };
                Collection.Removed += delegate(int i, object v) { Log.Add("Removed " + i); };
                Collection.Clearing += delegate { Log.Add("Clearing"); };
                Collection.Cleared += delegate { Log.Add("Cleared"); };
            }
        }

        #endregion

        #region Text box

        /// <summary>
        /// After being disabled and enabled again, the box shows a light background (brightness
        /// above 0.8) and dark text (brightness below 0.5).
        /// </summary>
        [Fact]
        public void TextBoxEnabledAgainShowsDarkTextOnALightField()
        {
            using (RALVONOTextBox box = new RALVONOTextBox())
            {
                box.Enabled = false;
                box.Enabled = true;

                Assert.True(box.BackColor.GetBrightness() > 0.8f);
                Assert.True(box.ForeColor.GetBrightness() < 0.5f);
            }
        }

        #endregion

        #region Combo box

        /// <summary>Presses keys in the read-only combo like the user does.</summary>
        private class KeyedComboBox : LMSComboBox
        {
            /// <summary>
            /// Builds a key message for the combo's own handle (reading Handle creates it if
            /// needed). The message carries only the key code, with the modifiers masked off by
            /// KeyCode, while ProcessCmdKey receives the full key. The return value says whether
            /// the key was handled.
            /// </summary>
            public bool Press(Keys key)
            {
                Message msg = Message.Create(Handle, 256, (IntPtr)(int)(key & Keys.KeyCode), IntPtr.Zero);
                return ProcessCmdKey(ref msg, key);
            }
        }

        /// <summary>
        /// Ctrl+O pressed in the focused combo must be reported as handled and must reach the
        /// form's menu shortcut, firing the Open item exactly once. The form is shown and the combo
        /// focused so the key takes the same path as at run time.
        /// </summary>
        [Fact]
        public void ReadOnlyComboBoxLeavesTheMenuShortcutsToItsForm()
        {
            using (Form form = new Form())
            using (KeyedComboBox combo = new KeyedComboBox())
            {
                int nOpened = 0;
                MenuItem menuOpen = new MenuItem("&Open...", delegate(object s, EventArgs e) { nOpened++; });
                menuOpen.Shortcut = Shortcut.CtrlO;
                form.Menu = new MainMenu(new MenuItem[] { new MenuItem("&File", new MenuItem[] { menuOpen }) });
                form.Controls.Add(combo);
                form.Show();
                combo.Focus();

                Assert.True(combo.Press(Keys.Control | Keys.O));
                Assert.Equal(1, nOpened);
                form.Close();
            }
        }

        /// <summary>
        /// With DisplayMember "Key", choosing the second KeyValuePair shows "Green". After the
        /// items are cleared and a table is bound, the Name column of the chosen row is shown.
        /// Items.Count of 2 shows that the bound rows stand in for the earlier items.
        /// </summary>
        [Fact]
        public void ComboBoxShowsTheDisplayMemberOfTheChosenItemOrRow()
        {
            using (Form form = new Form())
            using (LMSComboBox combo = new LMSComboBox())
            using (System.Data.DataTable table = new System.Data.DataTable())
            {
                form.Controls.Add(combo);
                combo.Items.Add(new KeyValuePair<string, int>("Red", 1));
                combo.Items.Add(new KeyValuePair<string, int>("Green", 2));
                combo.DisplayMember = "Key";
                form.Show();
                combo.SelectedIndex = 1;
                Assert.Equal("Green", combo.Text);

                // The same choice from the rows of a bound table.
                combo.Items.Clear();
                table.Columns.Add("Name");
                table.Rows.Add("Red");
                table.Rows.Add("Green");
                combo.DataSource = table;
                combo.DisplayMember = "Name";
                form.Show();

                combo.SelectedIndex = 1;

                Assert.Equal(2, combo.Items.Count);
                Assert.Equal("Green", combo.Text);
                form.Close();
            }
        }

        #endregion

        #region Tree combo box

        /// <summary>Presses keys in the open pop-up like the user does.</summary>
        private class KeyedTreePopUp : VelmeTro.SubControls.TreeComboBoxPopUpForm
        {
            /// <summary>
            /// Builds the pop-up on the given tree with the node at nSelectedIndex chosen first.
            /// The other base arguments stay fixed.
            /// </summary>
            public KeyedTreePopUp(LMSTreeView tree, int nSelectedIndex)
                : base(null, 4, "", 150, tree, nSelectedIndex, 5)
            {
            }

            public void Press(Keys key)
            {
                // Unlike the combo's Press, this passes the whole key as the message parameter;
                // the arrow keys sent here carry no modifiers.
                Message msg = Message.Create(Handle, 256, (IntPtr)(int)key, IntPtr.Zero);
                ProcessCmdKey(ref msg, key);
            }
        }

        /// <summary>
        /// Index 0 selects Objectives. Down goes first to its child and then to Filters, and Up
        /// goes back to the child, so the arrow keys walk the nodes in tree order, child level
        /// included.
        /// </summary>
        [Fact]
        public void TreeComboPopUpMovesTheSelectionWithTheArrowKeys()
        {
            LMSTreeView tree = new LMSTreeView();
            TreeNode objectives = tree.Nodes.Add("Objectives");
            objectives.Nodes.Add("HCX PL APO 63x");
            tree.Nodes.Add("Filters");
            using (KeyedTreePopUp popUp = new KeyedTreePopUp(tree, 0))
            {
                popUp.Show();
                popUp.Press(Keys.Down);
                Assert.Equal("HCX PL APO 63x", popUp.SelectedNode.Text);
                popUp.Press(Keys.Down);
                Assert.Equal("Filters", popUp.SelectedNode.Text);
                popUp.Press(Keys.Up);
                Assert.Equal("HCX PL APO 63x", popUp.SelectedNode.Text);
            }
        }

        #endregion

        #region Floating panel

        /// <summary>
        /// FloatPanel moves the panel into its own floating form, with a null first argument and
        /// the window placed at 10,10. Collapsing the panel then shrinks it below 150, and the
        /// form's client height follows the panel's new height.
        /// </summary>
        [Fact]
        public void FloatingPanelCollapsesWithItsWindow()
        {
            LMSControlPanel panel = new LMSControlPanel();
            panel.PanelStyle = ControlPanelStyle.Collapsible;
            panel.Size = new Size(200, 150);
            panel.FloatPanel(null, false, new Point(10, 10));
            VelmeTro.SubControls.FloatingPanelForm form = panel.FloatingForm;

            panel.Collapse();

            Assert.True(panel.Height < 150);
            Assert.Equal(panel.Height, form.ClientSize.Height);
            // The floating form is a separate window, so the test closes it itself.
            form.Close();
        }

        #endregion
    }
}
