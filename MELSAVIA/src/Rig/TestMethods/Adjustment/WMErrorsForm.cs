/*
 * Shows the current adjustment error of each water meter, both as a number and as a red-green-red
 * bar with a black triangle marker. The constructors size per-meter arrays for bar rectangles,
 * disabled flags and errors, then subscribe to two bridge events. Each adjustment event is moved
 * onto the UI thread, reads limits and errors from ProcessData.BatchRslts, updates the text boxes
 * and invalidates the bar areas so that Paint redraws them from the stored values. The form closes
 * through OK or a forced close, and Dispose removes both bridge subscriptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

using Results.Entities;

namespace MELSAVIA.Rig.TestMethods.Adjustment
{
  /// <summary>
  /// Shows the error of each active meter with a tolerance bar. Completed becomes true only through
  /// OK, never through a forced close.
  /// </summary>
  public class WMErrorsForm : Form, IHasCompleted
  {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WMErrorsForm));

    /// <summary>
    /// Matches the six group boxes built in InitializeComponent, and guards the disabled and Paint
    /// indexing against a larger meter count.
    /// </summary>
    private const int MaxWMsCount = 6;
    /// <summary>
    /// If only the parameterless constructor runs, this stays 0 and the arrays stay null; Load,
    /// Redraw and Paint check the count before indexing, so none of them touches the arrays.
    /// </summary>
    private readonly int waterMetersCount;
    private readonly bool[] disabled;

    private Rectangle[] rects;
    private double[] error;
    /// <summary>
    /// Written by OnAdjustmentInProgress and read by Paint, so the bars use the limits from the
    /// most recent test that had a result.
    /// </summary>
    double errLimLo;
    double errLimHi;
    bool completed;
    public bool Completed { get { return completed; } }

    /// <summary>
    /// The call to this() runs first, so the controls exist and both bridge handlers are subscribed
    /// before the per-meter arrays are sized.
    /// </summary>
    public WMErrorsForm(System.Collections.Generic.IList<IWaterMeter> waterMeters) : this()
    {
      // The meter count is capped by Data.WMsCount, so extra meters in the list are ignored.
      waterMetersCount = Math.Min(Data.WMsCount, waterMeters.Count);

      rects = new Rectangle[waterMetersCount];
      for (int i = 0; i < waterMetersCount; i++)
      {
        // Each bar sits to the right of its group box, with rows 90 px apart to match the group
        // box spacing.
        rects[i] = new Rectangle(385, 30+90*i, 324, 57);
      }

      disabled = new bool[waterMetersCount];
      for (int i = 0; i < waterMetersCount; i++)
      {
        // This keeps the index within the six fixed group boxes even if Data.WMsCount allows more
        // meters.
        if (i < MaxWMsCount)
        {
          disabled[i] = waterMeters[i].Disabled;
        }
      }

      // The errors start at 0.0 until the first adjustment event supplies real values.
      error = new double[waterMetersCount];
    }

    /// <summary>
    /// With ControlBox off there is no title-bar close, so the form closes only through OK or a
    /// forced close.
    /// </summary>
    public WMErrorsForm()
    {
      InitializeComponent();
      ControlBox = false;
      completed = false;
      StartForceCloseHandler();

      // Bridge events can arrive on a non-UI thread, so the handler is marshalled onto the form's
      // thread before it touches any controls.
      Bridge.AdjustmentInProgressHandler += BridgeAdjustmentInProgress;
    }

    private void BridgeAdjustmentInProgress(object sender, AdjustmentInProgressEventArgs args)
    {
      // Invoke blocks the bridge thread until the UI thread has finished the update.
      if (InvokeRequired)
      {
        Invoke(new EventHandler<AdjustmentInProgressEventArgs>(OnAdjustmentInProgress), sender, args);
      }
      else
      {
        OnAdjustmentInProgress(sender, args);
      }
    }

    /// <summary>
    /// Replaces the designer's fixed texts with resource strings; it runs from Load, before the
    /// form is shown.
    /// </summary>
    private void Localize()
    {
      Text = Strings.Water_Meter_States;
      groupBox1.Text = Strings.Water_Meter + " 1";
      groupBox2.Text = Strings.Water_Meter + " 2";
      groupBox3.Text = Strings.Water_Meter + " 3";
      groupBox4.Text = Strings.Water_Meter + " 4";
      groupBox5.Text = Strings.Water_Meter + " 5";
      groupBox6.Text = Strings.Water_Meter + " 6";
      wmErrorLabel1.Text = Strings.Error_pct;
      wmErrorLabel2.Text = Strings.Error_pct;
      wmErrorLabel3.Text = Strings.Error_pct;
      wmErrorLabel4.Text = Strings.Error_pct;
      wmErrorLabel5.Text = Strings.Error_pct;
      wmErrorLabel6.Text = Strings.Error_pct;
      okButton.Text = Strings.OkBtnText;
    }

    private void WMErrorsForm_Load(object sender, EventArgs e)
    {
      Localize();

      // The form height grows by one 90 px row per meter, so unused rows at the bottom are cut
      // off.
      Height = 50 + 90 * waterMetersCount;
      // A disabled meter keeps its row but its box is hidden, which leaves a gap. The count test
      // comes first, so disabled is never indexed past its length.
      if (waterMetersCount < 1 || disabled[0]) groupBox1.Visible = false;
      if (waterMetersCount < 2 || disabled[1]) groupBox2.Visible = false;
      if (waterMetersCount < 3 || disabled[2]) groupBox3.Visible = false;
      if (waterMetersCount < 4 || disabled[3]) groupBox4.Visible = false;
      if (waterMetersCount < 5 || disabled[4]) groupBox5.Visible = false;
      if (waterMetersCount < 6 || disabled[5]) groupBox6.Visible = false;

      // Enabled meters show this placeholder until the first Redraw writes a value.
      wmErrorTextBox1.Text = "---";
      wmErrorTextBox2.Text = "---";
      wmErrorTextBox3.Text = "---";
      wmErrorTextBox4.Text = "---";
      wmErrorTextBox5.Text = "---";
      wmErrorTextBox6.Text = "---";
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      // Set before Close, so code that runs when the form closes already sees Completed as true.
      completed = true;
      Close();
    }

    /// <summary>
    /// A test with no result leaves the display unchanged. A meter with no result keeps its
    /// previous error value.
    /// </summary>
    private void OnAdjustmentInProgress(object sender, AdjustmentInProgressEventArgs args)
    {
      string testName = args.TestName;
      TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName);
      if (testRslt != null)
      {
        // The margin pulls both limits inward, so the green band is narrower than the nominal
        // tolerance.
        errLimLo = testRslt.ErrLimLo() + testRslt.ErrLimMargin();
        errLimHi = testRslt.ErrLimHi() - testRslt.ErrLimMargin();

        // Positions beyond what the batch reports are never read.
        int count = Math.Min(waterMetersCount, ProcessData.BatchRslts.WMPositionsCount);
        for (int i = 0; i < count; i++)
        {
          // Batch position i is taken to be the meter shown in row i of this form.
          MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, i);
          if (meterTestRslt != null)
          {
            error[i] = meterTestRslt.Error;
          }
        }

        Redraw();
      }
    }

    /// <summary>
    /// Each enabled meter gets one decimal in the current culture; for example, an error of -0.46
    /// is shown as -0.5.
    /// </summary>
    private void Redraw()
    {
      if (waterMetersCount > 0 && !disabled[0])
        wmErrorTextBox1.Text = error[0].ToString("F1");
      if (waterMetersCount > 1 && !disabled[1])
        wmErrorTextBox2.Text = error[1].ToString("F1");
      if (waterMetersCount > 2 && !disabled[2])
        wmErrorTextBox3.Text = error[2].ToString("F1");
      if (waterMetersCount > 3 && !disabled[3])
        wmErrorTextBox4.Text = error[3].ToString("F1");
      if (waterMetersCount > 4 && !disabled[4])
        wmErrorTextBox5.Text = error[4].ToString("F1");
      if (waterMetersCount > 5 && !disabled[5])
        wmErrorTextBox6.Text = error[5].ToString("F1");

      // Only the bar areas are invalidated, so Paint redraws the bars and not the whole form.
      for (int i = 0; i < waterMetersCount; i++)
      {
        Invalidate(rects[i]);
      }
    }

    /// <summary>
    /// Runs for both full repaints and the bar areas invalidated by Redraw, and draws only enabled
    /// meters.
    /// </summary>
    private void WMErrorsForm_Paint(object sender, PaintEventArgs e)
    {
      Graphics g = e.Graphics;

      for (int i = 0; i < waterMetersCount; i++)
      {
        if (i < MaxWMsCount && !disabled[i])
        {
          PaintOne(g, rects[i], error[i], errLimLo, errLimHi);
        }
      }
    }

    /// <summary>
    /// The bar is split into thirds, red, green and red. The green middle third spans limLo to
    /// limHi, and a thin green line marks the midpoint.
    /// </summary>
    private void PaintOne(Graphics g, Rectangle r, double value, double limLo, double limHi)
    {
      // Integer division sets each third. For the 324 px bar at x 385 this gives thirds of 108 px
      // starting at 385, 493 and 601, and a 3 px midpoint line at 546.
      Rectangle r1 = new Rectangle(r.Left, r.Top, r.Width / 3, r.Height);
      Rectangle r2 = new Rectangle(r.Left + r.Width / 3, r.Top, r.Width / 3, r.Height);
      Rectangle r3 = new Rectangle(r.Left + 2 * (r.Width / 3), r.Top, r.Width / 3, r.Height);
      Rectangle r4 = new Rectangle(r.Left + r.Width / 2 - 1, r.Top, 3, r.Height);
      Brush w1 = new SolidBrush(Color.FromName("Salmon"));
      Brush w2 = new SolidBrush(Color.FromName("LightGreen"));
      Brush w3 = new SolidBrush(Color.FromName("Green"));

      g.FillRectangle(w1, r1);
      g.FillRectangle(w2, r2);
      g.FillRectangle(w1, r3);
      g.FillRectangle(w3, r4);

      int center = r.Left + r.Width / 2;
      // The marker's half-width is one third of the bar height: 57 / 3 = 19 px.
      int width = r.Height / 3;
      // The marker offset from the centre is scaled so that each limit lands on an edge of the
      // green third. For example, with width 324, limits -2 and 2, and value 1: 324*(2+2-2)/...
      // gives 324*2/4/6 = 27 px right. A value of 2 gives 54 px, the green edge.
      int offset = (int)(r.Width * (2 * value - limLo - limHi) / (limHi - limLo) / 6 + 0.5);

      // If any part of the triangle would fall outside the bar, the marker is not drawn. Its
      // half-width is one third of the height.
      if ((center - width + offset >= r.Left) && (center + width + offset < r.Left + r.Width))
      {
        // The triangle points down. Its flat edge lies on the bar's top, and its tip is two thirds
        // of the way down, 38 px for a 57 px bar.
        Point[] tri = new Point[] {
          new Point(center - width + offset, r.Top),
          new Point(center + width + offset, r.Top),
          new Point(center + offset, r.Top+2*r.Height/3)
        };
        Brush w = new SolidBrush(Color.Black);
        g.FillPolygon(w, tri);
      }
    }

    public void StartForceCloseHandler()
    {
      // Called once from the parameterless constructor, and undone in Dispose.
      Bridge.CloseModelessFormHandler += BridgeForceClose;
    }

    private void BridgeForceClose(object sender, EventArgs args)
    {
      if (InvokeRequired)
      {
        Invoke(new EventHandler<EventArgs>(OnForceClose), sender, args);
      }
      else
      {
        OnForceClose(sender, args);
      }
    }

    /// <summary>
    /// A forced close reports Cancel and leaves Completed false.
    /// </summary>
    private void OnForceClose(object sender, EventArgs args)
    {
      // Closing with Cancel gives the caller a result that differs from a close through OK, which
      // leaves the default result in place.
      DialogResult = DialogResult.Cancel;
      Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Removing the handlers stops later bridge events from reaching a disposed form.
        Bridge.AdjustmentInProgressHandler -= BridgeAdjustmentInProgress;
        Bridge.CloseModelessFormHandler -= BridgeForceClose;
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: six identical group boxes 90 px apart starting at y 12, each with a label
    /// and a large text box, plus the OK button on the right. Load and Paint are wired here.
    /// </summary>
    private void InitializeComponent()
    {
      groupBox2 = new GroupBox();
      wmErrorTextBox2 = new TextBox();
      wmErrorLabel2 = new Label();
      groupBox1 = new GroupBox();
      wmErrorTextBox1 = new TextBox();
      wmErrorLabel1 = new Label();
      okButton = new Button();
      groupBox3 = new GroupBox();
      wmErrorTextBox3 = new TextBox();
      wmErrorLabel3 = new Label();
      groupBox4 = new GroupBox();
      wmErrorTextBox4 = new TextBox();
      wmErrorLabel4 = new Label();
      groupBox5 = new GroupBox();
      wmErrorTextBox5 = new TextBox();
      wmErrorLabel5 = new Label();
      groupBox6 = new GroupBox();
      wmErrorTextBox6 = new TextBox();
      wmErrorLabel6 = new Label();
      groupBox2.SuspendLayout();
      groupBox1.SuspendLayout();
      groupBox3.SuspendLayout();
      groupBox4.SuspendLayout();
      groupBox5.SuspendLayout();
      groupBox6.SuspendLayout();
      SuspendLayout();
      // 
      // groupBox2
      // 
      groupBox2.Controls.Add(wmErrorTextBox2);
      groupBox2.Controls.Add(wmErrorLabel2);
      groupBox2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
      groupBox2.ForeColor = Color.Black;
      groupBox2.Location = new Point(25, 102);
      groupBox2.Name = "groupBox2";
      groupBox2.Size = new Size(333, 81);
      groupBox2.TabIndex = 2;
      groupBox2.TabStop = false;
      groupBox2.Text = "Water Meter 2";
      // 
      // wmErrorTextBox2
      // 
      wmErrorTextBox2.Font = new Font("Verdana", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
      wmErrorTextBox2.Location = new Point(183, 21);
      wmErrorTextBox2.Name = "wmErrorTextBox2";
      wmErrorTextBox2.Size = new Size(137, 52);
      wmErrorTextBox2.TabIndex = 1;
      // 
      // wmErrorLabel2
      // 
      wmErrorLabel2.AutoSize = true;
      wmErrorLabel2.Location = new Point(18, 34);
      wmErrorLabel2.Name = "wmErrorLabel2";
      wmErrorLabel2.Size = new Size(103, 23);
      wmErrorLabel2.TabIndex = 0;
      wmErrorLabel2.Text = "Error [%]";
      // 
      // groupBox1
      // 
      groupBox1.Controls.Add(wmErrorTextBox1);
      groupBox1.Controls.Add(wmErrorLabel1);
      groupBox1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
      groupBox1.ForeColor = Color.Black;
      groupBox1.Location = new Point(25, 12);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new Size(333, 81);
      groupBox1.TabIndex = 1;
      groupBox1.TabStop = false;
      groupBox1.Text = "Water Meter 1";
      // 
      // wmErrorTextBox1
      // 
      wmErrorTextBox1.Font = new Font("Verdana", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
      wmErrorTextBox1.Location = new Point(183, 21);
      wmErrorTextBox1.Name = "wmErrorTextBox1";
      wmErrorTextBox1.Size = new Size(137, 52);
      wmErrorTextBox1.TabIndex = 1;
      // 
      // wmErrorLabel1
      // 
      wmErrorLabel1.AutoSize = true;
      wmErrorLabel1.Location = new Point(18, 34);
      wmErrorLabel1.Name = "wmErrorLabel1";
      wmErrorLabel1.Size = new Size(103, 23);
      wmErrorLabel1.TabIndex = 0;
      wmErrorLabel1.Text = "Error [%]";
      // 
      // okButton
      // 
      okButton.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
      okButton.ForeColor = Color.Black;
      okButton.Location = new Point(739, 26);
      okButton.Name = "okButton";
      okButton.Size = new Size(98, 63);
      okButton.TabIndex = 7;
      okButton.Text = "OK";
      okButton.UseVisualStyleBackColor = true;
      okButton.Click += new EventHandler(okButton_Click);
      // 
      // groupBox3
      // 
      groupBox3.Controls.Add(wmErrorTextBox3);
      groupBox3.Controls.Add(wmErrorLabel3);
      groupBox3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
      groupBox3.ForeColor = Color.Black;
      groupBox3.Location = new Point(25, 192);
      groupBox3.Name = "groupBox3";
      groupBox3.Size = new Size(333, 81);
      groupBox3.TabIndex = 3;
      groupBox3.TabStop = false;
      groupBox3.Text = "Water Meter 3";
      // 
      // wmErrorTextBox3
      // 
      wmErrorTextBox3.Font = new Font("Verdana", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
      wmErrorTextBox3.Location = new Point(183, 21);
      wmErrorTextBox3.Name = "wmErrorTextBox3";
      wmErrorTextBox3.Size = new Size(137, 52);
      wmErrorTextBox3.TabIndex = 1;
      // 
      // wmErrorLabel3
      // 
      wmErrorLabel3.AutoSize = true;
      wmErrorLabel3.Location = new Point(18, 34);
      wmErrorLabel3.Name = "wmErrorLabel3";
      wmErrorLabel3.Size = new Size(103, 23);
      wmErrorLabel3.TabIndex = 0;
      wmErrorLabel3.Text = "Error [%]";
      // 
      // groupBox4
      // 
      groupBox4.Controls.Add(wmErrorTextBox4);
      groupBox4.Controls.Add(wmErrorLabel4);
      groupBox4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
      groupBox4.ForeColor = Color.Black;
      groupBox4.Location = new Point(25, 282);
      groupBox4.Name = "groupBox4";
      groupBox4.Size = new Size(333, 81);
      groupBox4.TabIndex = 4;
      groupBox4.TabStop = false;
      groupBox4.Text = "Water Meter 4";
      // 
      // wmErrorTextBox4
      // 
      wmErrorTextBox4.Font = new Font("Verdana", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
      wmErrorTextBox4.Location = new Point(183, 21);
      wmErrorTextBox4.Name = "wmErrorTextBox4";
      wmErrorTextBox4.Size = new Size(137, 52);
      wmErrorTextBox4.TabIndex = 1;
      // 
      // wmErrorLabel4
      // 
      wmErrorLabel4.AutoSize = true;
      wmErrorLabel4.Location = new Point(18, 34);
      wmErrorLabel4.Name = "wmErrorLabel4";
      wmErrorLabel4.Size = new Size(103, 23);
      wmErrorLabel4.TabIndex = 0;
      wmErrorLabel4.Text = "Error [%]";
      // 
      // groupBox5
      // 
      groupBox5.Controls.Add(wmErrorTextBox5);
      groupBox5.Controls.Add(wmErrorLabel5);
      groupBox5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
      groupBox5.ForeColor = Color.Black;
      groupBox5.Location = new Point(25, 372);
      groupBox5.Name = "groupBox5";
      groupBox5.Size = new Size(333, 81);
      groupBox5.TabIndex = 5;
      groupBox5.TabStop = false;
      groupBox5.Text = "Water Meter 5";
      // 
      // wmErrorTextBox5
      // 
      wmErrorTextBox5.Font = new Font("Verdana", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
      wmErrorTextBox5.Location = new Point(183, 21);
      wmErrorTextBox5.Name = "wmErrorTextBox5";
      wmErrorTextBox5.Size = new Size(137, 52);
      wmErrorTextBox5.TabIndex = 1;
      // 
      // wmErrorLabel5
      // 
      wmErrorLabel5.AutoSize = true;
      wmErrorLabel5.Location = new Point(18, 34);
      wmErrorLabel5.Name = "wmErrorLabel5";
      wmErrorLabel5.Size = new Size(103, 23);
      wmErrorLabel5.TabIndex = 0;
      wmErrorLabel5.Text = "Error [%]";
      // 
      // groupBox6
      // 
      groupBox6.Controls.Add(wmErrorTextBox6);
      groupBox6.Controls.Add(wmErrorLabel6);
      groupBox6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
      groupBox6.ForeColor = Color.Black;
      groupBox6.Location = new Point(25, 462);
      groupBox6.Name = "groupBox6";
      groupBox6.Size = new Size(333, 81);
      groupBox6.TabIndex = 6;
      groupBox6.TabStop = false;
      groupBox6.Text = "Water Meter 6";
      // 
      // wmErrorTextBox6
      // 
      wmErrorTextBox6.Font = new Font("Verdana", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
      wmErrorTextBox6.Location = new Point(183, 21);
      wmErrorTextBox6.Name = "wmErrorTextBox6";
      wmErrorTextBox6.Size = new Size(137, 52);
      wmErrorTextBox6.TabIndex = 1;
      // 
      // wmErrorLabel6
      // 
      wmErrorLabel6.AutoSize = true;
      wmErrorLabel6.Location = new Point(18, 34);
      wmErrorLabel6.Name = "wmErrorLabel6";
      wmErrorLabel6.Size = new Size(103, 23);
      wmErrorLabel6.TabIndex = 0;
      wmErrorLabel6.Text = "Error [%]";
      // 
      // WMErrorsForm
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = Color.DarkGray;
      ClientSize = new Size(868, 565);
      Controls.Add(groupBox6);
      Controls.Add(groupBox5);
      Controls.Add(groupBox4);
      Controls.Add(groupBox3);
      Controls.Add(okButton);
      Controls.Add(groupBox2);
      Controls.Add(groupBox1);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      Name = "WMErrorsForm";
      SizeGripStyle = SizeGripStyle.Hide;
      Text = "Water Meter States";
      TopMost = true;
      Load += new EventHandler(WMErrorsForm_Load);
      Paint += new PaintEventHandler(WMErrorsForm_Paint);
      groupBox2.ResumeLayout(false);
      groupBox2.PerformLayout();
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      groupBox3.ResumeLayout(false);
      groupBox3.PerformLayout();
      groupBox4.ResumeLayout(false);
      groupBox4.PerformLayout();
      groupBox5.ResumeLayout(false);
      groupBox5.PerformLayout();
      groupBox6.ResumeLayout(false);
      groupBox6.PerformLayout();
      ResumeLayout(false);
    }

    private IContainer components;
    private GroupBox groupBox2;
    private TextBox wmErrorTextBox2;
    private Label wmErrorLabel2;
    private GroupBox groupBox1;
    private TextBox wmErrorTextBox1;
    private Label wmErrorLabel1;
    private Button okButton;
    private GroupBox groupBox3;
    private TextBox wmErrorTextBox3;
    private Label wmErrorLabel3;
    private GroupBox groupBox4;
    private TextBox wmErrorTextBox4;
    private Label wmErrorLabel4;
    private GroupBox groupBox5;
    private TextBox wmErrorTextBox5;
    private Label wmErrorLabel5;
    private GroupBox groupBox6;
    private TextBox wmErrorTextBox6;
    private Label wmErrorLabel6;
  }
}
