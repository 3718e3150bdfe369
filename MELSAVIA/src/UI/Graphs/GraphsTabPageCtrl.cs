using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Common;
using SchematicDrawing;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.UI.Graphs
{
    /// <summary>
    /// The graphs tab: the process values of the running test plotted against time. Every
    /// component of the schematic drawing that measures something (flow, temperature, pressure,
    /// valve position...) gives one curve, taken from the state machine's ticks, and so does each
    /// flow meter of the bench that is not on the drawing (IFlowMeter's MsrmntAvailable and
    /// MeasuredVal are its line graph values); the list on the left chooses the curves shown, each
    /// with its own scale. The curves start again when a test is selected or the flow of a test is
    /// detected.
    /// </summary>
    public class GraphsTabPageCtrl : UserControl
    {
        private const int MaxPoints = 3600;           // At most an hour of seconds per curve

        private static readonly Color[] Colors = {
            Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown,
            Color.Teal, Color.Magenta, Color.Olive, Color.Navy, Color.Maroon, Color.DarkCyan };

        private class Curve
        {
            public string Name;
            public Unit Unit;
            public readonly List<PointF> Points = new List<PointF>();  // X: seconds since start
        }

        private readonly SplitContainer splitContainer;
        private readonly CheckedListBox curvesListBox;
        private readonly Button clearButton;
        private readonly Panel plotPanel;

        private readonly List<Curve> curves = new List<Curve>();
        private DateTime startTime = DateTime.Now;
        private DateTime lastPoint = DateTime.MinValue;

        public GraphsTabPageCtrl()
        {
            SuspendLayout();

            splitContainer = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            curvesListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            curvesListBox.ItemCheck += (s, e) => BeginInvokeRedraw();
            clearButton = new Button { Dock = DockStyle.Bottom, Height = 28, Text = Strings.ClearBtnText, UseVisualStyleBackColor = true };
            clearButton.Click += (s, e) => ClearCurves();
            plotPanel = new DoubleBufferedPanel { Dock = DockStyle.Fill, BackColor = Color.White };
            plotPanel.Paint += plotPanel_Paint;
            plotPanel.Resize += (s, e) => plotPanel.Invalidate();

            splitContainer.Panel1.Controls.Add(curvesListBox);
            splitContainer.Panel1.Controls.Add(clearButton);
            splitContainer.Panel2.Controls.Add(plotPanel);
            Controls.Add(splitContainer);

            ResumeLayout(false);

            Bridge.StateMachineTickHandler += (s, e) => OnUIThread(() => AddPoints(e));
            Bridge.TestSelectedHandler += (s, e) => OnUIThread(ClearCurves);
            Bridge.FlowDetectedHandler += (s, e) => OnUIThread(ClearCurves);
        }

        private class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }

        private void OnUIThread(Action action)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void BeginInvokeRedraw()
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(plotPanel.Invalidate));
            }
        }

        private void ClearCurves()
        {
            startTime = DateTime.Now;
            foreach (Curve curve in curves)
            {
                curve.Points.Clear();
            }
            plotPanel.Invalidate();
        }

        /// <summary>
        /// One point per curve and second from the tick's measured values; the curves follow the
        /// components of the drawing.
        /// </summary>
        private void AddPoints(StateMachineTickEventArgs args)
        {
            if (args.MeasuredValues == null || args.MsrmntAvailableFlags == null)
            {
                return;
            }
            DateTime now = DateTime.Now;
            if ((now - lastPoint).TotalSeconds < 1)
            {
                return;
            }
            lastPoint = now;

            IList<IDrawingItCmpntWithMeasuredVal> components = ProcessData.ComponentsWithMeasuredVal;
            int n = Math.Min(args.MeasuredValues.Length, args.MsrmntAvailableFlags.Length);
            if (components != null)
            {
                n = Math.Min(n, components.Count);
            }
            IList<IFlowMeter> flowMeters = FlowMetersNotDrawn();
            UpdateCurveList(components, n, flowMeters);

            float t = (float)(now - startTime).TotalSeconds;
            for (int i = 0; i < n; i++)
            {
                if (!args.MsrmntAvailableFlags[i])
                {
                    continue;
                }
                AddPoint(curves[i], t, args.MeasuredValues[i]);
            }
            for (int i = 0; i < flowMeters.Count; i++)
            {
                if (flowMeters[i].MsrmntAvailable)
                {
                    AddPoint(curves[n + i], t, flowMeters[i].MeasuredVal);
                }
            }
            if (Visible)
            {
                plotPanel.Invalidate();
            }
        }

        private static void AddPoint(Curve curve, float t, double value)
        {
            curve.Points.Add(new PointF(t, (float)value));
            if (curve.Points.Count > MaxPoints)
            {
                curve.Points.RemoveAt(0);
            }
        }

        /// <summary>
        /// The bench's flow meters that the drawing's components do not already give.
        /// </summary>
        private static IList<IFlowMeter> FlowMetersNotDrawn()
        {
            List<IFlowMeter> flowMeters = new List<IFlowMeter>();
            foreach (IFlowMeter flowMeter in SequenceBase.FlowMeters ?? new List<IFlowMeter>())
            {
                if (!(flowMeter is IDrawingItCmpntWithMeasuredVal))
                {
                    flowMeters.Add(flowMeter);
                }
            }
            return flowMeters;
        }

        private void UpdateCurveList(IList<IDrawingItCmpntWithMeasuredVal> components, int n, IList<IFlowMeter> flowMeters)
        {
            if (curves.Count == n + flowMeters.Count)
            {
                return;
            }
            curves.Clear();
            curvesListBox.Items.Clear();
            for (int i = 0; i < n; i++)
            {
                Curve curve = new Curve { Name = string.Format("{0}", i + 1), Unit = Unit.None };
                IDrawingItem item = components != null && components[i] != null ? components[i].DrawingItem : null;
                if (item != null)
                {
                    curve.Name = item.Name;
                    IDrawingItemWithMeasuredVal measured = item as IDrawingItemWithMeasuredVal;
                    if (measured != null)
                    {
                        curve.Unit = measured.MsrdUnit;
                    }
                }
                AddCurve(curve);
            }
            foreach (IFlowMeter flowMeter in flowMeters)
            {
                AddCurve(new Curve { Name = flowMeter.Name, Unit = flowMeter.MsrdUnit });
            }
        }

        private void AddCurve(Curve curve)
        {
            curves.Add(curve);
            string unit = curve.Unit == Unit.None ? string.Empty : " [" + curve.Unit.ToDescription() + "]";
            curvesListBox.Items.Add(curve.Name + unit, curves.Count <= 4);
        }

        private void plotPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle area = new Rectangle(50, 10, Math.Max(10, plotPanel.Width - 60), Math.Max(10, plotPanel.Height - 40));
            g.DrawRectangle(Pens.Gray, area);

            float tMax = 60;
            foreach (Curve curve in curves)
            {
                if (curve.Points.Count > 0)
                {
                    tMax = Math.Max(tMax, curve.Points[curve.Points.Count - 1].X);
                }
            }
            float tMin = Math.Max(0, tMax - MaxPoints);

            using (Font font = new Font(Font.FontFamily, 8))
            {
                // Time axis, in seconds
                for (int i = 0; i <= 5; i++)
                {
                    float t = tMin + (tMax - tMin) * i / 5;
                    float x = area.Left + area.Width * i / 5f;
                    g.DrawLine(Pens.LightGray, x, area.Top, x, area.Bottom);
                    g.DrawString(string.Format("{0:0} s", t), font, Brushes.Black, x - 12, area.Bottom + 4);
                }

                int shown = 0;
                for (int i = 0; i < curves.Count && i < curvesListBox.Items.Count; i++)
                {
                    if (!curvesListBox.GetItemChecked(i) || curves[i].Points.Count == 0)
                    {
                        continue;
                    }
                    Color color = Colors[i % Colors.Length];
                    DrawCurve(g, area, curves[i], tMin, tMax, color, font, shown++);
                }
            }
        }

        /// <summary>
        /// A curve scaled to its own minimum and maximum, which are written at the left edge in
        /// the curve's colour.
        /// </summary>
        private static void DrawCurve(Graphics g, Rectangle area, Curve curve, float tMin, float tMax, Color color, Font font, int index)
        {
            float vMin = float.MaxValue, vMax = float.MinValue;
            foreach (PointF p in curve.Points)
            {
                vMin = Math.Min(vMin, p.Y);
                vMax = Math.Max(vMax, p.Y);
            }
            if (vMax - vMin < 1e-6f)
            {
                vMax += 0.5f;
                vMin -= 0.5f;
            }

            List<PointF> screen = new List<PointF>(curve.Points.Count);
            foreach (PointF p in curve.Points)
            {
                float x = area.Left + area.Width * (p.X - tMin) / (tMax - tMin);
                float y = area.Bottom - area.Height * (p.Y - vMin) / (vMax - vMin);
                screen.Add(new PointF(x, y));
            }
            using (Pen pen = new Pen(color, 1.5f))
            using (Brush brush = new SolidBrush(color))
            {
                if (screen.Count > 1)
                {
                    g.DrawLines(pen, screen.ToArray());
                }
                else
                {
                    g.FillEllipse(brush, screen[0].X - 2, screen[0].Y - 2, 4, 4);
                }
                g.DrawString(vMax.ToString("G4"), font, brush, 2, area.Top + index * 12);
                g.DrawString(vMin.ToString("G4"), font, brush, 2, area.Bottom - 12 - index * 12);
            }
        }
    }
}
